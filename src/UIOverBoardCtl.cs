using UnityEngine;

// The game-over board: the multiplier the round started with, counting up by one
// for each objective finished in the round.
[System.Serializable]
public class UIOverBoardCtl : MonoBehaviour
{
	public GameObject UIOverBoard;
	public PanelMove PanelOverBoard;
	public UILabel mMultiLabel;
	public UILabel mAchivsNumLabel;
	bool mInShow;
	int mStartMulti;
	int mShowMulti;
	int mFinishedCount;
	float mMultiTimeTemp;

	public virtual void startGameInitMulti()
	{
		mStartMulti = GameUICtl.GetCurGameMulti();
	}

	public virtual void Reset()
	{
		mInShow = false;
		mFinishedCount = 0;
		mShowMulti = mStartMulti;
		UIOverBoard.SetActiveRecursively(false);
	}

	public virtual void ResetPos()
	{
		PanelOverBoard.ResetStartPos();
	}

	public virtual void ShowBoard(float delay)
	{
		mInShow = true;
		UIOverBoard.SetActiveRecursively(true);
		UpdateLabels();
		PanelOverBoard.MoveForward(delay);
	}

	public virtual void EndShowBoard(float delay)
	{
		mInShow = false;
		PanelOverBoard.MoveBack(delay);
	}

	public virtual bool isOverBoardInShow()
	{
		return mInShow;
	}

	public virtual void Init(int finishedCount)
	{
		mFinishedCount = finishedCount;
		mShowMulti = mStartMulti;
		mMultiTimeTemp = 0;
		UpdateLabels();
	}

	// Adds one to the shown multiplier every 0.5 s until it includes every objective finished this round.
	public virtual void UpdateFrame()
	{
		if (mShowMulti >= mStartMulti + mFinishedCount)
		{
			return;
		}
		mMultiTimeTemp += GamePlayCtl.GAME_LAST_SPAN_TIME;
		if (mMultiTimeTemp > 0.5f)
		{
			mMultiTimeTemp = 0;
			mShowMulti++;
			UpdateLabels();
		}
	}

	void UpdateLabels()
	{
		mMultiLabel.text = "x" + mShowMulti;
		mAchivsNumLabel.text = string.Empty + mFinishedCount;
	}
}
