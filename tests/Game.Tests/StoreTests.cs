/*
 * Drives the power-up store and the coin shop through their handlers and the back key, checking
 * prices, coin labels and which view is current. It covers opening the store from the cover and
 * from the game-over board, and shows that a coin purchase adds coins only when GameMgr.BuyCoin is
 * called back.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	static string Label(string obj, string child) { return EngineHost.FindAny(obj).transform.Find(child).GetComponent<UILabel>().text; }

	[Fact]
	public void StoreUpgradesBuysOpensTheShopAndClosesByBackKey()
	{
		Play.Start();
		Play.Data.AddCoin(1000);
		Play.Call("GameUICtl", "MainPowerup");
		Play.Wait(1);
		Assert.Equal(UIView.CoverViewStore, GameUICtl.mCoverView);
		Assert.Equal(-400, EngineHost.FindAny("BtnStart").transform.localPosition.x);
		Assert.Equal("1,000", Play.Text("Coin"));
		// An upgrade at level 0 costs 500; buying it leaves 1000 - 500 = 500 coins and raises the
		// next price to 1,200.
		Assert.Equal("500", Label("Upgrade0", "UILabel-price"));
		Play.Call("Upgrade0", "OnUpgradeClick");
		Assert.Equal(1, Play.Data.GetUpgradeLevel(DataConstant.UPGRADE_MEGA_COIN));
		Assert.Equal("500", Play.Text("Coin"));
		Assert.Equal("1,200", Label("Upgrade0", "UILabel-price"));
		Assert.Equal(0.05f, Play.UI.mUIStoreCtl.mUpgradeBtns[0].mUISlide.sliderValue, 4);
		// 500 coins cannot pay 1,200, so the request-coin view opens and the level stays 1.
		Play.Call("Upgrade0", "OnUpgradeClick");
		Assert.Equal(UIView.CoverViewReqCoin, GameUICtl.mCoverView);
		Assert.Equal(1, Play.Data.GetUpgradeLevel(DataConstant.UPGRADE_MEGA_COIN));
		Assert.Equal("3,000", Label("Pay0", "UILabel-coin"));
		Play.Key(KeyCode.Escape);
		Assert.Equal(UIView.CoverViewStore, GameUICtl.mCoverView);
		// Buying Goods0 spends the remaining 500 coins and shows a count of x1.
		Play.Call("Goods0", "OnGoodsClick");
		Assert.Equal("x1", Label("Goods0", "UILabel-count"));
		Assert.Equal("0", Play.Text("Coin"));
		Play.Key(KeyCode.Escape);
		Play.Wait(1);
		Assert.Equal(UIView.CoverViewCover, GameUICtl.mCoverView);
		// The start button is at -400 while the store shows and returns to 0 on the cover.
		Assert.Equal(0, EngineHost.FindAny("BtnStart").transform.localPosition.x);

		Play.Run();
		Play.Game.GameRealOver();
		Play.Wait(1.1f);
		// Opened after game over, the store hides the over board; Escape brings it back with
		// OverViewIfo.
		Play.Call("StoreCtl", "PanelStoreShow");
		Assert.Equal(UIView.OverViewStore, GameUICtl.mCoverView);
		Assert.False(Play.UI.mOverBoardCtl.isOverBoardInShow());
		Play.Key(KeyCode.Escape);
		Assert.Equal(UIView.OverViewIfo, GameUICtl.mCoverView);
		Assert.True(Play.UI.mOverBoardCtl.isOverBoardInShow());
	}

	[Fact]
	public void CoinShopBuysOnlyThroughTheAndroidCallback()
	{
		Play.Start();
		Play.Call("GameUICtl", "MainPowerup");
		Play.Call("ShopCtl", "PanelShopShow");
		// The buy click only calls the Android bridge and leaves the coin count at 0.
		Play.Call("ShopCtl", "OnBuyCoin1Click");
		Assert.Contains("com.game.lib.UnityBridge.buyItem(xrunner1)", AndroidJavaClass.Calls);
		Assert.Equal(0, Play.Data.GetCoinCount());
		// The purchase callback adds 3000 coins and opens the dialog.
		Play.Call("GameMgr", "BuyCoin", "xrunner1");
		Assert.Equal(3000, Play.Data.GetCoinCount());
		Assert.True(EngineHost.FindAny("Dialog").active);
		Assert.Equal("恭喜你获得3000金币", Play.Text("Desc"));
		Play.Key(KeyCode.Escape);
		Assert.Equal("3,000", Play.Text("Coin"));
	}
}
