using UnityEngine;

// The panel slider: slides localPosition along x or y between mStartPos and mEndPos.
[System.Serializable]
public class PanelMove : MonoBehaviour
{
	public float mStartPos;
	public float mEndPos;
	public bool mMoveY;			// false: the x axis, true: the y axis
	public float mMoveTime = 0.4f;	// seconds for one slide
	TimeMng mTimeMng;
	bool mMoving;
	float mFrom;
	float mTo;
	float mDelay;
	float mTimeTemp;

	public virtual void MoveForward(float delay)
	{
		StartMove(mStartPos, mEndPos, delay);
	}

	public virtual void MoveBack(float delay)
	{
		StartMove(mEndPos, mStartPos, delay);
	}

	public virtual void ResetStartPos()
	{
		mMoving = false;
		SetPos(mStartPos);
	}

	public virtual void ResetEndPos()
	{
		mMoving = false;
		SetPos(mEndPos);
	}

	void StartMove(float from, float to, float delay)
	{
		mFrom = from;
		mTo = to;
		mDelay = delay;
		mTimeTemp = 0;
		mMoving = true;
	}

	public virtual void Update()
	{
		if (!mMoving)
		{
			return;
		}
		if (mTimeMng == null)
		{
			mTimeMng = GameObject.Find("ComScriptTarget").GetComponent<GamePlayCtl>().mTimeMng;
		}
		mTimeTemp += mTimeMng.getPanelMoveLastSpanTime();
		// The panel keeps its place during the delay, then starts from mFrom.
		if (mTimeTemp < mDelay)
		{
			return;
		}
		float factor = mMoveTime > 0 ? (mTimeTemp - mDelay) / mMoveTime : 1;
		if (factor >= 1)
		{
			factor = 1;
			mMoving = false;
		}
		SetPos(mFrom + (mTo - mFrom) * factor);
	}

	void SetPos(float value)
	{
		Vector3 pos = transform.localPosition;
		if (mMoveY)
		{
			pos.y = value;
		}
		else
		{
			pos.x = value;
		}
		transform.localPosition = pos;
	}
}
