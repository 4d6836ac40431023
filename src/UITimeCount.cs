using UnityEngine;

// The start countdown: after a delay the digits 3-2-1 show until the run starts.
[System.Serializable]
public class UITimeCount : MonoBehaviour
{
	public UILabel mCountLabel;
	const float TIME_START = 4;		// GameMgr starts the run this long after GameStart
	float mDelay;
	float mTimeTemp;
	bool mInCount;
	static bool mSoundStarted;

	// Starts the count from zero; the digits and the count sound begin after delay. Every caller passes flag false.
	public virtual void InitShow(float delay, bool flag)
	{
		if (mSoundStarted)
		{
			GameSoundMgr.instance.StopCountDown();
		}
		mSoundStarted = false;
		mDelay = delay;
		mTimeTemp = 0;
		mInCount = true;
		mCountLabel.text = string.Empty;
		mCountLabel.gameObject.SetActive(false);
	}

	public virtual float getResumeStartTime()
	{
		return mInCount ? TIME_START - mTimeTemp : 0;
	}

	public virtual bool IsInTimeCount()
	{
		return mInCount;
	}

	public virtual void UpdateFrame()
	{
		if (!mInCount)
		{
			return;
		}
		mTimeTemp += GamePlayCtl.GAME_LAST_SPAN_TIME;
		if (mTimeTemp >= TIME_START)
		{
			mInCount = false;
			if (mSoundStarted)
			{
				GameSoundMgr.instance.StopCountDown();
			}
			mSoundStarted = false;
			mCountLabel.gameObject.SetActive(false);
			return;
		}
		// UIPause.SetActiveRecursively(true) may have shown the label again during the delay.
		if (mTimeTemp < mDelay)
		{
			mCountLabel.gameObject.SetActive(false);
			return;
		}
		if (!mSoundStarted)
		{
			mSoundStarted = true;
			if (GameSoundMgr.instance.SoundOn())
			{
				GameSoundMgr.instance.countDownSound.Play();
			}
		}
		// The three digits share the time between the delay and the run start evenly.
		int digit = 3 - (int)((mTimeTemp - mDelay) * 3 / (TIME_START - mDelay));
		mCountLabel.gameObject.SetActive(true);
		mCountLabel.text = string.Empty + digit;
	}

	public static void PauseCountSound()
	{
		if (mSoundStarted && GameSoundMgr.instance.SoundOn())
		{
			GameSoundMgr.instance.countDownSound.Pause();
		}
	}

	public static void ResumeCountSound()
	{
		if (mSoundStarted && GameSoundMgr.instance.SoundOn())
		{
			GameSoundMgr.instance.countDownSound.Play();
		}
	}
}
