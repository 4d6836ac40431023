using UnityEngine;

// The TweenColor variant whose ResetStart puts the widget back to the start colour.
[System.Serializable]
public class TweenColor1 : TweenColor
{
	public virtual void ResetStart()
	{
		enabled = false;
		mFactor = 0;
		Sample(0);
	}
}
