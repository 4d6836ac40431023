// Stands in for NGUI: the tweeners TweenScale and TweenColor on their UITweener base, run by Update on Time.deltaTime.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	protected float mFactor;
	bool mForward = true;

	// Runs towards the end (forward) or back to the start from where it is now.
	public void Play(bool forward) { mForward = forward; enabled = true; }

	protected void Restart(float time) { duration = time; mFactor = 0; mForward = true; enabled = true; }

	protected abstract void Sample(float factor);

	void Update()
	{
		float step = duration > 0 ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		Sample(mFactor);
		if (mFactor == (mForward ? 1f : 0f)) enabled = false;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	// Tweens go's localScale from its current value to scale, reusing the object's TweenScale if it has one.
	static public TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = go.GetComponent<TweenScale>();
		if (comp == null) comp = go.AddComponent<TweenScale>();
		comp.from = go.transform.localScale;
		comp.to = scale;
		comp.Restart(duration);
		return comp;
	}

	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}
