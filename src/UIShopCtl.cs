/*
 * Shows the three coin packages over the store and passes a tap on one to
 * GameProcsCtl.BuyCoinClick with its number, 1 to 3. Opening moves GameUICtl.mCoverView from the
 * cover or over store state to the matching ReqCoin state. Closing moves it back and refreshes the
 * store's coin label.
 */
using UnityEngine;

// The coin shop panel: the three pay packages, opened from the store.
[System.Serializable]
public class UIShopCtl : MonoBehaviour
{
	public UIStoreCtl mUIStoreCtl;
	public GameObject UIShop;
	public PanelMove PanelShop;
	public GameObject[] mPayItems;		// children "UILabel-coin", "UILabel-price"

	public virtual void PanelShopShow()
	{
		if (GameUICtl.mCoverView == UIView.CoverViewStore)
		{
			GameUICtl.mCoverView = UIView.CoverViewReqCoin;
		}
		else if (GameUICtl.mCoverView == UIView.OverViewStore)
		{
			GameUICtl.mCoverView = UIView.OverViewReqCoin;
		}
		else
		{
			return;
		}
		UIShop.SetActiveRecursively(true);
		UnityScript.Lang.Array payList = PlayerDataMgr.Instance().GetPayList();
		// Slot i reads payList[i] with no bound check, so the pay list needs at least as many
		// entries as mPayItems.
		for (int i = 0; i < mPayItems.Length; i++)
		{
			PayVO vo = (PayVO)payList[i];
			mPayItems[i].transform.FindChild("UILabel-coin").GetComponent<UILabel>().text = ThousandFormat.GetFormatNum(int.Parse(vo.coin));
			mPayItems[i].transform.FindChild("UILabel-price").GetComponent<UILabel>().text = "¥" + vo.price;
		}
		// There is no delay here because the store panel is not moved out first, unlike the rank
		// and store panels, which wait 0.4.
		PanelShop.MoveForward(0);
	}

	// Back to the store, whose coin count a purchase may have changed.
	public virtual void PanelShopEndShow()
	{
		if (GameUICtl.mCoverView == UIView.CoverViewReqCoin)
		{
			GameUICtl.mCoverView = UIView.CoverViewStore;
		}
		else if (GameUICtl.mCoverView == UIView.OverViewReqCoin)
		{
			GameUICtl.mCoverView = UIView.OverViewStore;
		}
		else
		{
			return;
		}
		PanelShop.MoveBack(0);
		mUIStoreCtl.UpdateCoin();
	}

	public virtual void OnBuyCoin1Click()
	{
		GameProcsCtl.BuyCoinClick(1, 0);
	}

	public virtual void OnBuyCoin2Click()
	{
		GameProcsCtl.BuyCoinClick(2, 0);
	}

	public virtual void OnBuyCoin3Click()
	{
		GameProcsCtl.BuyCoinClick(3, 0);
	}
}
