/*
 * Tests the game's UI parts through a test host: the Facebook score list opened from the rank and
 * game-over screens, the screenshot that view-score saves, JPEG encoding and texture resizing, the
 * sound switches, the object pool, helper functions and small animated components. Each test
 * starts the game with Play.Start and drives it by calling named handlers with Play.Call, pressing
 * keys and advancing time with Play.Wait. It then checks the current cover view, which objects are
 * active and what labels show. The helpers build a leaderboard JSON and read labels by object
 * name.
 */
using System.IO;
using System.Linq;
using StbImageSharp;
using UnityEngine;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// Builds a leaderboard JSON of n entries where entry i is named "P" + i, has id "u" + i and
	/// scores 1000 - i, so scores fall from 1000; for n = 30 the last entry is P29 with 971.
	/// </summary>
	static string Board(int n)
	{
		return "{\"data\":[" + string.Join(",", Enumerable.Range(0, n).Select(i =>
			"{\"user\":{\"name\":\"P" + i + "\",\"id\":\"u" + i + "\"},\"score\":" + (1000 - i) + "}")) + "]}";
	}

	/// <summary>
	/// Reads activeInHierarchy, so an object counts as hidden when it or any of its parents is
	/// inactive.
	/// </summary>
	static bool Shown(string name) { return EngineHost.FindAny(name).activeInHierarchy; }
	static string Row(string item, string label) { return EngineHost.FindAny(item).transform.Find(label).GetComponent<UILabel>().text; }

	/// <summary>
	/// Returns the outermost of the three nested directories that does not yet exist, or null when
	/// all exist. Deleting it recursively removes everything created beneath it, and null means
	/// there is no new directory to remove.
	/// </summary>
	static string MadeDir() { return new[] { "/sdcard", "/sdcard/game", "/sdcard/game/xrunner" }.FirstOrDefault(d => !Directory.Exists(d)); }

	// ViewScore writes under /sdcard: remove what the test made.
	static void ClickFb(UIView loading)
	{
		// The missing directory must be found before the click, because the click is what creates
		// it.
		string made = MadeDir();
		Play.Call("BtnFb", "OnViewScoreClick");
		if (made != null) Directory.Delete(made, true);
		Assert.Equal(loading, GameUICtl.mCoverView);
	}

	/// <summary>
	/// Opens the rank screen and then the Facebook list from it, which must land on the rank-side
	/// loading view.
	/// </summary>
	static void OpenFbFromRank()
	{
		Play.Call("GameUICtl", "MainStats");
		ClickFb(UIView.CoverViewFbLoading);
	}

	[Fact]
	public void FbListLoadsPagesAndClosesToRank()
	{
		Play.Start();
		OpenFbFromRank();
		Play.Call("FbCtl", "SubmitStartLoading");
		Assert.True(Shown("loading"));
		Assert.False(Shown("sharefail"));
		// The text after "#" is the player's id; u7 is entry index 7, with score 1000 - 7 = 993,
		// so it shows as the ME row ranked "8.".
		Play.Call("FbCtl", "UpdateScoreList", Board(30) + "#u7");
		Play.Wait(1);
		Assert.Equal(UIView.CoverViewFb, GameUICtl.mCoverView);
		Assert.False(Shown("Submit"));
		// The list panel sits at x 0 while shown; once closed it is back at 600 and the rank panel
		// is at 0.
		Assert.Equal(0, EngineHost.FindAny("UIFb").transform.Find("Panel").localPosition.x);
		Assert.Equal(new[] { "8.", "ME", "993" }, new[] { "UILabel-index", "UILabel-name", "UILabel-score" }.Select(l => Row("ME", l)));
		// Item names are one-based: ItemFB000000025 holds entry 24 (P24, 1000 - 24 = 976). The
		// first page stops at 25 rows, since item 26 does not exist and ShowMore stays visible.
		Assert.Equal("P24", Row("ItemFB000000025", "UILabel-name"));
		Assert.Equal("976", Row("ItemFB000000025", "UILabel-score"));
		Assert.Null(EngineHost.FindAny("ItemFB000000026"));
		Assert.True(Shown("ShowMore"));
		// The score labels of items 3 and 4 have different red channels, so a different colour
		// starts after the first three rows.
		Assert.Equal(0.9882353f, EngineHost.FindAny("ItemFB000000003").transform.Find("UILabel-score").GetComponent<UILabel>().color.r);
		Assert.Equal(0.09411765f, EngineHost.FindAny("ItemFB000000004").transform.Find("UILabel-score").GetComponent<UILabel>().color.r);
		// AddFbItems fills in the remaining rows up to 30 and hides ShowMore once no entries are
		// left.
		Play.Call("FbCtl", "AddFbItems");
		Assert.Equal("30.", Row("ItemFB000000030", "UILabel-index"));
		Assert.False(Shown("ShowMore"));
		Play.Key(KeyCode.Escape);
		Play.Wait(1);
		Assert.Equal(UIView.CoverViewRank, GameUICtl.mCoverView);
		Assert.Equal(600, EngineHost.FindAny("UIFb").transform.Find("Panel").localPosition.x);
		Assert.Equal(0, EngineHost.FindAny("UIRank").transform.Find("Panel").localPosition.x);
		// Shown again: rows hidden by the first page come back with "show more".
		OpenFbFromRank();
		Play.Call("FbCtl", "SubmitStartLoading");
		Play.Call("FbCtl", "UpdateScoreList", Board(30) + "#u7");
		Play.Wait(1);
		Play.Call("FbCtl", "AddFbItems");
		Assert.True(Shown("ItemFB000000030"));
	}

	[Fact]
	public void FbFailuresShowBrieflyAndCancelDropsLateResults()
	{
		Play.Start();
		OpenFbFromRank();
		Play.Call("FbCtl", "SubmitStartLoading");
		// A failure with a message returns to the rank view and shows sharefail carrying that
		// text, with loading hidden.
		Play.Call("FbCtl", "EndShowLoading", "No network");
		Assert.Equal(UIView.CoverViewRank, GameUICtl.mCoverView);
		Assert.True(Shown("sharefail"));
		Assert.False(Shown("loading"));
		Assert.Equal("No network", EngineHost.FindAny("sharefail").transform.Find("UILabel-desc").GetComponent<UILabel>().text);
		// The notice is still up at 0.7 s, and Submit is hidden by 0.9 s.
		Play.Wait(0.7f);
		Assert.True(Shown("sharefail"));
		Play.Wait(0.2f);
		Assert.False(Shown("Submit"));

		OpenFbFromRank();
		Play.Call("FbCtl", "SubmitStartLoading");
		// SubmitFail, which takes no message, goes through the same brief notice.
		Play.Call("FbCtl", "SubmitFail");
		Assert.Equal(UIView.CoverViewRank, GameUICtl.mCoverView);
		Assert.True(Shown("sharefail"));
		Play.Wait(0.9f);
		Assert.False(Shown("Submit"));

		OpenFbFromRank();
		Play.Call("FbCtl", "SubmitStartLoading");
		// Escape during loading cancels it; the SubmitFail and score list that arrive afterwards
		// must change nothing and must not show UIFb.
		Play.Key(KeyCode.Escape);
		Assert.Equal(UIView.CoverViewRank, GameUICtl.mCoverView);
		Assert.False(Shown("Submit"));
		Play.Call("FbCtl", "SubmitFail");
		Assert.False(Shown("Submit"));
		Play.Call("FbCtl", "UpdateScoreList", Board(3) + "#u0");
		Play.Wait(1);
		Assert.Equal(UIView.CoverViewRank, GameUICtl.mCoverView);
		Assert.False(Shown("UIFb"));
	}

	[Fact]
	public void FbListFromOverBoardReturnsToIt()
	{
		Play.Start();
		Play.Run();
		// Ends a run and waits 2 s so that the game-over board is up before the list is opened.
		Play.Game.GameOver(true);
		Play.Wait(2);
		Transform over = EngineHost.FindAny("UIOver").transform.Find("Panel");
		// From the over board, the loading view is OverViewFbLoading rather than the rank one.
		ClickFb(UIView.OverViewFbLoading);
		Play.Call("FbCtl", "SubmitStartLoading");
		// "#x" matches no id in this one-entry board; only item 0 appears.
		Play.Call("FbCtl", "UpdateScoreList", Board(1) + "#x");
		Play.Wait(1);
		Assert.Equal(UIView.OverViewFb, GameUICtl.mCoverView);
		// The over panel moves up to y 600 while the list shows. Escape brings it back to 0 and
		// returns to OverViewIfo instead of the rank view.
		Assert.Equal(600, over.localPosition.y);
		Assert.True(Shown("ItemFB000000000"));
		Assert.False(Shown("ItemFB000000001"));
		Play.Key(KeyCode.Escape);
		Play.Wait(1);
		Assert.Equal(UIView.OverViewIfo, GameUICtl.mCoverView);
		Assert.Equal(0, over.localPosition.y);
		Assert.Equal(600, EngineHost.FindAny("UIFb").transform.Find("Panel").localPosition.x);
		ClickFb(UIView.OverViewFbLoading);
		Play.Call("FbCtl", "SubmitStartLoading");
		Play.Key(KeyCode.Escape);
		Assert.Equal(UIView.OverViewIfo, GameUICtl.mCoverView);
		Assert.False(Shown("Submit"));
	}

	[Fact]
	public void ViewScoreSavesA600PixelJpegOfTheScreenOnAndroid()
	{
		Play.Start();
		const string file = "/sdcard/game/xrunner/xrunner.jpg";
		string made = MadeDir();
		try
		{
			// On a non-Android platform ViewScore writes no file.
			Application.platform = RuntimePlatform.WindowsEditor;
			GameProcsCtl.ViewScore();
			Assert.False(File.Exists(file));
			Application.platform = RuntimePlatform.Android;
			Play.Call("BtnFb", "OnViewScoreClick");
			// Decodes the saved file as RGB; it must be 360 by 600 with every channel below 8.
			ImageResult img = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlue);
			Assert.Equal(360, img.Width);
			Assert.Equal(600, img.Height);
			Assert.True(img.Data.All(b => b < 8));
		}
		finally
		{
			// Removes the outermost directory the test created or, if all existed before, just the
			// file.
			if (made != null) Directory.Delete(made, true);
			else File.Delete(file);
		}
	}

	[Fact]
	public void JpegKeepsAPatternAndResizeIsBilinear()
	{
		// Red ramps 0 to 1 across x and green across y. Blue alternates between 0.2 and 0.8 in
		// 8-pixel checks, because (x/8 + y/8) % 2 is 0 or 1.
		Texture2D tex = new Texture2D(40, 30);
		for (int y = 0; y < 30; y++)
			for (int x = 0; x < 40; x++)
				tex.SetPixel(x, y, new Color(x / 39f, y / 29f, (x / 8 + y / 8) % 2 * 0.6f + 0.2f));
		ImageResult img = ImageResult.FromMemory(new JPGEncoder(tex, 75).GetBytes(), ColorComponents.RedGreenBlue);
		Assert.Equal(40, img.Width);
		Assert.Equal(30, img.Height);
		double sum = 0, max = 0;
		for (int i = 0; i < img.Data.Length; i++)
		{
			// Decoded data is row-major RGB from the top row, while texture y 0 is the bottom, and
			// each row is 120 bytes. For example, i = 125 maps to x 41 % 40 = 1, y 29 - 1 = 28 and
			// channel 125 % 3 = 2, which is blue.
			Color c = tex.GetPixel(i / 3 % 40, 29 - i / 120);
			double d = System.Math.Abs(img.Data[i] / 255.0 - new[] { c.r, c.g, c.b }[i % 3]);
			sum += d;
			max = System.Math.Max(max, d);
		}
		// Bounds both the average and the worst per-channel error between source and decoded
		// image.
		Assert.True(sum / img.Data.Length < 0.02, "mean " + sum / img.Data.Length);
		Assert.True(max < 0.25, "max " + max);

		Texture2D small = new Texture2D(2, 2);
		Color red = new Color(1, 0, 0, 1);
		// SetPixels fills the bottom row first: (0,0) red, (1,0) green, (0,1) blue, (1,1) white.
		small.SetPixels(new[] { red, new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), Color.white });
		Texture2D big = TextureUtil.resizeTexture(small, 3, 3, 1);
		Assert.Equal(3, big.width);
		// Corners keep the source colours and middle pixels blend their neighbours. (1,0) is
		// halfway between red and green, and (1,1) averages all four colours to 0.5 in each
		// channel.
		Assert.Equal(red, big.GetPixel(0, 0));
		Assert.Equal(Color.white, big.GetPixel(2, 2));
		Assert.Equal(new Color(0.5f, 0.5f, 0, 1), big.GetPixel(1, 0));
		Assert.Equal(new Color(0.5f, 0, 0.5f, 1), big.GetPixel(0, 1));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), big.GetPixel(1, 1));
	}

	[Fact]
	public void SoundAndMusicSwitchesPersistAndSilence()
	{
		Play.Start();
		// Turning sound off both notifies the Android bridge and swaps the icon.
		Play.Call("MainSoundBtn", "OnSoundClick");
		Assert.Contains("com.game.lib.UnityBridge.switchSound(False)", AndroidJavaClass.Calls);
		Assert.Equal("sound_off", EngineHost.FindAny("MainSoundBtn").transform.Find("icon").GetComponent<UISprite>().spriteName);
		// Restarts keeping saved data; the sound/music pair reads (0, 1), meaning sound is off and
		// music is still on.
		Play.Start(true);
		Assert.Equal(new Vector2(0, 1), Play.Data.GetSoundMusic());
		Assert.Equal("sound_off", EngineHost.FindAny("MainSoundBtn").transform.Find("icon").GetComponent<UISprite>().spriteName);
		Play.Data.GuideOver();
		// Clears the audio log after the guide so that only sounds played during the run are
		// counted.
		AudioSource.Log.Clear();
		Play.Run();
		// With sound off, the button sound plays nothing and bgMusic is the only play in the log.
		GameSoundMgr.instance.PlayButtonSound();
		Assert.Equal(new[] { "play bgMusic" }, AudioSource.Log.Where(s => s.StartsWith("play")));
		Play.Call("MainMusicBtn", "OnMusicClick");
		Assert.Contains("com.game.lib.UnityBridge.switchMusic(False)", AndroidJavaClass.Calls);
		Assert.Equal("stop bgMusic", AudioSource.Log.Last());
		Assert.Equal("music_off", EngineHost.FindAny("MainMusicBtn").transform.Find("icon").GetComponent<UISprite>().spriteName);
		// After two C presses the game is still running, and the stopped music has not started
		// again.
		Play.Key(KeyCode.C);
		Play.Key(KeyCode.C);
		Assert.Equal(GameState.Running, Play.Game.gameState);
		Assert.False(GameSoundMgr.instance.bgMusic.isPlaying);
		Assert.Equal(new[] { "play bgMusic" }, AudioSource.Log.Where(s => s.StartsWith("play")));
	}

	[Fact]
	public void SpawnerReusesParksAndResets()
	{
		Play.Start();
		Spawner pool = new Spawner();
		GameObject prefab = new GameObject("Coin");
		// InitSize creates two parked objects under SpawnerCache ahead of any spawn.
		pool.InitSize(prefab, 2);
		Transform cache = GameObject.Find("SpawnerCache").transform;
		Assert.Equal(2, cache.childCount);
		GameObject a = pool.SpawnByPrefab(prefab), b = pool.SpawnByPrefab(prefab), c = pool.SpawnByPrefab(prefab);
		// Spawned names are numbered from 1 per prefab, and the third spawn goes past the initial
		// two.
		Assert.Equal(new[] { "Coin1", "Coin2", "Coin3" }, new[] { a.name, b.name, c.name });
		Assert.True(a.active && b.active);
		GameObject box1 = pool.SpawnByName("Box"), box2 = pool.SpawnByName("Box");
		Assert.Equal("Box2", box2.name);
		// Destroy deactivates the object, reparents it to the cache and moves it to a point with
		// equal x, y and z between 10000 and 20000.
		pool.Destroy(b);
		Assert.False(b.active);
		Assert.Same(cache, b.transform.parent);
		Vector3 p = b.transform.position;
		Assert.True(p.x >= 10000 && p.x <= 20000 && p.y == p.x && p.z == p.x);
		// The next spawn reuses the parked object rather than making a new one.
		Assert.Same(b, pool.SpawnByPrefab(prefab));
		Assert.True(b.active);
		// Reset parks all five live objects: three coins and two boxes.
		pool.Reset();
		Assert.All(new[] { a, b, c, box1, box2 }, o => Assert.False(o.active));
		Assert.Equal(5, cache.childCount);
		GameObject stranger = new GameObject("Stranger");
		// An object that did not come from the pool is left active, unparented and where it was.
		pool.Destroy(stranger);
		Assert.True(stranger.active);
		Assert.Null(stranger.transform.parent);
		Assert.Equal(Vector3.zero, stranger.transform.position);
	}

	[Fact]
	public void NumberWidthsLookupsAnglesAndFrameTimes()
	{
		Play.Start();
		CalcNumWidth calc = EngineHost.FindAny("GameUICtl").GetComponent<CalcNumWidth>();
		Assert.Equal(14, calc.GetNumWidth(0, 20));
		Assert.Equal(44, calc.GetNumWidth(10, 40));
		Assert.Equal(17, calc.GetNumWidth(123, 10));

		Assert.Same(EngineHost.FindAny("GameUICtl"), CommonFunctions.GetGameObjectByTag("GameUICtl"));
		Assert.IsType<UIFacebookCtl>(CommonFunctions.GetComponentByTag("UIFbCtl", "UIFacebookCtl"));
		Assert.Null(CommonFunctions.GetComponentByTag("Nothing", "UIFacebookCtl"));
		// The list starts with RankCtl. Point x 3 is 2 from FbCtl at 5 and 4 from RankCtl at -1,
		// so FbCtl is the closest; an empty list gives null.
		System.Collections.ArrayList ctls = CommonFunctions.GetGameObjectALByTag("UIRankCtl");
		ctls.Add(EngineHost.FindAny("FbCtl"));
		EngineHost.FindAny("FbCtl").transform.position = new Vector3(5, 0, 0);
		EngineHost.FindAny("RankCtl").transform.position = new Vector3(-1, 0, 0);
		Assert.Equal("FbCtl", CommonFunctions.FindClosestGameObject(new Vector3(3, 0, 0), ctls).name);
		Assert.Null(CommonFunctions.FindClosestGameObject(Vector3.zero, new System.Collections.ArrayList()));
		// MouseDown maps to 0, MouseDrag to 1 and MouseUp to 3; other events such as Repaint give
		// 0.
		Assert.Equal(new[] { 0, 1, 3, 0 }, new[] { EventType.MouseDown, EventType.MouseDrag, EventType.MouseUp, EventType.Repaint }
			.Select(CommonFunctions.WindowsPhaseToTouchPhase));
		// 180 is kept and 270 wraps to -90.
		Assert.Equal(new[] { 180f, -90f }, new[] { CommonFunctions.GetConvertedAngle(180), CommonFunctions.GetConvertedAngle(270) });
		Assert.Equal(new Vector2(440, 200), CommonFunctions.WorldToScreenPosition(new Vector3(0.5f, 0.5f, 0)));
		EngineHost.FindAny("Main Camera").GetComponent<Camera>().enabled = false;
		// With the main camera disabled, the conversion gives zero.
		Assert.Equal(Vector2.zero, CommonFunctions.WorldToScreenPosition(new Vector3(0.5f, 0.5f, 0)));

		TimeMng time = EngineHost.FindAny("ComScriptTarget").GetComponent<TimeMng>();
		// A 0.1 s frame records a last span of 0.05, while a 0.01 s frame records 0.01 and leaves
		// the panel-move span at 0.02.
		EngineHost.Frame(0.1f);
		Assert.Equal(0.05f, GamePlayCtl.GAME_LAST_SPAN_TIME);
		Assert.Equal(Time.timeSinceLevelLoad, time.getGameTime());
		EngineHost.Frame(0.01f);
		Assert.Equal(0.01f, GamePlayCtl.GAME_LAST_SPAN_TIME, 4);
		Assert.Equal(0.02f, time.getPanelMoveLastSpanTime());
	}

	/// <summary>
	/// Creates an object named after T and adds the listed components first, so they already exist
	/// when T is added.
	/// </summary>
	static T Make<T>(params System.Type[] before) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		foreach (System.Type t in before) go.AddComponent(t);
		return go.AddComponent<T>();
	}

	[Fact]
	public void SmallComponentsAnimateFallAndShow()
	{
		Play.Start();
		UVAnimation uv = Make<UVAnimation>(typeof(Renderer));
		uv.initRowNumber = uv.initColNumber = 0;
		PNGAnimationScript png = Make<PNGAnimationScript>(typeof(Renderer));
		Rigidbody body = Make<FauxGravityBody>(typeof(Rigidbody)).rigidbody;
		body.transform.position = new Vector3(10, 0, 0);
		Animation anim = Make<AnimationPreview>(typeof(Animation)).animation;
		TestKeyBoardAndPhone tilt = Make<TestKeyBoardAndPhone>();
		Input.acceleration = new Vector3(0, 0.3f, 0);
		TextureTest texTest = Make<TextureTest>(typeof(Renderer));
		Assert.Equal("51", texTest.renderer.material.mainTexture.name);

		Play.Wait(2 / 60f);
		// The UV sheet offset steps from (0.5, 0.5) to (0.5, 0) to (0, 0.5) over the waits, while
		// the PNG offset moves from (1.5, -0.5) to (1.5, -1).
		Assert.Equal(new Vector2(0.5f, 0.5f), uv.renderer.material.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.5f, 0.5f), uv.renderer.material.GetTextureScale("_MainTex"));
		Assert.Equal(new Vector2(1.5f, -0.5f), png.renderer.material.GetTextureOffset("_MainTex"));
		Assert.True(anim["test"].enabled);
		Assert.Equal(0.1f, anim["test"].speed);
		// A tilt of 0.3 on y reads as horV -0.3.
		Assert.Equal(-0.3f, tilt.horV);
		Play.Wait(0.15f);
		Assert.Equal(new Vector2(0.5f, 0), uv.renderer.material.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(1.5f, -1), png.renderer.material.GetTextureOffset("_MainTex"));
		// The body starting at x 10 has moved to between 7 and 9.5 while y stays 0.
		Assert.InRange(body.transform.position.x, 7, 9.5f);
		Assert.Equal(0, body.transform.position.y);
		Play.Wait(4 / 60f);
		Assert.Equal(new Vector2(0, 0.5f), uv.renderer.material.GetTextureOffset("_MainTex"));

		Assert.False(Shown("AboutDialog"));
		Play.Call("MainAboutBtn", "OnClickAbout");
		Play.Wait(0.2f);
		Assert.True(Shown("AboutDialog"));
		// The about dialog is shown 0.2 s after the click, at scale (400, 400, 1).
		Assert.Equal(new Vector3(400, 400, 1), EngineHost.FindAny("AboutDialog").transform.localScale);
		BtnClickShow click = Make<BtnClickShow>();
		click.click_shadow = new GameObject("Shadow");
		new GameObject("Inner").transform.parent = click.click_shadow.transform;
		click.click_shadow.SetActiveRecursively(false);
		// ShowShadow activates the hidden shadow together with its child, and EndShowShadow hides
		// it again.
		click.ShowShadow();
		Assert.True(Shown("Inner"));
		click.EndShowShadow();
		Assert.False(Shown("Shadow"));
	}
}
