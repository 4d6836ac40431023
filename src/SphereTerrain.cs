using UnityEngine;

// The rolling world: Reset puts the terrain back where the scene placed it.
public class SphereTerrain : MonoBehaviour
{
	static public SphereTerrain instance;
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
