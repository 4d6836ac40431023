/*
 * Tries to buy the goods with this id. If BuyGoods fails, it plays a click and opens the shop. If
 * it succeeds, it plays the purchase sound and refreshes the coin display and the store entry at
 * index.
 */
using UnityEngine;

public class GoodsBtnFunc : MonoBehaviour {
	
	public int index;
	public string id;
	public UIStoreCtl mStoreCtl;
	public UIShopCtl mShopCtl;
	
	public void OnGoodsClick() {
		if(!PlayerDataMgr.Instance().BuyGoods(id)) {
			GameSoundMgr.instance.PlayButtonSound();
			mShopCtl.PanelShopShow();
		}else{
			GameSoundMgr.instance.PlayBuyAndUpgrade();
			
			mStoreCtl.UpdateCoin();
			mStoreCtl.UpdateOneGood(index);
		}
	}
}
