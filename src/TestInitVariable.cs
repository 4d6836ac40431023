/*
 * Holds Inspector-editable fields with defaults; its Unity hooks are empty.
 */
using UnityEngine;

public class TestInitVariable : MonoBehaviour
{
	public int index;
	public float num0 = 0.0f;
	public float num = 2.1f;

	void Start () {

	}

	void Update () {

	}
}
