/*
 * Plays the "test" animation clip at one tenth of normal speed, once, on the first Update.
 */
using UnityEngine;

public class AnimationPreview : MonoBehaviour
{
	public string ani = string.Empty;
	private float lastTime;
	private int index;
	private string[] array = {"jump_start","jump_loop","jump_land"};

	private bool initialized = false;
	void Start () {

	}

	void Update () {

	// The flag makes the clip start only once.
	if(!initialized)
	{
		ani = "test";
		animation[ani].speed=0.1f;
		animation.Play(ani);
		
		initialized = true;
	}
	}
}
