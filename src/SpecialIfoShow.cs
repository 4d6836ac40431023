/*
 * A Unity component with an empty Main and no other behavior.
 */
using UnityEngine;
[System.Serializable]
public class SpecialIfoShow : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
