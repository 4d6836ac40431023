/*
 * Runs the store panel of upgrades and boost goods, which opens from the cover or the over board.
 * PanelStoreShow moves GameUICtl.mCoverView to the matching store state and sends away the view it
 * replaces. It then fills the coin label and every button from PlayerDataMgr's lists before
 * sliding the panel in. PanelStoreEndShow reverses the state and brings that view back. UpdateCoin
 * and the per-index updaters are public, so the coin count or a single button can be refreshed on
 * its own.
 */
using UnityEngine;

// The power-up store panel: upgrades and boost goods, opened from the cover or the over board.
[System.Serializable]
public class UIStoreCtl : MonoBehaviour
{
	public GameUICtl mGameUICtl;
	public UIOverBoardCtl mOverBoardCtl;
	public GameObject UIStore;
	public PanelMove PanelStore;
	public UILabel mCoinLabel;
	public UpgradeBtnFunc[] mUpgradeBtns;	// children "UILabel-desc", "UILabel-price"
	public GoodsBtnFunc[] mGoodsBtns;		// children "UILabel-count", "UILabel-price"

	public virtual void ResetPos()
	{
		PanelStore.ResetStartPos();
	}

	public virtual void SetActive(bool show)
	{
		UIStore.SetActiveRecursively(show);
	}

	public virtual void PanelStoreShow()
	{
		if (GameUICtl.mCoverView == UIView.CoverViewCover)
		{
			GameUICtl.mCoverView = UIView.CoverViewStore;
			mGameUICtl.ShowStoreMainBtns2Invis();
		}
		else if (GameUICtl.mCoverView == UIView.OverViewIfo)
		{
			GameUICtl.mCoverView = UIView.OverViewStore;
			mOverBoardCtl.EndShowBoard(0);
		}
		else
		{
			return;
		}
		SetActive(true);
		UpdateCoin();
		// Button i is filled from entry i of the matching list, so both button arrays must follow
		// the list order and must not outnumber their list.
		for (int i = 0; i < mUpgradeBtns.Length; i++)
		{
			UpdateOneUpgrade(i);
		}
		for (int i = 0; i < mGoodsBtns.Length; i++)
		{
			UpdateOneGood(i);
		}
		PanelStore.MoveForward(0.4f);
	}

	public virtual void PanelStoreEndShow()
	{
		if (GameUICtl.mCoverView == UIView.CoverViewStore)
		{
			GameUICtl.mCoverView = UIView.CoverViewCover;
			PanelStore.MoveBack(0);
			mGameUICtl.EndShowStoreMainBtns2Vis();
		}
		else if (GameUICtl.mCoverView == UIView.OverViewStore)
		{
			GameUICtl.mCoverView = UIView.OverViewIfo;
			PanelStore.MoveBack(0);
			mOverBoardCtl.ShowBoard(0.4f);
		}
	}

	public virtual void UpdateCoin()
	{
		mCoinLabel.text = ThousandFormat.GetFormatNum(PlayerDataMgr.Instance().GetCoinCount());
	}

	public virtual void UpdateOneUpgrade(int index)
	{
		UpgradeVO vo = (UpgradeVO)PlayerDataMgr.Instance().GetUpgradeList()[index];
		UpgradeBtnFunc btn = mUpgradeBtns[index];
		btn.index = index;
		btn.id = vo.id;
		btn.UpdateLevel(vo.level, vo.maxLevel);
		// At or past maxLevel the button shows maxdesc and "MAX". Below it, the price shown is
		// that of the next level, so level 2 shows Rule.GetUpgradeCoin(id, 3).
		bool isMax = vo.level >= vo.maxLevel;
		btn.transform.FindChild("UILabel-desc").GetComponent<UILabel>().text = isMax ? vo.maxdesc : vo.desc;
		btn.transform.FindChild("UILabel-price").GetComponent<UILabel>().text =
			isMax ? "MAX" : ThousandFormat.GetFormatNum(Rule.GetUpgradeCoin(vo.id, vo.level + 1));
	}

	public virtual void UpdateOneGood(int index)
	{
		GoodsVO vo = (GoodsVO)PlayerDataMgr.Instance().GetGoodsList()[index];
		GoodsBtnFunc btn = mGoodsBtns[index];
		btn.index = index;
		btn.id = vo.id;
		// The goods count shows with an x prefix, so a count of 3 gives "x3".
		btn.transform.FindChild("UILabel-count").GetComponent<UILabel>().text = "x" + vo.count;
		btn.transform.FindChild("UILabel-price").GetComponent<UILabel>().text = ThousandFormat.GetFormatNum(vo.price);
	}
}
