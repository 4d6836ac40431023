/*
 * Plays whole rounds on virtual time through Play and EngineHost, then checks game state, shown
 * objects, label texts and the logs of sounds and Android bridge calls. Timing is pinned by paired
 * waits: after the first wait an event must not have happened yet, and after a short second wait
 * it must have, so each event falls in a window such as 0.9 to 1.1 s.
 */
using LitJson;
using UnityEngine;
using Xunit;

public class FlowTests
{
	static GameState State { get { return Play.Game.gameState; } }
	static float Dist { get { return PlayerController.instance.runDist; } }
	static float Height { get { return PlayerController.instance.transform.position.y; } }
	static bool Shown(string name) { return EngineHost.FindAny(name).activeInHierarchy; }

	// Runs until the player has gone that far, then one frame so GameMgr sees it.
	static void To(float dist)
	{
		// The 60000-frame cap ends the loop if the distance stops growing, so a stalled run fails
		// an assertion instead of hanging.
		for (int i = 0; i < 60000 && Dist < dist; i++) EngineHost.Frame();
		EngineHost.Frame();
	}

	[Fact]
	public void ARunCountsDownThenScoresTheDistance()
	{
		Play.Start();
		AudioSource.Log.Clear();
		// Count stays hidden for 0.3 s after MainTravel, then reads 3 by 1.0 s, 2 by 2.2 s and 1
		// by 3.4 s; the run starts between 3.9 and 4.1 s.
		Play.Call("GameUICtl", "MainTravel");
		Assert.Equal(GameState.Start, State);
		Play.Wait(0.3f);
		Assert.False(Shown("Count"));
		Play.Wait(0.7f);
		Assert.Equal("3", Play.Text("Count"));
		Assert.Contains("play countDownSound", AudioSource.Log);
		Play.Wait(1.2f);
		Assert.Equal("2", Play.Text("Count"));
		Play.Wait(1.2f);
		Assert.Equal("1", Play.Text("Count"));
		Play.Wait(0.5f);
		Assert.Equal(GameState.Start, State);
		Assert.Equal(0, Dist);
		Play.Wait(0.2f);
		Assert.Equal(GameState.Running, State);
		Assert.False(Shown("Count"));
		Play.Wait(90);
		// Score is the distance times 1 + d/4000, cut to an integer and grouped with commas: d =
		// 1080 gives 1080 × 1.27 = 1371.6, shown as 1,371, hence the comma check.
		int d = int.Parse(Play.Text("Distance").TrimEnd('m'));
		Assert.InRange(d, 1070, 1090);
		Assert.Equal(((int)(d * (1 + d / 4000f))).ToString("N0", System.Globalization.CultureInfo.InvariantCulture), Play.Text("Score"));
		Assert.Contains(",", Play.Text("Score"));
	}

	[Fact]
	public void PauseButtonBackKeyAndCPauseAndResume()
	{
		Play.Start();
		Play.Run();
		// Distance is frozen while paused; GameResume keeps the state Paused for 0.9 s and reaches
		// Running by 1.1 s.
		Play.Call("GameUICtl", "GamePause");
		Assert.Equal(GameState.Paused, State);
		Assert.True(Shown("Panel - Pause"));
		float d = Dist;
		Play.Wait(2);
		Assert.Equal(d, Dist);
		Play.Call("GameUICtl", "GameResume");
		Play.Wait(0.9f);
		Assert.Equal(GameState.Paused, State);
		Play.Wait(0.2f);
		Assert.Equal(GameState.Running, State);
		Assert.True(Dist > d);
		// Escape while paused starts a resume, and a further Escape inside that delay pauses
		// again, so the state is still Paused 2 s later.
		Play.Key(KeyCode.Escape);
		Assert.Equal(GameState.Paused, State);
		Play.Key(KeyCode.Escape);
		Play.Key(KeyCode.Escape);
		Play.Wait(2);
		Assert.Equal(GameState.Paused, State);
		Play.Key(KeyCode.Escape);
		Play.Wait(1.1f);
		Assert.Equal(GameState.Running, State);
		Play.Key(KeyCode.C);
		Assert.Equal(GameState.Paused, State);
		Play.Key(KeyCode.C);
		Assert.Equal(GameState.Running, State);
	}

	[Fact]
	public void PauseDuringTheCountdownKeepsItsRemainingTime()
	{
		Play.Start();
		AudioSource.Log.Clear();
		Play.Call("GameUICtl", "MainTravel");
		Play.Wait(1.5f);
		Play.Key(KeyCode.Escape);
		Assert.Equal(GameState.Paused, State);
		Assert.Contains("pause countDownSound", AudioSource.Log);
		Play.Wait(5);
		Assert.Equal(GameState.Paused, State);
		Assert.Equal("3", Play.Text("Count"));
		AudioSource.Log.Clear();
		// Resuming a pause taken during the countdown returns to Start at once and replays the
		// sound. Running comes 2.3 to 2.6 s later, which matches the roughly 2.5 s that were left
		// when the pause came 1.5 s into a countdown of about 4 s.
		Play.Key(KeyCode.Escape);
		Assert.Equal(GameState.Start, State);
		Assert.Contains("play countDownSound", AudioSource.Log);
		Play.Wait(2.3f);
		Assert.Equal(GameState.Start, State);
		Play.Wait(0.3f);
		Assert.Equal(GameState.Running, State);
	}

	[Fact]
	public void FocusLossAndAppPausePauseAtOnceAndTheCountdownRestarts()
	{
		Play.Start();
		Play.Call("GameUICtl", "MainTravel");
		Play.Wait(2);
		Play.Call("ComScriptTarget", "onWindowFocusChanged", "false");
		Assert.Equal(GameState.Paused, State);
		// Regaining focus does not resume. GameResume then restarts the full countdown, with
		// Running between 3.8 and 4.1 s instead of after the time that was left.
		Play.Call("ComScriptTarget", "onWindowFocusChanged", "true");
		Assert.Equal(GameState.Paused, State);
		Play.Call("GameUICtl", "GameResume");
		Assert.Equal(GameState.Start, State);
		Play.Wait(3.8f);
		Assert.Equal(GameState.Start, State);
		Play.Wait(0.3f);
		Assert.Equal(GameState.Running, State);
		Play.Call("ComScriptTarget", "OnApplicationPause");
		Assert.Equal(GameState.Paused, State);
		Assert.Equal(0, EngineHost.FindAny("Bg").transform.localPosition.y);
		Play.Call("ComScriptTarget", "onWindowFocusChanged", "true");
		Play.Wait(1);
		Assert.Equal(GameState.Paused, State);
		Play.Call("GameUICtl", "GameResume");
		Play.Wait(1.1f);
		Assert.Equal(GameState.Running, State);
	}

	[Fact]
	public void GameOverOffersAFreeReviveADayThenAPaidOne()
	{
		Play.Start();
		Play.Data.GuideOver();
		Play.Run();
		// With the guide done, the first game over offers only the free revive; using it sets
		// freeReviveCount to 1 and resumes the run 0.9 to 1.1 s later, and a second game over in
		// the same round goes straight to Dead.
		Play.Call("GameMgr", "GameOver", "true");
		Assert.Equal(GameState.Revive, State);
		Assert.True(Shown("ReviveFree"));
		Assert.False(Shown("RevivePay"));
		Play.Call("Dialog", "ReviveFree");
		Assert.Equal(1, Play.Data.playerData.freeReviveCount);
		Play.Wait(0.9f);
		Assert.Equal(GameState.Revive, State);
		Play.Wait(0.2f);
		Assert.Equal(GameState.Running, State);
		Assert.False(Shown("Dialog"));
		Play.Call("GameMgr", "GameOver", "true");
		Assert.Equal(GameState.Dead, State);

		// After Play.Start(true) only the paid revive is shown. Buying calls the bridge, and the
		// game waits in Revive until the BuyCoin callback with revive resumes it at once.
		Play.Start(true);
		Play.Run();
		Play.Call("GameMgr", "GameOver", "true");
		Assert.False(Shown("ReviveFree"));
		Assert.True(Shown("RevivePay"));
		Play.Call("Dialog", "RevivePay");
		Assert.Contains("com.game.lib.UnityBridge.buyItem(revive)", AndroidJavaClass.Calls);
		Play.Wait(1);
		Assert.Equal(GameState.Revive, State);
		Play.Call("GameMgr", "BuyCoin", "revive");
		Assert.Equal(GameState.Running, State);
		Assert.False(Shown("Dialog"));
	}

	[Fact]
	public void ClosingTheReviveDialogEndsTheRound()
	{
		Play.Start();
		Play.Data.GuideOver();
		Play.Run();
		Play.Wait(2);
		Play.Call("GameMgr", "RecSmallCoin", "3");
		Play.Call("GameMgr", "GameOver", "true");
		// Closing the dialog ends the round, and by then the stored playerdata JSON already counts
		// one game and the 3 coins taken.
		Play.Call("Dialog", "Close");
		Assert.Equal(GameState.Dead, State);
		Assert.False(Shown("Dialog"));
		PlayerData saved = JsonMapper.ToObject<PlayerData>(PlayerPrefs.GetString("playerdata"));
		Assert.Equal(1, saved.gameCount);
		Assert.Equal(3, saved.coinCount);
		Play.Wait(0.9f);
		Assert.False(Play.UI.UIOver.activeInHierarchy);
		Play.Wait(0.2f);
		Assert.True(Play.UI.UIOver.activeInHierarchy);
		Assert.Equal(Play.Text("Score"), Play.UI.UIRScoreNum.text);
		Assert.Equal(Play.Text("Distance"), Play.UI.UIRDistanceNum.text);
		Assert.StartsWith("2", Play.UI.UIRDistanceNum.text);

		Play.Start();
		Play.Run();
		Play.Call("GameMgr", "GameOver", "true");
		Assert.Equal(GameState.Dead, State);
		Assert.False(Shown("Dialog"));
	}

	[Fact]
	public void OverBoardRestartsOrGoesBackToTheCover()
	{
		Play.Start();
		Play.Run();
		Play.Wait(1);
		Play.Call("GameMgr", "GameOver", "true");
		Play.Wait(1.1f);
		Play.Call("GameUICtl", "GameOverRestart");
		Assert.Equal(GameState.Start, State);
		Assert.Equal(0, Dist);
		Assert.False(Play.UI.UIOver.activeInHierarchy);
		Play.Wait(4.1f);
		Assert.Equal(GameState.Running, State);
		Play.Call("GameMgr", "GameOver", "true");
		Play.Wait(1.1f);
		Play.Call("GameUICtl", "GotoMainMenu");
		Assert.Equal(GameState.Cover, State);
		Assert.Equal(UIView.CoverViewCover, GameUICtl.mCoverView);
		Assert.False(Play.UI.UIOver.activeInHierarchy);
		Assert.True(Play.UI.UICover.activeInHierarchy);
		Play.Run();
		Assert.Equal(GameState.Running, State);
		Play.Call("GameMgr", "GameOver", "true");
		Play.Wait(1.1f);
		Play.Key(KeyCode.Escape);
		Assert.Equal(GameState.Cover, State);
		Assert.True(Play.UI.UICover.activeInHierarchy);
	}

	// The touch area jumps during a run: once, not again in the air, and back on the ground within a second.
	[Fact]
	public void TouchJumpsOnlyFromTheGroundDuringARun()
	{
		Play.Start();
		Play.Call("TouchCollide", "OnJumpClick");
		Play.Wait(0.3f);
		Assert.Equal(0, Height);
		Play.Run();
		Play.Call("TouchCollide", "OnJumpClick");
		Play.Wait(0.3f);
		Assert.True(Height > 1);
		// A click 0.3 s into the jump, while still above height 1, does not jump again: the player
		// lands by 0.7 s.
		Play.Call("TouchCollide", "OnJumpClick");
		Play.Wait(0.4f);
		Assert.Equal(0, Height);
	}

	[Fact]
	public void NewPlayerHelpGuidesByDistance()
	{
		Play.Start();
		Play.Run();
		// Help steps by distance: the left arrow shows between 56 and 57 m and goes by 107, the
		// right arrow and phone show by 130, and the touch hint shows by 195. At 245 m help closes
		// and the player is no longer new.
		To(56);
		Assert.True(Shown("Help"));
		Assert.False(Shown("UISprite-leftdir"));
		To(57);
		Assert.True(Shown("UISprite-leftdir"));
		To(107);
		Assert.False(Shown("UISprite-leftdir"));
		Assert.False(Shown("UISprite-rightdir"));
		To(130);
		Assert.True(Shown("UISprite-rightdir"));
		Assert.True(Shown("UISprite-phone"));
		To(180);
		Assert.False(Shown("UISprite-rightdir"));
		To(195);
		Assert.True(Shown("touch"));
		Assert.False(Shown("tilt"));
		To(244);
		Assert.True(Play.Data.IsNewPlayer());
		To(245);
		Assert.False(Shown("Help"));
		Assert.False(Play.Data.IsNewPlayer());
	}

	[Fact]
	public void HighScoreBannerShowsOncePerRound()
	{
		Play.Start();
		Play.Data.GuideOver();
		// With a best of 100 the banner shows between 98 and 99 m. By the score rule above, 98 ×
		// 1.0245 = 100.4 gives 100, which is not above the best, while 99 × 1.02475 gives 101.
		Play.Data.playerData.highestScore = 100;
		AudioSource.Log.Clear();
		Play.Run();
		To(98);
		Assert.False(Shown("Highscore"));
		To(99);
		Assert.True(Shown("Highscore"));
		Assert.Single(AudioSource.Log, "play highestScoreSound");
		// The banner hides within 3.2 s and does not return in this round, and its sound plays
		// only once.
		Play.Wait(3.2f);
		Assert.False(Shown("Highscore"));
		Play.Wait(5);
		Assert.False(Shown("Highscore"));
		Assert.Single(AudioSource.Log, "play highestScoreSound");
	}
}
