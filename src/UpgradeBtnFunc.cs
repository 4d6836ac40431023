/*
 * Handles one upgrade button. A click asks PlayerDataMgr to upgrade this id. UpdateLevel shows the
 * level as a fraction of the maximum on the slider.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeBtnFunc : MonoBehaviour
{
	public int index;
	public string id;
	public UIStoreCtl mStoreCtl;
	public UIShopCtl mShopCtl;
	public UISlider mUISlide;
	public int level;
	public int maxLevel;

    #region VirtualFunc

	public virtual void OnUpgradeClick()
	{
		// At max level the click only plays the button sound.
		if (level == maxLevel )
		{
			GameSoundMgr.instance.PlayButtonSound();
			return;
		}

		// A failed upgrade opens the shop panel instead of refreshing coins and this row.
		if (! PlayerDataMgr.Instance().Upgrade( id ) )
		{
			GameSoundMgr.instance.PlayButtonSound();
			mShopCtl.PanelShopShow();
			return;
		}

		GameSoundMgr.instance.PlayBuyAndUpgrade();

		mStoreCtl.UpdateCoin();
		mStoreCtl.UpdateOneUpgrade( index );
	}

	public virtual void UpdateLevel( int cur, int total )
	{
		level = cur;
		maxLevel = total;

		// Converts to float so the division is not integer; e.g. level 2 of 5 gives 0.4.
		float tempValue = level;

		mUISlide.sliderValue = (tempValue) / total;
	}

    #endregion
}
