using UnityEngine;

// The kick-box info: counts the barriers kicked in an invincible round, then shows
// their score and settles it, as CrystalAddShow does for big coins.
[System.Serializable]
public class kickBoxIfoShow : MonoBehaviour
{
	public GameObject mKickBoxObj;		// child "num": UILabel with the count
	public GameObject mEndScoreShow;	// PanelMove; children "num" (UILabel, TweenColor) and "UISprite" (TweenColor)
	bool mInRound;
	int mKickNum;
	bool mIfShowEndScore;
	float mShowEndScoreTimeTemp;
	int mShowEndScoreStep;

	public virtual void Init()
	{
		mInRound = false;
		mKickNum = 0;
		mKickBoxObj.SetActiveRecursively(false);
		ResetShowEndScore();
	}

	public virtual void UpdateFrame()
	{
		if (!mIfShowEndScore)
		{
			return;
		}
		mShowEndScoreTimeTemp += GamePlayCtl.GAME_LAST_SPAN_TIME;
		// Step 0 waits 1.5 s, then slides and fades the score; step 1 settles it 0.4 s later.
		if (mShowEndScoreStep == 0)
		{
			if (mShowEndScoreTimeTemp > 1.5f)
			{
				mShowEndScoreStep = 1;
				mShowEndScoreTimeTemp = 0;
				mEndScoreShow.GetComponent<PanelMove>().MoveForward(0);
				mEndScoreShow.transform.FindChild("num").GetComponent<TweenColor>().Play(false);
				mEndScoreShow.transform.FindChild("UISprite").GetComponent<TweenColor>().Play(false);
			}
		}
		else if (mShowEndScoreTimeTemp > 0.4f)
		{
			GameMgr.instance.SettleBarrierDestroyScore();
			mKickNum = 0;
			mKickBoxObj.SetActiveRecursively(false);
			ResetShowEndScore();
		}
	}

	public virtual void ResetShowEndScore()
	{
		mIfShowEndScore = false;
		mShowEndScoreTimeTemp = 0;
		mShowEndScoreStep = 0;
		mEndScoreShow.SetActiveRecursively(false);
	}

	public virtual void UpdateKickBoxNum(int num)
	{
		mKickNum = num;
		mKickBoxObj.transform.FindChild("num").GetComponent<UILabel>().text = string.Empty + num;
	}

	// A round started while the last one's score is still showing carries its unsettled kicks on.
	public virtual void StartOneInvincibleRound()
	{
		if (mInRound)
		{
			return;
		}
		mInRound = true;
		ResetShowEndScore();
		mKickBoxObj.SetActiveRecursively(true);
		UpdateKickBoxNum(mKickNum);
	}

	public virtual void EndOneInvincibleRound()
	{
		if (!mInRound)
		{
			return;
		}
		mInRound = false;
		if (mKickNum == 0)
		{
			GameMgr.instance.SettleBarrierDestroyScore();
			mKickBoxObj.SetActiveRecursively(false);
			return;
		}
		int score = Rule.GetBarrierScore(mKickNum, GameUICtl.GetCurGameMulti(), GameMgr.instance.isBoostBeforeSettle);
		PanelMove move = mEndScoreShow.GetComponent<PanelMove>();
		move.ResetStartPos();
		mEndScoreShow.SetActiveRecursively(true);
		mEndScoreShow.transform.FindChild("num").GetComponent<UILabel>().text = "+" + score;
		mEndScoreShow.transform.FindChild("num").GetComponent<TweenColor>().Play(true);
		mEndScoreShow.transform.FindChild("UISprite").GetComponent<TweenColor>().Play(true);
		mIfShowEndScore = true;
	}
}
