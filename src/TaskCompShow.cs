/*
 * Stores an icon object and start and end positions, with no behavior.
 */
using UnityEngine;
[System.Serializable]
public class TaskCompShow : MonoBehaviour
{
	public GameObject TaskAddMulIcon;
	public Vector2 StartPos;
	public Vector2 EndPos;
	public virtual void Main()
	{
	}
}
