/*
 * A Unity component with an empty Main and no other behavior.
 */
using UnityEngine;
[System.Serializable]
public class ScoreShow : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
