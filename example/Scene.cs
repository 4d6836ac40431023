// The scene: Unity loads it from the project; no scene file is written, so the host builds its objects, tags,
// components, wired fields and child paths here, in Unity's wake order. The tests build the same scene.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Maps each full slash-separated path to the object built for it, so every helper that names
	/// the same path gets the same object.
	/// </summary>
	static Dictionary<string, GameObject> objs;

	// Runs as an Android device at 480x800 and loads the scene; every Awake runs once it is built.
	public static void Build()
	{
		// These values are set before the scene loads, because every Awake runs during LoadScene
		// and sees only what is already set here.
		Application.platform = RuntimePlatform.Android;
		UnityEngine.Screen.width = 480;
		UnityEngine.Screen.height = 800;
		// What the device's Android side answers: free gems and free revives it grants a day.
		AndroidJavaClass.Answers["getFreeGemCount"] = 4;
		AndroidJavaClass.Answers["getFreeReviveCount"] = 1;
		EngineHost.LoadScene(Make);
	}

	// The text stand-in for a renderer: the game state, the cover view, the player's height above the ground (the
	// player stands on it at y 0) and every active label.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		// Call this only after Build: PlayerController.instance is set in its Awake, and before
		// that the player line would dereference null.
		sb.AppendLine("state: " + GameMgr.instance.gameState + ", view: " + GameUICtl.mCoverView);
		// Invariant culture keeps a dot as the decimal separator on any device locale, so a player
		// on the ground always prints as 0.0.
		sb.AppendLine("player height: " + PlayerController.instance.transform.position.y.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
		foreach (GameObject go in EngineHost.AllObjects)
		{
			UILabel label = go.GetComponent<UILabel>();
			// Only non-empty labels whose object and all its parents are active are listed, each
			// under its full path, for example UI Root/UICover/BtnStart/UILabel: Start.
			if (label != null && go.activeInHierarchy && label.text != "") sb.AppendLine(Path(go.transform) + ": " + label.text);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Recurses to the parent first so the names join from the root down; a root object yields only
	/// its own name.
	/// </summary>
	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// Returns the cached object for a path, or creates it after building every missing ancestor.
	/// For example, UI Root/UICover/BtnStart first makes UI Root, then UI Root/UICover, then
	/// BtnStart under it. Because of the cache, two helpers that name one path put their components
	/// on one object.
	/// </summary>
	static GameObject Obj(string path)
	{
		GameObject go;
		if (objs.TryGetValue(path, out go)) return go;
		int slash = path.LastIndexOf('/');
		go = new GameObject(path.Substring(slash + 1));
		// With no slash, slash is -1 and the object becomes a root. The name is always the text
		// after the last slash.
		if (slash > 0) go.transform.parent = Obj(path.Substring(0, slash)).transform;
		objs[path] = go;
		return go;
	}

	/// <summary>
	/// Each call adds a new component, so using one type twice on one path leaves two components of
	/// that type.
	/// </summary>
	static T Add<T>(string path) where T : Component
	{
		return Obj(path).AddComponent<T>();
	}

	/// <summary>
	/// The empty default text keeps the label out of Screen until code sets it.
	/// </summary>
	static UILabel Label(string path, string text = "")
	{
		UILabel label = Add<UILabel>(path);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Start and end are stored in that order, so Panel(p, 0, -400) gives mStartPos 0 and mEndPos
	/// -400; mMoveY stays false unless y is passed.
	/// </summary>
	static PanelMove Panel(string path, float start, float end, bool y = false)
	{
		PanelMove panel = Add<PanelMove>(path);
		panel.mStartPos = start;
		panel.mEndPos = end;
		panel.mMoveY = y;
		return panel;
	}

	/// <summary>
	/// Creates the object if needed; the tag lets code find it through Unity's tag lookups.
	/// </summary>
	static GameObject Tagged(string path, string tag)
	{
		GameObject go = Obj(path);
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// The format's {0} takes the values 0 to count - 1, so a Shadow{0} format with count 3 yields
	/// Shadow0, Shadow1 and Shadow2 in that order.
	/// </summary>
	static GameObject[] Objs(string format, int count)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = Obj(string.Format(format, i));
		return list;
	}

	// A score pop-up as CrystalAddShow and kickBoxIfoShow use it: a PanelMove with a number and an icon that fade.
	static GameObject EndScore(string path)
	{
		// Both fading children hang under the PanelMove's own object, which Obj returns from the
		// cache.
		Panel(path, 0, 50);
		Label(path + "/num").gameObject.AddComponent<TweenColor>();
		Add<UISprite>(path + "/UISprite").gameObject.AddComponent<TweenColor>();
		return Obj(path);
	}

	static void Make()
	{
		// A fresh cache for every build means objects from an earlier Build are never reused by
		// path.
		objs = new Dictionary<string, GameObject>();
		// GameMgr wakes first: PlayerDataMgr, which AndroidIosCtl wakes, reads GameMgr.instance.
		GameMgr gameMgr = Add<GameMgr>("GameMgr");
		Add<Game>("Game");
		Add<HttpManager>("HttpManager");
		Add<GameSoundMgr>("GameSoundMgr");
		Add<PlayerController>("Player");
		Add<SphereTerrain>("SphereTerrain");
		Add<CameraBackgroundController>("Background");
		// The MainCamera tag is what Unity's Camera.main looks up.
		Tagged("Main Camera", "MainCamera").AddComponent<Camera>();
		Obj("SpawnerCache");

		const string ui = "UI Root/";
		const string cover = ui + "UICover/";
		const string pause = ui + "UIPause/";
		const string pauseBoard = pause + "Anchor-pauseBd/Panel - Pause/";
		const string ifo = ui + "UIGameIfo/";
		const string over = ui + "UIOver/";
		// Besides GameUICtl, this object also gets CrystalAddShow, CalcNumWidth, kickBoxIfoShow,
		// UIHelpCtl, UIHighscoreCtl and InitInvisObj below.
		GameObject uiCtlObj = Tagged(ui + "GameUICtl", "GameUICtl");
		GameUICtl uiCtl = uiCtlObj.AddComponent<GameUICtl>();
		uiCtl.mUICamera = Add<Camera>(ui + "Camera");
		uiCtl.mGameMng = gameMgr;
		uiCtl.CoverBg = Obj(ui + "CoverBg");
		uiCtl.UICover = Obj(ui + "UICover");
		uiCtl.UIPause = Obj(ui + "UIPause");
		uiCtl.UIOver = Obj(ui + "UIOver");
		uiCtl.UIGameIfo = Obj(ui + "UIGameIfo");
		uiCtl.mBlackBg = Obj(ui + "BlackBg");
		uiCtl.mTouchCollide = Obj(ui + "TouchCollide");
		// This same object is also listed in mInitCoverInvisObj below.
		uiCtl.mTouchCollide.AddComponent<ClickjumpBtnFunc>();
		// The three Discount children share one parent, which mInitCoverInvisObj later reaches
		// through the same cached path.
		uiCtl.discountMet = Obj(ui + "Discount/Met");
		uiCtl.discountCamera = Obj(ui + "Discount/Camera");
		uiCtl.discountUI = Obj(ui + "Discount/UI");

		// The cover: the main buttons slide in from the left, the sound, music, about and free gem buttons.
		uiCtl.PanelMainStartBtn = Panel(cover + "BtnStart", 0, -400);
		uiCtl.PanelMainStoreBtn = Panel(cover + "BtnStore", 0, -400);
		uiCtl.PanelMainRankBtn = Panel(cover + "BtnRank", 0, -400);
		uiCtl.PanelMainMoreBtn = Panel(cover + "BtnMore", 0, -400);
		uiCtl.PanelMainMoreDisableBtn = Panel(cover + "BtnMoreDisable", 0, -400);
		Label(cover + "BtnStart/UILabel", "Start");
		Label(cover + "BtnStore/UILabel", "Store");
		Label(cover + "BtnRank/UILabel", "Rank");
		Label(cover + "BtnMore/UILabel", "Free gems");
		uiCtl.MainMusicbtn = Obj(cover + "MainMusicBtn").transform;
		uiCtl.MainSoundbtn = Obj(cover + "MainSoundBtn").transform;
		uiCtl.MainAboutbtn = Obj(cover + "MainAboutBtn").transform;
		// Each music and sound button wires an icon sprite on a child object; the pause board
		// builds a second pair the same way.
		uiCtl.MusicBtn = Add<MusicBtnCtl>(cover + "MainMusicBtn");
		uiCtl.MusicBtn.mIcon = Add<UISprite>(cover + "MainMusicBtn/icon");
		uiCtl.SoundBtn = Add<SoundBtnCtl>(cover + "MainSoundBtn");
		uiCtl.SoundBtn.mIcon = Add<UISprite>(cover + "MainSoundBtn/icon");
		// AboutDialog is made here by its path and is the same object listed later in
		// mInitCoverInvisObj.
		Add<AboutBtnCtl>(cover + "MainAboutBtn").aboutDialog = Obj(ui + "AboutDialog");
		Label(ui + "AboutDialog/UILabel-desc", "xrunner");
		FreeGemCtl freeGem = Add<FreeGemCtl>(cover + "FreeGem");
		freeGem.moreBtn = Obj(cover + "FreeGem/MoreBtn");
		freeGem.unableImage = Obj(cover + "FreeGem/Unable");
		freeGem.overAni = Obj(cover + "FreeGem/OverAni");
		// The four c labels carry the texts 1 to 4 from the start, so Screen lists them whenever
		// the FreeGem branch is active.
		freeGem.c1 = Label(cover + "FreeGem/c1", "1").gameObject;
		freeGem.c2 = Label(cover + "FreeGem/c2", "2").gameObject;
		freeGem.c3 = Label(cover + "FreeGem/c3", "3").gameObject;
		freeGem.c4 = Label(cover + "FreeGem/c4", "4").gameObject;

		// The pause button and the pause board with its sound buttons and the round's tasks.
		Obj(pause + "Anchor-pauseBtn/Panel");
		// The backdrop and the pause button both hang under the bare Anchor-pauseBtn/Panel object.
		uiCtl.UIBgBtnPause = Panel(pause + "Anchor-pauseBtn/Panel/BgBtnPause", 0, 100);
		// TweenColor1 and the UISprite added next sit on one object, because both name the
		// PauseBtn path.
		uiCtl.UIPauseBtnTweenColor = Add<TweenColor1>(pause + "Anchor-pauseBtn/Panel/PauseBtn");
		Add<UISprite>(pause + "Anchor-pauseBtn/Panel/PauseBtn");
		// The pause board's background moves on y, from 800 to 0.
		uiCtl.UIBgPause = Panel(pauseBoard + "Bg", 800, 0, true);
		uiCtl.BtnShadowPauseList = Objs(pauseBoard + "Shadow{0}", 3);
		uiCtl.PauseSoundBtn = Add<SoundBtnCtl>(pauseBoard + "SoundBtn");
		uiCtl.PauseSoundBtn.mIcon = Add<UISprite>(pauseBoard + "SoundBtn/icon");
		uiCtl.PauseMusicBtn = Add<MusicBtnCtl>(pauseBoard + "MusicBtn");
		uiCtl.PauseMusicBtn.mIcon = Add<UISprite>(pauseBoard + "MusicBtn/icon");
		Label(pauseBoard + "Tasks/AchivsCompShow", "All tasks done");
		uiCtl.UIPauseTaskShowGrid = Add<UIGrid>(pauseBoard + "Tasks/Grid");
		// Builds three task rows, Task0 to Task2; the loop rebuilds each row's path from its name
		// and adds two labels and two sprites.
		uiCtl.UIPauseTaskShow = Objs(pauseBoard + "Tasks/Grid/Task{0}", 3);
		foreach (GameObject task in uiCtl.UIPauseTaskShow)
		{
			string path = pauseBoard + "Tasks/Grid/" + task.name + "/";
			Label(path + "UILabel-desc");
			Label(path + "UILabel-taskProcs");
			Add<UISprite>(path + "UISprite-symbol");
			Add<UISprite>(path + "UISprite-cup");
		}
		// The count label goes on the same object as UITimeCount, since both use the Count path.
		uiCtl.mUITimeCount = Add<UITimeCount>(pause + "Anchor-timeCount/Count");
		uiCtl.mUITimeCount.mCountLabel = Label(pause + "Anchor-timeCount/Count");

		// The in-game info: score, distance, coins, kicked boxes, the round's tasks and the boost goods.
		uiCtl.UIGameIfo1 = Panel(ifo + "Ifo1", 0, -300);
		uiCtl.UIGameIfo2 = Panel(ifo + "Ifo2", 0, 300);
		uiCtl.UIScoreNum = Label(ifo + "Ifo1/Score");
		uiCtl.UIDistanceNum = Label(ifo + "Ifo2/Distance");
		// The bottom task panel, like TaskComp, moves on y from -300 to 0.
		uiCtl.UITaskWhenGameStart = Panel(ifo + "Anchor-game-bottom-task/Panel", -300, 0, true);
		uiCtl.UITaskWhenGameStartGrid = Add<UIGrid>(ifo + "Anchor-game-bottom-task/Panel/Grid").gameObject;
		uiCtl.UITaskWhenGameStartObjList = Objs(ifo + "Anchor-game-bottom-task/Panel/Grid/Item{0}", 3);
		foreach (GameObject item in uiCtl.UITaskWhenGameStartObjList)
		{
			Label(ifo + "Anchor-game-bottom-task/Panel/Grid/" + item.name + "/UILabel-desc");
			Add<UISprite>(ifo + "Anchor-game-bottom-task/Panel/Grid/" + item.name + "/UISprite-iconnew");
		}
		uiCtl.PanelTaskCompShow = Panel(ifo + "TaskComp", -300, 0, true);
		Label(ifo + "TaskComp/ItemCWhenGameStart0/UILabel-desc");
		uiCtl.UIGameTools = Obj(ifo + "Tools");
		uiCtl.UIGameTool = Objs(ifo + "Tools/Tool{0}", 3);
		// Each of the three tool buttons gets a back reference to GameUICtl.
		foreach (GameObject tool in uiCtl.UIGameTool) tool.AddComponent<GoodsIngameBtnFunc>().mGameUICtl = uiCtl;
		// The chained assignment stores the new component both in GameUICtl's field and in the
		// local used for wiring below.
		CrystalAddShow crystal = uiCtl.mCrystalAddShow = uiCtlObj.AddComponent<CrystalAddShow>();
		crystal.mCrystalObj = Label(ifo + "Ifo1/Crystal").gameObject;
		crystal.mEndScoreShow = EndScore(ifo + "Ifo1/CrystalEndScore");
		crystal.mCalcNumWidth = uiCtlObj.AddComponent<CalcNumWidth>();
		crystal.mCalcNumWidth.charNormalSize = 20;
		// CalcNumWidth gets a normal size of 20 and ten widths in charWidth.
		crystal.mCalcNumWidth.charWidth = new int[] { 14, 8, 13, 13, 14, 13, 14, 12, 14, 14 };
		kickBoxIfoShow kickBox = uiCtl.mKickBoxIfoShow = uiCtlObj.AddComponent<kickBoxIfoShow>();
		// KickBox's num label is built by path but not kept in any field.
		kickBox.mKickBoxObj = Obj(ifo + "Ifo1/KickBox");
		Label(ifo + "Ifo1/KickBox/num");
		kickBox.mEndScoreShow = EndScore(ifo + "Ifo1/KickBoxEndScore");

		// The help guide, the high-score banner, the dialog and the bits shown or hidden by InitInvisObj.
		UIHelpCtl help = uiCtl.mHelpCtl = uiCtlObj.AddComponent<UIHelpCtl>();
		help.mHelpObj = Obj(ui + "Help");
		foreach (string part in new[] { "leftdir", "rightdir", "leftdir-icon", "title-icon", "rightdir-icon", "phone" })
			Add<UISprite>(ui + "Help/Anchor/Panel/tilt/UISprite-" + part);
		Label(ui + "Help/Anchor/Panel/touch/UILabel-desc", "Touch to jump");
		UIHighscoreCtl highscore = uiCtl.mHighscoreCtl = uiCtlObj.AddComponent<UIHighscoreCtl>();
		highscore.HighscoreObj = Obj(ui + "Highscore");
		highscore.PanelHighScore = Panel(ui + "Highscore/Panel", 0, 0);
		Label(ui + "Highscore/Panel/UILabel-desc", "New high score!");
		// The title and description are wired as GameObjects, while the two revive buttons carry
		// fixed texts.
		UIDialog dialog = uiCtl.UIDialog = Add<UIDialog>(ui + "Dialog");
		dialog.titleLabel = Label(ui + "Dialog/Title").gameObject;
		dialog.descLabel = Label(ui + "Dialog/Desc").gameObject;
		dialog.reviveFreeBtn = Label(ui + "Dialog/ReviveFree", "Free revive").gameObject;
		dialog.revivePayBtn = Label(ui + "Dialog/RevivePay", "Revive").gameObject;
		dialog.reviveDesc = Obj(ui + "Dialog/ReviveDesc");
		InitInvisObj invis = uiCtl.mInitInvis = uiCtlObj.AddComponent<InitInvisObj>();
		// Each entry is the object cached at its path, so Obj(ui + "Discount") is the parent of
		// the three Discount children.
		invis.mInitCoverInvisObj = new[] { uiCtl.UIPause, uiCtl.UIGameIfo, uiCtl.mBlackBg, uiCtl.mTouchCollide, dialog.gameObject,
			help.mHelpObj, highscore.HighscoreObj, Obj(ui + "AboutDialog"), Obj(ui + "Discount"), Obj(ui + "UIFb"), Obj(ui + "Submit") };
		// HighscoreObj, the dialog and UIFb appear in both lists.
		invis.mInitGameStartInvisObj = new[] { Obj(pause + "Anchor-pauseBd/Panel - Pause"), Obj(ifo + "Ifo1/CrystalEndScore"),
			Obj(ifo + "Ifo1/KickBoxEndScore"), highscore.HighscoreObj, dialog.gameObject, Obj(ui + "UIFb") };

		// The over board, the store, the coin shop and the rank board, each with a tagged controller.
		UIOverBoardCtl overBoard = uiCtl.mOverBoardCtl = Tagged(ui + "OverBoardCtl", "UIOverBoardCtl").AddComponent<UIOverBoardCtl>();
		overBoard.UIOverBoard = uiCtl.UIOver;
		overBoard.PanelOverBoard = Panel(over + "Panel", 600, 0, true);
		overBoard.mMultiLabel = Label(over + "Panel/Multi");
		overBoard.mAchivsNumLabel = Label(over + "Panel/AchivsNum");
		uiCtl.UIRScoreNum = Label(over + "Panel/Score");
		uiCtl.UIRCrystalNum = Label(over + "Panel/Crystal");
		uiCtl.UIRDistanceNum = Label(over + "Panel/Distance");
		Add<ViewfbBtnFunc>(over + "Panel/BtnFb");

		// The store and the shop are both created before either is wired, because the store's
		// buttons and the shop each hold the other controller.
		UIStoreCtl store = uiCtl.mUIStoreCtl = Tagged(ui + "StoreCtl", "UIStoreCtl").AddComponent<UIStoreCtl>();
		UIShopCtl shop = uiCtl.mUIShopCtl = Tagged(ui + "ShopCtl", "UIShopCtl").AddComponent<UIShopCtl>();
		store.mGameUICtl = uiCtl;
		store.mOverBoardCtl = overBoard;
		store.UIStore = Obj(ui + "UIStore");
		store.PanelStore = Panel(ui + "UIStore/Panel", 600, 0);
		store.mCoinLabel = Label(ui + "UIStore/Panel/Coin");
		// The paths append the index directly, Upgrade0 to Upgrade4 here and Goods0 to Goods2
		// below.
		store.mUpgradeBtns = new UpgradeBtnFunc[5];
		for (int i = 0; i < 5; i++)
		{
			string path = ui + "UIStore/Panel/Upgrade" + i;
			UpgradeBtnFunc btn = store.mUpgradeBtns[i] = Add<UpgradeBtnFunc>(path);
			btn.mStoreCtl = store;
			btn.mShopCtl = shop;
			btn.mUISlide = Add<UISlider>(path + "/Slider");
			Label(path + "/UILabel-desc");
			Label(path + "/UILabel-price");
		}
		store.mGoodsBtns = new GoodsBtnFunc[3];
		for (int i = 0; i < 3; i++)
		{
			string path = ui + "UIStore/Panel/Goods" + i;
			GoodsBtnFunc btn = store.mGoodsBtns[i] = Add<GoodsBtnFunc>(path);
			btn.mStoreCtl = store;
			btn.mShopCtl = shop;
			Label(path + "/UILabel-count");
			Label(path + "/UILabel-price");
		}
		shop.mUIStoreCtl = store;
		shop.UIShop = Obj(ui + "UIShop");
		shop.PanelShop = Panel(ui + "UIShop/Panel", 600, 0);
		shop.mPayItems = Objs(ui + "UIShop/Panel/Pay{0}", 3);
		foreach (GameObject item in shop.mPayItems)
		{
			Label(ui + "UIShop/Panel/" + item.name + "/UILabel-coin");
			Label(ui + "UIShop/Panel/" + item.name + "/UILabel-price");
		}

		UIRankBoardCtl rank = uiCtl.mRankBoardCtl = Tagged(ui + "RankCtl", "UIRankCtl").AddComponent<UIRankBoardCtl>();
		rank.mGameUICtl = uiCtl;
		rank.mOverBoardCtl = overBoard;
		rank.UIRank = Obj(ui + "UIRank");
		rank.PanelRank = Panel(ui + "UIRank/Panel", 600, 0);
		rank.mHighestScoreLabel = Label(ui + "UIRank/Panel/HighestScore");
		rank.mLongestRunLabel = Label(ui + "UIRank/Panel/LongestRun");
		rank.mMostCoinsLabel = Label(ui + "UIRank/Panel/MostCoins");
		// Builds fourteen achievement items, each with an AchivsBtnComp, a description label and a
		// symbol sprite.
		rank.mAchivsItems = Objs(ui + "UIRank/Panel/Achivs/Achiv{0}", 14);
		foreach (GameObject item in rank.mAchivsItems)
		{
			item.AddComponent<AchivsBtnComp>();
			Label(ui + "UIRank/Panel/Achivs/" + item.name + "/UILabel-desc");
			Add<UISprite>(ui + "UIRank/Panel/Achivs/" + item.name + "/UISprite-symbol");
		}

		// The Facebook list, shown from the rank board or the over board.
		UIFacebookCtl fb = Tagged(ui + "FbCtl", "UIFbCtl").AddComponent<UIFacebookCtl>();
		fb.mGameUICtl = uiCtl;
		fb.mUIOverBoardCtl = overBoard;
		fb.mRankBoardCtl = rank;
		fb.UIFacobook = Obj(ui + "UIFb");
		fb.PanelFacobook = Panel(ui + "UIFb/Panel", 600, 0);
		fb.mFbGrid = Add<UIGrid>(ui + "UIFb/Panel/Grid").gameObject;
		// FbItem gives each row index, name and score labels; the ME row sits on the panel,
		// outside the grid.
		fb.mFbItem0 = FbItem(ui + "UIFb/Panel/Grid/ItemFB000000000");
		fb.mFbItemTemp = FbItem(ui + "UIFb/Panel/Grid/ItemFB000000001");
		fb.mFbMEItem = FbItem(ui + "UIFb/Panel/ME");
		fb.mShowMoreItem = Label(ui + "UIFb/Panel/Grid/ShowMore", "Show more").gameObject;
		fb.mInvis = Objs(ui + "UIFb/Panel/Shadow{0}", 2);
		// The submit overlay shows while the list is hidden, so it is not under UIFb (whose showing would turn it on).
		fb.submitObj = Obj(ui + "Submit");
		Label(ui + "Submit/loading/UILabel-desc", "Loading");
		Label(ui + "Submit/sharefail/UILabel-desc", "Share failed");

		// The game loop's driver, then the platform controller that adds the input handler and the proc controller.
		GamePlayCtl play = Add<GamePlayCtl>("ComScriptTarget");
		// TimeMng shares the ComScriptTarget object with GamePlayCtl.
		play.mTimeMng = Add<TimeMng>("ComScriptTarget");
		play.mGameUICtl = uiCtl;
		play.mCrystalAddShow = crystal;
		play.mKickBoxIfoShow = kickBox;
		play.mOverBoard = overBoard;
		Add<AndroidIosCtl>("AndroidIosCtl");
	}

	/// <summary>
	/// Obj creates the row's root on the way to the first label, and the same root is returned at
	/// the end.
	/// </summary>
	static GameObject FbItem(string path)
	{
		Label(path + "/UILabel-index");
		Label(path + "/UILabel-name");
		Label(path + "/UILabel-score");
		return Obj(path);
	}
}
