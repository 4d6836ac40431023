/*
 * Checks game rules and player data: coin and power-up timings in a run, barrier and objective
 * scoring, goods, free gems, the rank board, saving, and the Rule and ObjectiveUtil tables. Some
 * tests drive a live round through Play, using paired waits that pin each event to a time window.
 * Others call Rule, ObjectiveUtil and PlayerDataMgr directly on hand-built GameRoundInfo values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModelTests
{
	/// <summary>
	/// Joins, in list order, the ids of objectives that are finished when finished is true, or that
	/// are marked new when it is false.
	/// </summary>
	static string Ids(bool finished)
	{
		List<string> ids = new List<string>();
		foreach (ObjectiveVO o in Play.Data.GetObjectiveList()) if (finished ? o.isFinished : o.isNew) ids.Add(o.id);
		return string.Join(",", ids);
	}

	static string Child(GameObject go, string path) { return go.transform.Find(path).GetComponent<UILabel>().text; }

	static bool Shown(string name) { return EngineHost.FindAny(name).activeInHierarchy; }

	[Fact]
	public void CoinsSettleAfterTheirShowAndPowerUpsEndOnTime()
	{
		Play.Start();
		Play.Data.GuideOver();
		Play.Data.AddCoin(1500);
		Play.Data.Upgrade(DataConstant.UPGRADE_MEGA_COIN);
		Play.Data.Upgrade(DataConstant.UPGRADE_INVIN);
		Play.Run();
		GameMgr g = Play.Game;
		PlayerStateMgr s = PlayerStateMgr.Instance();
		g.RecSmallCoin(2);
		g.RecBigCoin();
		g.RecMagnet();
		g.RecInvin();
		g.RecInvis();
		Play.Wait(0.1f);
		// With mega coin at level 1 the big coin is worth 25, the level-1 effect asserted below.
		// Crystal shows only the 2 small coins until some time between 1.8 and 2.0 s, when the 25
		// is added.
		Assert.Equal("25", Child(Play.UI.mCrystalAddShow.mEndScoreShow, "num"));
		Assert.True(Shown("KickBox"));
		Play.Wait(1.7f);
		Assert.Equal("2", Play.Text("Crystal"));
		Play.Wait(0.2f);
		Assert.Equal("27", Play.Text("Crystal"));
		// Counted from the pickups, invincibility ends between 6.9 and 7.1 s, passing between 7.1
		// and 8.1 s, and attraction between 8.1 and 10.1 s.
		Play.Wait(4.9f);
		Assert.True(s.IsInvincible());
		Play.Wait(0.2f);
		Assert.False(s.IsInvincible());
		Assert.False(Shown("KickBox"));
		Assert.True(s.IsPassable());
		Play.Wait(1);
		Assert.False(s.IsPassable());
		Assert.True(s.IsAttractive());
		Play.Wait(2);
		Assert.False(s.IsAttractive());
	}

	[Fact]
	public void BarriersKickedThroughAndPassed()
	{
		Play.Start();
		Play.Data.GuideOver();
		foreach (ObjectiveVO o in Play.Data.GetObjectiveList()) o.isFinished = int.Parse(o.id) < 10;
		Play.Run();
		GameMgr g = Play.Game;
		// 60 passed barriers set the speed to 20, the tier GetSpeedByBarrierCount gives for 60,
		// and three kicks through show as progress 3 on the first round objective.
		for (int i = 0; i < 60; i++) g.PassBarrier();
		Assert.Equal(20, g.GetBarrierSpeed());
		for (int i = 0; i < 3; i++) g.ThroughBarrier();
		Assert.Equal(3, ((ObjectiveVO)g.GetRoundObjectiveList()[0]).curValue);
		g.RecInvin();
		for (int i = 0; i < 4; i++) g.DestroyBarrier();
		Play.Wait(0.1f);
		Assert.Equal("4", Child(EngineHost.FindAny("KickBox"), "num"));
		Play.Wait(6);
		Assert.Equal("+480", Child(Play.UI.mKickBoxIfoShow.mEndScoreShow, "num"));
		// Escape pauses the run so distance stops adding score; the 2 s wait lets the kick bonus
		// of 480 land, so the score rises by exactly that much.
		Play.Key(KeyCode.Escape);
		int score = (int)g.GetScore();
		Play.Wait(2);
		Assert.Equal(score + 480, (int)g.GetScore());
	}

	[Fact]
	public void ObjectivesMetInARunPopUpAndMarkReplacementsNew()
	{
		Play.Start();
		Play.Data.GuideOver();
		Play.Run();
		AudioSource.Log.Clear();
		// 100 coins meet the collect objective at once. Within 17 s its pop-up gives way to the
		// 200 m objective, which is also met, and each completion plays the finish sound.
		Play.Game.RecSmallCoin(100);
		Play.Wait(0.1f);
		GameObject pop = Play.UI.PanelTaskCompShow.gameObject;
		Assert.Equal("Collect 100 coins in one game", Child(pop, "ItemCWhenGameStart0/UILabel-desc"));
		Play.Wait(17);
		Assert.Equal("Run 200 meters in one game", Child(pop, "ItemCWhenGameStart0/UILabel-desc"));
		Assert.Equal(2, AudioSource.Log.Count(l => l == "play taskFinishSound"));
		Play.Game.GameRealOver();
		// Ending the round finishes objectives 1 and 2 and marks 4 and 5 new.
		Assert.Equal("1,2", Ids(true));
		Assert.Equal("4,5", Ids(false));
	}

	[Fact]
	public void BoostGoodsFromTheToolBarOnlyWhileRunning()
	{
		Play.Start();
		Play.Data.GuideOver();
		Play.Data.AddCoin(1600);
		Play.Data.BuyGoods(DataConstant.GOODS_INVIN);
		Play.Data.BuyGoods(DataConstant.GOODS_INVIN);
		Play.Run();
		Play.Wait(1.2f);
		// Only Tool1, which holds the invincibility goods, is on the bar. A click while paused
		// uses nothing; after resuming, a click uses one, hides the tools and starts
		// invincibility, passing and boost.
		Assert.Equal(new[] { false, true, false }, new[] { "Tool0", "Tool1", "Tool2" }.Select(Shown));
		GoodsVO goods = Play.Data.GetGoodsById(DataConstant.GOODS_INVIN);
		PlayerStateMgr s = PlayerStateMgr.Instance();
		Play.Key(KeyCode.Escape);
		Play.Call("Tool1", "OnGoodsIngameClick");
		Assert.Equal(2, goods.count);
		Play.Key(KeyCode.Escape);
		Play.Wait(1.1f);
		Assert.Equal(GameState.Running, Play.Game.gameState);
		Play.Call("Tool1", "OnGoodsIngameClick");
		Assert.Equal(1, goods.count);
		Assert.False(Shown("Tools"));
		Assert.True(s.IsInvincible() && s.IsPassable() && s.GetIsBoost());
		Assert.True(Shown("KickBox"));
		// Invincibility and passing end together, between 7.8 and 8.1 s after the click.
		Play.Wait(7.8f);
		Assert.True(s.IsInvincible());
		Play.Wait(0.3f);
		Assert.False(s.IsInvincible() || s.IsPassable());
		Assert.False(Shown("KickBox"));
	}

	[Fact]
	public void FreeGemsCountAndResetTheNextDay()
	{
		Play.Start();
		Play.Wait(1);
		Assert.True(Shown("c4"));
		// The gem callback adds 500 coins and swaps c4 for c3. Moving TimeHelper on by 86400 s,
		// one day, and calling UpdateFreeGem shows c4 again, while MainMore only calls the bridge.
		Play.Call("GameMgr", "ShowFreeGemFinished");
		Assert.Equal(500, Play.Data.GetCoinCount());
		Assert.Equal("恭喜你获得500金币", Play.Text("Desc"));
		Assert.True(Shown("c3") && !Shown("c4"));
		TimeHelper.SetTime(TimeHelper.GetTime() + 86400);
		Play.Call("GameMgr", "UpdateFreeGem");
		Assert.True(Shown("c4"));
		Play.Call("GameUICtl", "MainMore");
		Assert.Contains("com.game.lib.UnityBridge.showFreeGem()", AndroidJavaClass.Calls);
		Assert.Equal(500, Play.Data.GetCoinCount());
	}

	[Fact]
	public void RankBoardShowsBestsAndObjectives()
	{
		Play.Start();
		Play.Data.GuideOver();
		Play.Run();
		Play.Game.RecSmallCoin(100);
		Play.Wait(6);
		Play.Game.GameRealOver();
		Play.Wait(1.1f);
		Play.Key(KeyCode.Escape);
		// The rank view repeats the last round's score and distance as bests and 100 as most
		// coins; compAchivs on Achiv0 leaves the first item's symbol uncompleted.
		Play.Call("GameUICtl", "MainStats");
		Assert.Equal(UIView.CoverViewRank, GameUICtl.mCoverView);
		Assert.Equal(Play.UI.UIRScoreNum.text, Play.Text("HighestScore"));
		Assert.Equal(Play.UI.UIRDistanceNum.text, Play.Text("LongestRun"));
		Assert.Equal("100", Play.Text("MostCoins"));
		GameObject[] items = Play.UI.mRankBoardCtl.mAchivsItems;
		System.Func<int, string> symbol = i => items[i].transform.Find("UISprite-symbol").GetComponent<UISprite>().spriteName;
		Assert.Equal("achivs_symbol_uncomp", symbol(0));
		Assert.Equal("achivs_symbol_comp", symbol(1));
		Assert.Equal("Score 1,000 points in one game", Child(items[2], "UILabel-desc"));
		Play.Call("Achiv0", "compAchivs");
		Assert.Equal("achivs_symbol_uncomp", symbol(0));
		Play.Key(KeyCode.Escape);
		Assert.Equal(UIView.CoverViewCover, GameUICtl.mCoverView);
	}

	[Fact]
	public void PlayerDataSurvivesAReloadAndClearWipesIt()
	{
		Play.Start();
		Play.Data.GuideOver();
		Play.Data.AddCoin(2000);
		Play.Data.Upgrade(DataConstant.UPGRADE_MAGNET);
		Play.Data.BuyGoods(DataConstant.GOODS_MAGNET);
		Play.Run();
		Play.Game.RecSmallCoin(100);
		Play.Wait(0.1f);
		Play.Game.GameRealOver();
		System.Action<int, int, string, string> check = (coins, level, finished, news) =>
		{
			Assert.Equal(coins, Play.Data.GetCoinCount());
			Assert.Equal(level, Play.Data.GetUpgradeLevel(DataConstant.UPGRADE_MAGNET));
			Assert.Equal(level, Play.Data.GetGoodsById(DataConstant.GOODS_MAGNET).count);
			Assert.Equal(finished, Ids(true));
			Assert.Equal(news, Ids(false));
		};
		// Play.Start(true) reloads the stored data: 2000 coins, less the magnet upgrade and goods,
		// plus the 100 collected, leave 1100. Clear wipes memory and store alike, so a reload
		// stays empty.
		Play.Start(true);
		check(1100, 1, "2", "4");
		Play.Data.Clear();
		check(0, 0, "", "1,2,3");
		Play.Start(true);
		check(0, 0, "", "1,2,3");
		Assert.True(Play.Data.IsNewPlayer());
	}

	[Fact]
	public void UpgradeCostEffectAndScoreRules()
	{
		string mega = DataConstant.UPGRADE_MEGA_COIN, invin = DataConstant.UPGRADE_INVIN, value = DataConstant.UPGRADE_COIN_VALUE;
		Assert.Equal(new[] { 500, 4500, 8400, 41250, 64000 }, new[] { 1, 5, 6, 15, 16 }.Select(l => Rule.GetUpgradeCoin(mega, l)));
		Assert.Equal(2100, Rule.GetUpgradeCoin(DataConstant.UPGRADE_MAGNET, 3));
		Assert.Equal(2100, Rule.GetUpgradeCoin(DataConstant.UPGRADE_INVIS, 3));
		Assert.Equal(new[] { 1000, 15000, 25200, 66000, 105600 }, new[] { 1, 5, 6, 10, 11 }.Select(l => Rule.GetUpgradeCoin(invin, l)));
		Assert.Equal(new[] { 2000, 10000, 50000, 80000, 100000 }, new[] { 1, 2, 3, 4, 5 }.Select(l => Rule.GetUpgradeCoin(value, l)));
		// Unknown ids such as x cost 0, and the next line shows their effect is 0 too.
		Assert.Equal(0, Rule.GetUpgradeCoin("x", 1));
		Assert.Equal(new float[] { 20, 25, 100 }, new[] { 0, 1, 4 }.Select(l => Rule.GetUpgradeEffect(mega, l)));
		Assert.Equal(new float[] { 12, 10, 8, 6000, 0 }, new[] { DataConstant.UPGRADE_MAGNET, DataConstant.UPGRADE_INVIS, invin, value, "x" }.Select(id => Rule.GetUpgradeEffect(id, 2)));
		Assert.Equal(96, Rule.GetBarrierScore(4, 2, false));
		Assert.Equal(19, Rule.GetBarrierScore(4, 2, true));
		Assert.Equal(1.5f, Rule.GetDistRate(2000));
		Assert.Equal(new Vector2(6000, 4), Rule.GetMultiCoinInfo(3));
		Play.Start();
		// At upgrade level 0 the multiplier stays 1 at any distance. At level 2 it steps every
		// 2000 m: 1999 gives 1, 2000 and 3999 give 2, and 4000 gives 3.
		System.Func<float, int> multi = Play.Data.GetCoinMulti;
		Assert.Equal(1, multi(99999));
		Play.Data.dataParser.GetUpgradeVO(value).level = 2;
		Assert.Equal(new[] { 1, 2, 2, 3 }, new float[] { 1999, 2000, 3999, 4000 }.Select(multi));
	}

	[Fact]
	public void ObjectiveChecksAndProgressPerType()
	{
		int[] vals = { 2000, 30, 3000, 2, 3, 4, 3000, 5, 6, 7, 1 };
		GameRoundInfo r = new GameRoundInfo { distance = 2000, coinNum = 30, maxMagnetSeqNum = 2, maxInvinSeqNum = 3, maxInvisSeqNum = 4,
			coinWithoutMagnetNum = 5, barrierDestroyNum = 6, barrierThroughNum = 7, boostNum = 1 };
		ObjectiveVO[] vos = new ObjectiveVO[vals.Length];
		// Types 101 to 111 each get a target one above their round value, so none is met yet.
		for (int i = 0; i < vals.Length; i++)
			r.objectiveList.Add(vos[i] = new ObjectiveVO { id = "" + i, type = 101 + i, param = "" + (vals[i] + 1) });
		Assert.Null(ObjectiveUtil.CheckObjective(r));
		ObjectiveUtil.FillRoundInfo(r);
		// FillRoundInfo copies each round value into curValue, except type 107, which reads -1
		// here. After distance 2400 and boostNum 0 it reads 3840 = 2400 × (1 + 2400/4000), the
		// score rule.
		Assert.Equal(vals.Select((v, i) => i == 6 ? -1f : v), vos.Select(o => o.curValue));
		foreach (ObjectiveVO o in vos) o.param = "" + (int.Parse(o.param) - 1);
		// With the targets lowered to the values, each call returns the next met objective in list
		// order, skipping index 6, until none is left.
		foreach (int i in new[] { 0, 1, 2, 3, 4, 5, 7, 8, 9, 10 }) Assert.Same(vos[i], ObjectiveUtil.CheckObjective(r));
		Assert.Null(ObjectiveUtil.CheckObjective(r));
		r.distance = 2400;
		r.boostNum = 0;
		ObjectiveUtil.FillRoundInfo(r);
		Assert.Equal(2000, vos[0].curValue);
		Assert.Equal(3840, vos[6].curValue);
		Assert.Same(vos[6], ObjectiveUtil.CheckObjective(r));
	}

	[Fact]
	public void SpeedAndResponseTimeTiers()
	{
		Play.Start();
		GameMgr g = Play.Game;
		Assert.Equal(new float[] { 0, 19, 20, 25, 29, 30, 41, 42, 43 }, new[] { 2, 59, 60, 100, 139, 140, 319, 320, 350 }.Select(g.GetSpeedByBarrierCount));
		// Each GetTimeQuotiety call moves on, so the order of calls matters: four calls give 8, 5,
		// 5 and 2. After 61 passes it gives 1.3, and after 161 it gives 0.6.
		Assert.Equal(new float[] { 8, 5, 5, 2 }, Enumerable.Range(0, 4).Select(i => g.GetTimeQuotiety()).ToArray());
		for (int i = 0; i < 61; i++) g.PassBarrier();
		Assert.Equal(1.3, g.GetTimeQuotiety(), 4);
		for (int i = 0; i < 100; i++) g.PassBarrier();
		Assert.Equal(0.6, g.GetTimeQuotiety(), 4);
		Play.Data.GuideOver();
		Play.Run();
		Assert.Equal(5, g.GetTimeQuotiety());
		Assert.Equal(2, g.GetTimeQuotiety());
	}

	[Fact]
	public void RoundEndMarksReplacementsNewAndCountsWhatIsBuyable()
	{
		Play.Start();
		PlayerDataMgr d = Play.Data;
		GameRoundInfo r = new GameRoundInfo { objectiveList = d.GetUnfinishedObjectives(3), coinNum = 40, distance = 90 };
		foreach (ObjectiveVO o in r.objectiveList) o.isFinished = true;
		// Finishing objectives 1 to 3 marks 4 to 6 new. The highest score, 92, is 90 × (1 +
		// 90/4000) = 92.025 cut to an integer.
		d.UpdateAfterRound(r);
		Assert.Equal("4,5,6", Ids(false));
		Assert.Equal(new[] { 40, 40, 90, 92 }, new[] { d.GetCoinCount(), d.GetMostCoins(), d.GetLongestRun(), d.GetHighestScore() });
		foreach (ObjectiveVO o in d.GetObjectiveList()) o.isFinished = int.Parse(o.id) < 13;
		r = new GameRoundInfo { objectiveList = d.GetUnfinishedObjectives(3) };
		((ObjectiveVO)r.objectiveList[1]).isFinished = true;
		d.UpdateAfterRound(r);
		Assert.Equal("", Ids(false));

		Play.Start();
		Play.Data.AddCoin(600);
		Assert.Equal(4, Play.Data.GetBuyAbleCount());
		Play.Data.AddCoin(400);
		Play.Data.dataParser.GetUpgradeVO(DataConstant.UPGRADE_MEGA_COIN).level = 20;
		Assert.Equal(6, Play.Data.GetBuyAbleCount());
	}
}
