using UnityEngine;

// The camera background: Reset puts the background back where the scene placed it.
public class CameraBackgroundController : MonoBehaviour
{
	static public CameraBackgroundController instance;
	Vector3 startPos;
	Vector3 startScale;

	void Awake()
	{
		instance = this;
		startPos = transform.position;
		startScale = transform.localScale;
	}

	public virtual void Reset()
	{
		transform.position = startPos;
		transform.localScale = startScale;
	}
}
