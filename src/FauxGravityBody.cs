/*
 * Replaces gravity with a pull toward the world origin.
 */
using UnityEngine;

public class FauxGravityBody : MonoBehaviour
{
	void Start () {
	rigidbody.useGravity=false;
	rigidbody.WakeUp();
	}

	void Update () {

	}


	void FixedUpdate () {
	Vector3 vecTemp =new Vector3(0,0,0)-transform.position;
	   // The force grows with the distance from the origin.
	   rigidbody.AddForce(10 * vecTemp);
	}
}
