/*
 * Shows the player's records and objectives on a sliding panel that opens from either the cover or
 * the over board. The static GameUICtl.mCoverView acts as a shared view state. PanelRankShow moves
 * it from CoverViewCover or OverViewIfo into the matching rank state, sends away the view the
 * board replaces, and lets ShowRank fill the labels and slide the panel in. PanelRankEndShow takes
 * the same pairs back and brings the replaced view back.
 */
using UnityEngine;

// The rank board: best score, longest run, most coins and the objectives, opened
// from the cover or the over board.
[System.Serializable]
public class UIRankBoardCtl : MonoBehaviour
{
	public GameUICtl mGameUICtl;
	public UIOverBoardCtl mOverBoardCtl;
	public GameObject UIRank;
	public PanelMove PanelRank;
	public UILabel mHighestScoreLabel;
	public UILabel mLongestRunLabel;
	public UILabel mMostCoinsLabel;
	public GameObject[] mAchivsItems;	// AchivsBtnComp; children "UILabel-desc", "UISprite-symbol"

	public virtual void ResetPos()
	{
		PanelRank.ResetStartPos();
	}

	public virtual void PanelRankShow()
	{
		// Any other view leaves everything as it is, including a view that is already a rank
		// state, so a repeated show call does nothing.
		if (GameUICtl.mCoverView == UIView.CoverViewCover)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
			mGameUICtl.ShowRankMainBtns2Invis();
		}
		else if (GameUICtl.mCoverView == UIView.OverViewIfo)
		{
			GameUICtl.mCoverView = UIView.OverViewRank;
			mOverBoardCtl.EndShowBoard(0);
		}
		else
		{
			return;
		}
		ShowRank();
	}

	public virtual void PanelRankEndShow()
	{
		// Outside the two rank states this method changes nothing.
		if (GameUICtl.mCoverView == UIView.CoverViewRank)
		{
			GameUICtl.mCoverView = UIView.CoverViewCover;
			EndShowRank();
			mGameUICtl.EndShowRankMainBtns2Vis();
		}
		else if (GameUICtl.mCoverView == UIView.OverViewRank)
		{
			GameUICtl.mCoverView = UIView.OverViewIfo;
			EndShowRank();
			mOverBoardCtl.ShowBoard(0.4f);
		}
	}

	// Slides in after the panel it replaces has left; the view is the caller's business.
	public virtual void ShowRank()
	{
		UIRank.SetActiveRecursively(true);
		PlayerDataMgr data = PlayerDataMgr.Instance();
		mHighestScoreLabel.text = ThousandFormat.GetFormatNum(data.GetHighestScore());
		// Run length is joined as a plain number with a metre suffix, so 1234 gives "1234m";
		// unlike the score and coins, it does not pass through GetFormatNum.
		mLongestRunLabel.text = string.Empty + data.GetLongestRun() + "m";
		mMostCoinsLabel.text = ThousandFormat.GetFormatNum(data.GetMostCoins());
		InitAchivs();
		PanelRank.MoveForward(0.4f);
	}

	public virtual void EndShowRank()
	{
		PanelRank.MoveBack(0);
	}

	public virtual void InitAchivs()
	{
		UnityScript.Lang.Array objectives = PlayerDataMgr.Instance().GetObjectiveList();
		for (int i = 0; i < mAchivsItems.Length; i++)
		{
			// Slots past the end of the objective list are hidden, and objectives past the last
			// slot never show.
			if (i >= objectives.length)
			{
				mAchivsItems[i].SetActiveRecursively(false);
				continue;
			}
			ObjectiveVO objective = (ObjectiveVO)objectives[i];
			// Only score objectives parse param as an int for GetFormatNum, so a non-numeric param
			// there throws FormatException. Other types put param into {0} as it stands.
			string desc = objective.type == DataConstant.OBJECTIVE_TYPE_SCORE
				? objective.desc.Replace("{0}", ThousandFormat.GetFormatNum(int.Parse(objective.param)))
				: objective.desc.Replace("{0}", objective.param);
			Transform item = mAchivsItems[i].transform;
			item.FindChild("UILabel-desc").GetComponent<UILabel>().text = desc;
			item.FindChild("UISprite-symbol").GetComponent<UISprite>().spriteName =
				objective.isFinished ? "achivs_symbol_comp" : "achivs_symbol_uncomp";
			// Each slot's AchivsBtnComp receives the objective id and this board, so every item
			// must carry that component.
			AchivsBtnComp btn = item.GetComponent<AchivsBtnComp>();
			btn.id = objective.id;
			btn.mUiRankBoard = this;
		}
	}
}
