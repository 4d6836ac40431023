/*
 * Logs on Awake, which Unity runs before Start.
 */
using UnityEngine;

public class TestSameClass : MonoBehaviour
{
	void Awake()
	{
	Debug.Log("TestSameClass awake ... ");
	}

	void Start () {


	Debug.Log("TestSameClass start ... ");
	}

	void Update () {

	}
}
