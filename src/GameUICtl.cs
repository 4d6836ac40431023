/*
 * Drives the game's whole UI: the cover menu, the in-game HUD, the pause board, the game-over
 * board and the dialogs, forwarding player actions to GameMgr. Start lays out the menu and calls
 * CoverUIInit. GameStart and the restart methods run GameStartUIInit, which arms a short intro
 * sequence. The caller's per-frame UpdateFrame then advances that intro, the one-second delay
 * before a resume, the queue of completed-task banners and the timeout of the tool bar. The static
 * mCoverView is shared state: GameStart acts only while it equals UIView.CoverViewCover, GameOver
 * moves it away, and CoverUIInit and closeDiscount restore it.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameUICtl : MonoBehaviour
{
	public Camera mUICamera;
	
	public InitInvisObj mInitInvis;
	
	public GameObject CoverBg;
	
	public GameMgr mGameMng;
	
	public GameObject UICover;
	
	public GameObject UIPause;
	
	public GameObject UIOver;
	
	public GameObject UIGameIfo;
	
	public GameObject[] BtnShadowPauseList;
	public PanelMove PanelMainStartBtn;
	public PanelMove PanelMainStoreBtn;
	public PanelMove PanelMainRankBtn;
	public PanelMove PanelMainMoreBtn;
	public PanelMove PanelMainMoreDisableBtn;
	public Transform MainMusicbtn;
	
	public Transform MainSoundbtn;
	
	public Transform MainAboutbtn;
	private bool mIfInMainListShow;
	
	[NonSerialized]
	
	public static UIView mCoverView;
	public SoundBtnCtl SoundBtn;
	
	public MusicBtnCtl MusicBtn;
	
	public SoundBtnCtl PauseSoundBtn;
	
	public MusicBtnCtl PauseMusicBtn;
	
	public UIStoreCtl mUIStoreCtl;
	
	public PanelMove UIGameIfo1;
	
	public PanelMove UIGameIfo2;
	
	public PanelMove UIBgBtnPause;
	
	public PanelMove UIBgPause;
	
	public TweenColor1 UIPauseBtnTweenColor;
	
	public GameObject[] UIPauseTaskShow;
	
	public UIGrid UIPauseTaskShowGrid;

	public UILabel UIScoreNum;
	
	public UILabel UIDistanceNum;
	
	public UILabel UIRScoreNum;
	
	public UILabel UIRCrystalNum;
	
	public UILabel UIRDistanceNum;
	
	public GameObject UIGameTools;
	
	public GameObject[] UIGameTool;
	/// <summary>
	/// Seconds the tool bar has been visible, counted in UpdateFrame only while the state is
	/// Running; past 5 the bar is hidden.
	/// </summary>
	private float ShowGameToolTimeTemp;
	private bool IfShowGameTool;
	public PanelMove UITaskWhenGameStart;
	
	public GameObject UITaskWhenGameStartGrid;
	
	public GameObject[] UITaskWhenGameStartObjList;
	public PanelMove PanelTaskCompShow;
	private bool IfInTaskCompShow;
	/// <summary>
	/// FIFO queue of completed-task descriptions: AchivsComp appends to it and UpdateFrame shows
	/// one entry at a time.
	/// </summary>
	private UnityScript.Lang.Array TaskCompShowList;
	
	public UITimeCount mUITimeCount;

	public UIOverBoardCtl mOverBoardCtl;
	public UIRankBoardCtl mRankBoardCtl;
	public CrystalAddShow mCrystalAddShow;
	public kickBoxIfoShow mKickBoxIfoShow;
	public UIHelpCtl mHelpCtl;
	public UIHighscoreCtl mHighscoreCtl;
	

	public GameObject mBlackBg;
	
	public GameObject mTouchCollide;
	

	[NonSerialized]
	
	public static float StartGameTime;
	/// <summary>
	/// Intro stage: 0 and 1 are half-second waits, and 2 means the start-of-game task panel has
	/// been slid in; the pause paths read it to know whether that panel needs hiding.
	/// </summary>
	private int gameStartShowStep;
	private float gameStartShowTimeTemp;
	private bool isInGameStartShow;
	/// <summary>
	/// Seconds accumulated since GameResume began its delayed resume; UpdateFrame calls
	/// GameMgr.Resume once this passes 1.
	/// </summary>
	private float gameResumeDelay;
	private bool IsInGameResumeDelay;
	[NonSerialized]
	private static int gameMulti;
	
	/// <summary>
	/// Set by CheckOnFocusTrueRestart when focus returns mid-countdown; GameResumeStart consumes it
	/// to restart the countdown from zero.
	/// </summary>
	private bool startBackFromOnFocus;

	/// <summary>
	/// While false, CoverUIInit schedules repeated checkDiscountShow calls.
	/// </summary>
	private bool hasShowDisCount = false;
	public GameObject discountMet;
	public GameObject discountCamera;
	public GameObject discountUI;
	public UIShopCtl mUIShopCtl;
	
	public UIDialog UIDialog;

	/// <summary>
	/// Latch so UpdateFreeGemState runs exactly once from Update, on the first frame that
	/// TimeHelper reports as initialised.
	/// </summary>
	private bool _timeInited;

	
	public virtual void Start()
	{
		hasShowDisCount = false;
		
		// Stretches the background to the display height, with its width taken from the screen's
		// aspect ratio plus 2 units of margin so no edge shows.
		Vector3 bgScale = CoverBg.transform.localScale;
		bgScale.y = AndroidIosCtl.GetShowScreenHeight();
		bgScale.x = AndroidIosCtl.GetShowScreenHeight() * Screen.width / Screen.height + 2;
		CoverBg.transform.localScale = bgScale;
		
		Vector3 pos = mUICamera.ScreenToWorldPoint(AndroidIosCtl.GetMusicBtnPos());
		// Buttons shrink on screens narrower than the reference width, but the Min with 1 keeps
		// them from growing on wider ones.
		float scale = Mathf.Min (Screen.width / AndroidIosCtl.GetShowScreenWidth(), 1f);
		
		// Only x and y come from the camera point; z keeps the button at its existing UI depth.
		Vector3 btnPos = MainMusicbtn.position;
		btnPos.x = pos.x;
		btnPos.y = pos.y;
		MainMusicbtn.position = btnPos;
		MainMusicbtn.localScale = new Vector3(scale, scale, 1);
		
		pos = mUICamera.ScreenToWorldPoint(AndroidIosCtl.GetSoundBtnPos());
		btnPos = MainSoundbtn.position;
		btnPos.x = pos.x;
		btnPos.y = pos.y;
		MainSoundbtn.position = btnPos;
		MainSoundbtn.localScale = new Vector3(scale, scale, 1);
		
		pos = mUICamera.ScreenToWorldPoint(AndroidIosCtl.GetAboutBtnPos());
		btnPos = MainAboutbtn.position;
		btnPos.x = pos.x;
		btnPos.y = pos.y;
		MainAboutbtn.position = btnPos;
		MainAboutbtn.localScale = new Vector3(scale, scale, 1);
		
		IfInTaskCompShow = false;
		
		TaskCompShowList = new UnityScript.Lang.Array();
		
		CoverUIInit();
		
		// CoverUIInit has just placed the buttons at their start positions; ResetEndPos plus
		// MoveBack with delays of 0, 0.1, 0.2 and 0.3 slides them in one after another.
		PanelMainStartBtn.ResetEndPos();
		
		PanelMainStoreBtn.ResetEndPos();
		
		PanelMainRankBtn.ResetEndPos();
		
		PanelMainMoreBtn.ResetEndPos();
		
		PanelMainMoreDisableBtn.ResetEndPos();
		
		PanelMainStartBtn.MoveBack(0f);
		
		PanelMainStoreBtn.MoveBack(0.1f);
		
		PanelMainRankBtn.MoveBack(0.2f);
		
		PanelMainMoreBtn.MoveBack(0.3f);
		
		PanelMainMoreDisableBtn.MoveBack(0.3f);
		
		// Adds the banner offset to the current positions, so each call shifts them again; Start
		// calls it once.
		InitOffsetYForBanner();
		GameConnectEclipseCtl.ShowAdBanner();
	}
	
	public virtual void Update()
	{
		if(!_timeInited && TimeHelper.IsInited()){
			_timeInited = true;
			UpdateFreeGemState();
		}
	}
	
	public virtual void InitOffsetYForBanner ()
	{
		// Lifts the pause button panel, and the in-game bottom task panel's slide destination, by
		// the banner height so neither is covered by the ad.
		Transform trans = UIPause.transform.Find("Anchor-pauseBtn/Panel");
		trans.localPosition = trans.localPosition + new Vector3(0f,GameConnectEclipseCtl.GetOffsetYForAdBanner(),0f); 
		PanelMove pm = UIGameIfo.transform.Find("Anchor-game-bottom-task/Panel").GetComponent<PanelMove>();
		pm.mEndPos = pm.mEndPos + GameConnectEclipseCtl.GetOffsetYForAdBanner();
	}
	
	
	public virtual void CoverUIInit()
	{
		// Runs at startup and on every return to the main menu, resetting each cover widget to its
		// initial state and forcing a garbage collection during the transition.
		GC.Collect();
		mCoverView = UIView.CoverViewCover;
		InitCoverSoundBtn();
		mIfInMainListShow = false;
		PanelMainStartBtn.ResetStartPos();
		PanelMainStoreBtn.ResetStartPos();
		PanelMainRankBtn.ResetStartPos();
		PanelMainMoreBtn.ResetStartPos();
		PanelMainMoreDisableBtn.ResetStartPos();
		mUIStoreCtl.ResetPos();
		mRankBoardCtl.ResetPos();
		mInitInvis.InitCoverInvis();
		mCrystalAddShow.ResetShowEndScore();
		mKickBoxIfoShow.ResetShowEndScore();
		mHighscoreCtl.Reset();
		mOverBoardCtl.Reset();
		if (!hasShowDisCount) InvokeRepeating("checkDiscountShow", 1f, 0.1f);
		UpdateFreeGemState();
		// The about button is shown only when GameConnectEclipseCtl.IsCT() returns true.
		MainAboutbtn.gameObject.SetActiveRecursively(GameConnectEclipseCtl.IsCT());
	}
	
	private void InitCoverSoundBtn()
	{
		SoundBtn.UpdateState();
		MusicBtn.UpdateState();
	}

	
	private void InitPauseSoundBtn()
	{
		PauseSoundBtn.UpdateState();
		PauseMusicBtn.UpdateState();
	}
	
	private void ShowBlackBg()
	{
		mBlackBg.SetActiveRecursively(true);
	}
	
	private void EndShowBlackBg()
	{
		mBlackBg.SetActiveRecursively(false);
	}
	
	public virtual void GameStart()
	{
		// Ignores the start request unless the cover menu is the current view, for example after
		// GameOver has switched to OverViewIfo.
		if (mCoverView != UIView.CoverViewCover)
		{
			return;
		}
		mGameMng.GameStart();
		GameStartUIInit();
		UICover.SetActiveRecursively(false);
		mOverBoardCtl.startGameInitMulti();
	}
	
	public virtual void GamePause()
	{
		// Cancels any pending delayed resume, so UpdateFrame cannot resume the game while the
		// pause board is up.
		IsInGameResumeDelay = false;
		UITimeCount.PauseCountSound();
		ShowBlackBg();
		mGameMng.Pause();
		InitShowPauseBoard();
		InitTaskShowOnPauseBoard();
		UIBgBtnPause.MoveForward(0f);
		UIBgPause.MoveForward(0f);
		// The animated pause also shows an interstitial, which GameResume hides again.
		GameConnectEclipseCtl.ShowInterstitial();
	}
	
	/// <summary>
	/// Same as GamePause, but the panels snap into place with ResetEndPos instead of animating, and
	/// no interstitial is shown.
	/// </summary>
	public virtual void GamePauseImmediately()
	{
		IsInGameResumeDelay = false;
		UITimeCount.PauseCountSound();
		// At intro stage 2 the task panel is on screen, so it is snapped back out of view.
		if (gameStartShowStep == 2)
		{
			UITaskWhenGameStart.ResetStartPos();
		}
		ShowBlackBg();
		mGameMng.Pause();
		InitShowPauseBoard();
		InitTaskShowOnPauseBoard();
		UIBgBtnPause.ResetEndPos();
		UIBgPause.ResetEndPos();
	}
	
	public virtual void GameResumeStart()
	{
		// After a focus loss during the countdown, the countdown is restarted from zero; otherwise
		// only its paused sound is resumed.
		if (startBackFromOnFocus)
		{
			mUITimeCount.InitShow(0f, false);
			startBackFromOnFocus = false;
		}
		else
		{
			if (isInTimeCount())
			{
				UITimeCount.ResumeCountSound();
			}
		}
		EndShowBlackBg();
		UIBgPause.MoveBack(0f);
		UIBgBtnPause.MoveBack(0.4f);
		// Hands GameMgr the countdown's resume start time, so the game restarts in step with the
		// countdown.
		GameMgr.instance.ResumeStart(mUITimeCount.getResumeStartTime());
	}
	
	public virtual bool IfInGameResumeDelay()
	{
		return IsInGameResumeDelay;
	}
	
	public virtual bool isInTimeCount()
	{
		return mUITimeCount.IsInTimeCount();
	}
	
	private void InitShowPauseBoard()
	{
		UIPause.transform.FindChild("Anchor-pauseBd/Panel - Pause").gameObject.SetActiveRecursively(true);
		for (int index = 0; index < BtnShadowPauseList.Length; index += 1)
		{
			BtnShadowPauseList[index].active = false;
		}
	}
	
	/// <summary>
	/// Handles three cases: during the countdown it resumes through GameResumeStart; a second call
	/// during the resume delay pauses again; otherwise it hides the pause board and starts the
	/// one-second delay that UpdateFrame completes.
	/// </summary>
	public virtual void GameResume()
	{
		GameConnectEclipseCtl.HideInterstitial();
		if (isInTimeCount())
		{
			GameResumeStart();
		}
		else if (IfInGameResumeDelay())
		{
			GamePause();
		}
		else
		{
			EndShowBlackBg();
			UIBgPause.MoveBack(0f);
			UIBgBtnPause.MoveBack(0.4f);
			IsInGameResumeDelay = true;
			gameResumeDelay = 0;
		}
	}
	
	public virtual void GotoMainMenu()
	{
		UICover.SetActiveRecursively(true);
		UIGameIfo1.MoveBack(0f);
		UIGameIfo2.MoveBack(0f);
		CoverUIInit();
		mGameMng.ReturnMenu();
	}
	
	/// <summary>
	/// GameOverRestart and GamePauseRestart do the same three steps: restart the game, reset the UI
	/// and reset the over-board multiplier.
	/// </summary>
	public virtual void GameOverRestart()
	{
		mGameMng.Restart();
		GameStartUIInit();
		mOverBoardCtl.startGameInitMulti();
	}
	
	public virtual void GamePauseRestart()
	{
		mGameMng.Restart();
		GameStartUIInit();
		mOverBoardCtl.startGameInitMulti();
	}
	
	public virtual void CheckOnFocusTrueRestart()
	{
		// Only records the focus return; GameResumeStart acts on the flag later.
		if (mUITimeCount.IsInTimeCount())
		{
			startBackFromOnFocus = true;
		}
	}
	
	public virtual void GameOver(bool ifShowInterstitial)
	{
		ShowBlackBg();
		mCoverView = UIView.OverViewIfo;
		// The HUD labels are copied into the result labels before the crystal and kick-box
		// displays are reset below.
		UIRScoreNum.text = UIScoreNum.text;
		UIRCrystalNum.text = mCrystalAddShow.GetCrystalNum();
		mCrystalAddShow.ResetShowEndScore();
		mKickBoxIfoShow.ResetShowEndScore();
		mOverBoardCtl.Reset();
		UIRDistanceNum.text = UIDistanceNum.text;
		UIPause.SetActiveRecursively(false);
		mOverBoardCtl.ShowBoard(0f);
		CheckGameOverAchivs();
		if (ifShowInterstitial)
		{
			GameConnectEclipseCtl.ShowInterstitial();
		}
	}
	
	private void CheckGameOverAchivs()
	{
		// Counts finished objectives for the over board; for example, 3 objectives with 2 finished
		// passes 2, and an empty list passes 0.
		UnityScript.Lang.Array objectives = mGameMng.GetRoundObjectiveList();
		ObjectiveVO objective = null;
		int finishedCount = 0;
		for (int index = 0; index < objectives.length; index += 1)
		{
			objective = (ObjectiveVO)objectives[index];
			if (objective.isFinished)
			{
				finishedCount += 1;
			}
		}
		mOverBoardCtl.Init(finishedCount);
	}
	
	public virtual void ResetStartTime()
	{
		StartGameTime = Time.timeSinceLevelLoad;
	}
	
	private void GameStartUIInit()
	{
		startBackFromOnFocus = false;
		IsInGameResumeDelay = false;
		// For example, 4 finished objectives give a multiplier of 5, and none gives 1.
		gameMulti = PlayerDataMgr.Instance().GetFinishedObjectiveCount() + 1;
		ResetStartTime();
		UIGameTools.SetActiveRecursively(false);
		EndShowBlackBg();
		mTouchCollide.SetActiveRecursively(true);
		mHelpCtl.SetActive(false);
		UIPause.SetActiveRecursively(true);
		InitPauseSoundBtn();
		UIOver.SetActiveRecursively(false);
		UIGameIfo.SetActiveRecursively(true);
		InitTaskShowWhenGameStart();
		UITaskWhenGameStart.ResetStartPos();
		mCrystalAddShow.StartGameInit();
		mOverBoardCtl.Reset();
		mHighscoreCtl.Reset();
		mKickBoxIfoShow.Init();
		UIGameIfo1.ResetStartPos();
		UIGameIfo2.ResetStartPos();
		UIGameIfo1.MoveForward(0f);
		UIGameIfo2.MoveForward(0f);
		UIBgBtnPause.ResetStartPos();
		UIBgPause.ResetStartPos();
		mOverBoardCtl.ResetPos();
		UIPauseBtnTweenColor.ResetStart();
		mUIStoreCtl.ResetPos();
		mUIStoreCtl.SetActive(false);
		// The countdown is initialised with its 0.51 argument while the pause hierarchy is
		// inactive, and the hierarchy is then reactivated.
		UIPause.SetActiveRecursively(false);
		mUITimeCount.InitShow(0.51f, false);
		UIPause.SetActiveRecursively(true);
		mInitInvis.InitGameStartInvis();
		// Arms the intro sequence that GameStartShow advances once the state is Running.
		gameStartShowStep = 0;
		gameStartShowTimeTemp = 0f;
		isInGameStartShow = true;
	}
	
	public virtual void PauseSetTaskInvis()
	{
		// The task panel is slid back only at stage 2, the only stage in which it was slid in.
		if (gameStartShowStep == 2)
		{
			UITaskWhenGameStart.MoveBack(0f);
		}
	}
	
	public virtual void ShowGameToolUI()
	{
		// Resets the 5-second timeout checked in UpdateFrame.
		this.ShowGameToolTimeTemp = 0;
		this.UIGameTools.SetActiveRecursively(true);
		UnityScript.Lang.Array goodsList = PlayerDataMgr.Instance().GetGoodsList();
		GoodsVO goods = null;
		// Slot index equals goods-list index, so UIGameTool needs at least as many entries as the
		// goods list; a slot is shown only when that good's count is non-zero, and its button gets
		// the good's id.
		for (int index = 0; index < goodsList.length; index += 1)
		{
			goods = (GoodsVO)PlayerDataMgr.Instance().GetGoodsList()[index];
			if (goods.count != 0)
			{
				this.UIGameTool[index].SetActiveRecursively(true);
				this.UIGameTool[index].GetComponent<GoodsIngameBtnFunc>().id = goods.id;
			}
			else
			{
				this.UIGameTool[index].SetActiveRecursively(false);
			}
		}
		this.IfShowGameTool = true;
	}
	
	public virtual void EndShowGameToolUI()
	{
		this.UIGameTools.SetActiveRecursively(false);
	}
	
	private void InitTaskShowWhenGameStart()
	{
		UnityScript.Lang.Array objectives = mGameMng.GetRoundObjectiveList();
		ObjectiveVO objective = null;
		string desc = null;
		// Fills slots from the round's objectives and hides any extra slots; for example, 3 slots
		// and 2 objectives hide slot 2. For score objectives int.Parse throws if param is not an
		// integer.
		for (int index = 0; index < UITaskWhenGameStartObjList.Length; index += 1)
		{
			if (index < objectives.length)
			{
				objective = (ObjectiveVO)objectives[index];
				desc = objective.desc;
				// Score objectives have their numeric parameter formatted with thousand separators.
				// Other types insert the parameter as it is.
				if (objective.type == DataConstant.OBJECTIVE_TYPE_SCORE)
				{
					desc = desc.Replace("{0}", ThousandFormat.GetFormatNum(int.Parse(objective.param)));
				}
				else
				{
					desc = desc.Replace("{0}", objective.param);
				}
				UITaskWhenGameStartObjList[index].transform.FindChild("UILabel-desc").GetComponent<UILabel>().text = desc;
				if (!objective.isNew)
				{
					UITaskWhenGameStartObjList[index].transform.FindChild("UISprite-iconnew").active = false;
				}
			}
			else
			{
				UITaskWhenGameStartObjList[index].SetActiveRecursively(false);
			}
		}
		// Re-lays out the grid so the hidden slots leave no gaps.
		this.UITaskWhenGameStartGrid.GetComponent<UIGrid>().Reposition();
	}
	
	private void InitTaskShowOnPauseBoard()
	{
		UnityScript.Lang.Array objectives = mGameMng.GetRoundObjectiveList();
		// With no objectives, the AchivsCompShow object is shown in place of the task grid.
		if (objectives.length == 0)
		{
			UIPauseTaskShowGrid.gameObject.transform.parent.FindChild("AchivsCompShow").gameObject.SetActiveRecursively(true);
			UIPauseTaskShowGrid.gameObject.SetActiveRecursively(false);
		}
		else
		{
			UIPauseTaskShowGrid.gameObject.transform.parent.FindChild("AchivsCompShow").gameObject.SetActiveRecursively(false);
			ObjectiveVO objective = null;
			string desc = null;
			for (int index = 0; index < UIPauseTaskShow.Length; index += 1)
			{
				if (index < objectives.length)
				{
					objective = (ObjectiveVO)objectives[index];
					desc = objective.desc;
					if (objective.type == DataConstant.OBJECTIVE_TYPE_SCORE)
					{
						desc = desc.Replace("{0}", ThousandFormat.GetFormatNum(int.Parse(objective.param)));
					}
					else
					{
						desc = desc.Replace("{0}", objective.param);
					}
					Transform item = UIPauseTaskShow[index].transform;
					item.FindChild("UILabel-desc").GetComponent<UILabel>().text = desc;
					item.FindChild("UISprite-symbol").GetComponent<UISprite>().spriteName = ((objective.isFinished) ? "achivs_symbol_comp" : "achivs_symbol_uncomp");
					item.FindChild("UISprite-cup").GetComponent<UISprite>().spriteName = ((objective.isFinished) ? "achivs_cup_comp" : "achivs_cup_uncomp");
					item.FindChild("UISprite-cup").transform.localScale = new Vector3(40, 38, 1);
					// A curValue of -1 marks a failed objective, which is shown as "Failed" in
					// red; the assigned RGB keeps the label's alpha.
					if (objective.curValue == -1)
					{
						UILabel procsLabel = item.FindChild("UILabel-taskProcs").GetComponent<UILabel>();
						procsLabel.text = "Failed";
						Color procsColor = procsLabel.color;
						procsColor.r = 0.988f;
						procsColor.g = 0.168f;
						procsColor.b = 0.168f;
						procsLabel.color = procsColor;
					}
					else if (!objective.isFinished)
					{
						UILabel procsLabel = item.FindChild("UILabel-taskProcs").GetComponent<UILabel>();
						// Unfinished tasks show progress as (current/target), with separators for
						// score objectives.
						if (objective.type == DataConstant.OBJECTIVE_TYPE_SCORE)
						{
							// Progress reads (current/target); for example, a non-score objective
							// with curValue 2 and param "5" shows "(2/5)".
							procsLabel.text = "(" + ThousandFormat.GetFormatNum((int)objective.curValue) + "/" + ThousandFormat.GetFormatNum(int.Parse(objective.param)) + ")";
						}
						else
						{
							procsLabel.text = "(" + objective.curValue + "/" + objective.param + ")";
						}
						Color procsColor = procsLabel.color;
						procsColor.r = 0.988f;
						procsColor.g = 0.168f;
						procsColor.b = 0.168f;
						procsLabel.color = procsColor;
					}
					else
					{
						// Finished objectives show no progress label, only the completed symbol
						// and cup sprites.
						item.FindChild("UILabel-taskProcs").active = false;
					}
				}
				else
				{
					UIPauseTaskShow[index].SetActiveRecursively(false);
				}
			}
			UIPauseTaskShowGrid.Reposition();
		}
	}
	
	public virtual void AchivsComp(string desc)
	{
		TaskCompShowList.Add(desc);
	}
	
	/// <summary>
	/// Called once per frame with the elapsed time. While a banner is shown, this call suspends for
	/// 4 seconds, so the tool-bar check at its end runs only after those waits. IfInTaskCompShow
	/// keeps overlapping calls from starting a second banner.
	/// </summary>
	public virtual IEnumerator UpdateFrame(float spanTime)
	{
		if (IsInGameResumeDelay)
		{
			gameResumeDelay += spanTime;
			// Strictly over one second; for example, with 0.02-second frames the resume happens on
			// the 51st call.
			if (gameResumeDelay > 1)
			{
				IsInGameResumeDelay = false;
				GameMgr.instance.Resume();
			}
		}
		if (GameMgr.instance.gameState == GameState.Start || GameMgr.instance.gameState == GameState.Running)
		{
			mUITimeCount.UpdateFrame();
		}
		if (isInGameStartShow && GameMgr.instance.gameState == GameState.Running)
		{
			GameStartShow(spanTime);
		}
		if (TaskCompShowList.length != 0 && !IfInTaskCompShow)
		{
			IfInTaskCompShow = true;
			// Takes the oldest queued description, shows it for 3 seconds, then allows 1 second
			// for the slide-out before the next one can start.
			string desc = (string)TaskCompShowList[0];
			TaskCompShowList.RemoveAt(0);
			PanelTaskCompShow.gameObject.transform.FindChild("ItemCWhenGameStart0/UILabel-desc").GetComponent<UILabel>().text = desc;
			PanelTaskCompShow.MoveForward(0f);
			GameSoundMgr.instance.PlayTaskFinish();
			yield return new WaitForSeconds(3f);
			PanelTaskCompShow.MoveBack(0f);
			yield return new WaitForSeconds(1f);
			IfInTaskCompShow = false;
		}
		if (GameMgr.instance.gameState == GameState.Running && IfShowGameTool)
		{
			ShowGameToolTimeTemp += spanTime;
			if (ShowGameToolTimeTemp > 5)
			{
				EndShowGameToolUI();
				IfShowGameTool = false;
			}
		}
	}
	
	private void GameStartShow(float spantime)
	{
		gameStartShowTimeTemp += spantime;
		// The stage is copied before any block runs, so a call advances at most one stage. In
		// total the intro takes about 0.5 + 0.5 + 3 seconds of running time.
		int step = gameStartShowStep;
		
		if (step == 0)
		{
			if (gameStartShowTimeTemp > 0.5f)
			{
				gameStartShowTimeTemp = 0f;
				// New players get the help overlay instead, and the intro ends at stage 0.
				if (PlayerDataMgr.Instance().IsNewPlayer())
				{
					mHelpCtl.ShowHelp();
					isInGameStartShow = false;
				}
				else
				{
					gameStartShowStep = 1;
				}
			}
		}
		
		if (step == 1)
		{
			if (gameStartShowTimeTemp > 0.5f)
			{
				gameStartShowStep = 2;
				gameStartShowTimeTemp = 0f;
				// With no objectives the task panel is skipped and the intro ends; the tool bar is
				// shown in either case.
				if (mGameMng.GetRoundObjectiveList().length == 0)
				{
					gameStartShowTimeTemp = 3f;
					isInGameStartShow = false;
				}
				else
				{
					UITaskWhenGameStart.MoveForward(0.3f);
				}
				ShowGameToolUI();
			}
		}
		
		if (step == 2)
		{
			if (gameStartShowTimeTemp > 3f)
			{
				PauseSetTaskInvis();
				isInGameStartShow = false;
			}
		}
	}
	
	/// <summary>
	/// The chosen button leaves last, after a delay of 0.3; its paired EndShow method brings it
	/// back first, in the reverse order. The rank and achievement variants follow the same pattern.
	/// </summary>
	public virtual void ShowStoreMainBtns2Invis()
	{
		PanelMainStartBtn.MoveForward(0f);
		PanelMainRankBtn.MoveForward(0.1f);
		PanelMainMoreBtn.MoveForward(0.2f);
		PanelMainMoreDisableBtn.MoveForward(0.2f);
		PanelMainStoreBtn.MoveForward(0.3f);
	}
	
	public virtual void EndShowStoreMainBtns2Vis()
	{
		PanelMainStoreBtn.MoveBack(0.3f);
		PanelMainMoreBtn.MoveBack(0.4f);
		PanelMainMoreDisableBtn.MoveBack(0.4f);
		PanelMainRankBtn.MoveBack(0.5f);
		PanelMainStartBtn.MoveBack(0.6f);
	}
	
	public virtual void ShowRankMainBtns2Invis()
	{
		PanelMainStartBtn.MoveForward(0f);
		PanelMainStoreBtn.MoveForward(0.1f);
		PanelMainMoreBtn.MoveForward(0.2f);
		PanelMainMoreDisableBtn.MoveForward(0.2f);
		PanelMainRankBtn.MoveForward(0.3f);
	}
	
	public virtual void EndShowRankMainBtns2Vis()
	{
		PanelMainRankBtn.MoveBack(0.3f);
		PanelMainMoreBtn.MoveBack(0.4f);
		PanelMainMoreDisableBtn.MoveBack(0.4f);
		PanelMainStoreBtn.MoveBack(0.5f);
		PanelMainStartBtn.MoveBack(0.6f);
	}
	
	public virtual void ShowAchivsMainBtns2Invis()
	{
		PanelMainStartBtn.MoveForward(0f);
		PanelMainStoreBtn.MoveForward(0.1f);
		PanelMainRankBtn.MoveForward(0.2f);
		PanelMainMoreBtn.MoveForward(0.3f);
		PanelMainMoreDisableBtn.MoveForward(0.3f);
	}
	
	public virtual void EndShowAchivsMainBtns2Vis()
	{
		PanelMainMoreBtn.MoveBack(0.3f);
		PanelMainMoreDisableBtn.MoveBack(0.3f);
		PanelMainRankBtn.MoveBack(0.4f);
		PanelMainStoreBtn.MoveBack(0.5f);
		PanelMainStartBtn.MoveBack(0.6f);
	}
	
	public static bool CheckIfGameRestartEndFunction(float timeGap)
	{
		// True while fewer than timeGap minus 0.05 seconds have passed since the start; for
		// example, with timeGap 2 and a start at 10, it is true at 11.9 and false at 11.96.
		return !(Time.timeSinceLevelLoad - StartGameTime >= timeGap - 0.05f);
	}
	
	public static int GetCurGameMulti()
	{
		return gameMulti;
	}
	
	public virtual void ShowMore()
	{
		GameProcsCtl.ShowMore();
	}

	public virtual void MainMore()
	{
		ShowMore();
	}
	
	public virtual void MainStats()
	{
		this.mRankBoardCtl.PanelRankShow();
	}
	
	public virtual void MainTravel()
	{
		GameStart();
	}
	
	public virtual void MainPowerup()
	{
		mUIStoreCtl.PanelStoreShow();
	}
	
	public virtual void UpdateCurGamePara(int score, int distance)
	{
		UIScoreNum.text = ThousandFormat.GetFormatNum(score);
		// For example, a distance of 250 shows as "250m".
		UIDistanceNum.text = string.Empty + distance + "m";
	}
	
	public virtual void UpdateCrystalNum(int num)
	{
		mCrystalAddShow.UpdateCrystalNum(num);
	}
	
	public virtual void UpdateKickBoxNum(int num)
	{
		mKickBoxIfoShow.UpdateKickBoxNum(num);
	}
	
	public virtual void StartInvincible()
	{
		mKickBoxIfoShow.StartOneInvincibleRound();
	}
	
	public virtual void EndInvincible()
	{
		mKickBoxIfoShow.EndOneInvincibleRound();
	}
	
	public virtual void ShowHelpLeftDir()
	{
		StartCoroutine(mHelpCtl.ShowHelpLeftDir());
	}
	
	public virtual void EndShowHelpLeftDir()
	{
		mHelpCtl.EndShowHelpLeftDir();
	}
	
	public virtual void ShowHelpRightDir()
	{
		mHelpCtl.ShowHelpRightDir();
	}
	
	public virtual void EndShowHelpRightDir()
	{
		mHelpCtl.EndShowHelpRightDir();
	}
	
	public virtual void ShowHelpJump()
	{
		mHelpCtl.ShowHelpJump();
	}
	
	public virtual void EndShowHelpJump()
	{
		mHelpCtl.EndShowHelpJump();
	}
	
	public virtual void ShowHighScore()
	{
		mHighscoreCtl.PanelHighscoreShow();
	}
	
	public virtual void GainBigCoin(int num)
	{
		mCrystalAddShow.InitShowEndScoreCalc(num);
	}
	
	public virtual void checkDiscountShow()
	{
	
	}
	
	public virtual void closeDiscount()
	{
		// Restores the cover view, so GameStart is accepted again.
		mCoverView = UIView.CoverViewCover;
		discountCamera.SetActiveRecursively(false);
		discountUI.SetActiveRecursively(false);
	}
	
	public virtual void goShopCloseDiscount()
	{
		// Slides the main buttons away for the store, as ShowStoreMainBtns2Invis does, but leaves
		// mCoverView unchanged.
		ShowStoreMainBtns2Invis();
		discountCamera.SetActiveRecursively(false);
		discountUI.SetActiveRecursively(false);
	}
	
	public virtual void showBuySuccess(int count)
	{
		// Inserts count into the content text and shows the dialog with both of its flags false.
		string title = "购买成功";
		string content = String.Format("恭喜你获得{0}金币", count);
		this.UIDialog.ShowDialog(title, content, false, false);
	}
	
	public virtual void showFreeGemSuccess(int count)
	{
		string title = string.Empty;
		string content = String.Format("恭喜你获得{0}金币", count);
		this.UIDialog.ShowDialog(title, content, false, false);
	}
	
	public virtual void UpdateFreeGemState()
	{
		FreeGemCtl button = UICover.GetComponentInChildren<FreeGemCtl>();
		// Remaining free gems are the granted count minus the count already claimed; for example,
		// 5 - 2 gives 3. No clamping is done here.
		int left = GameConnectEclipseCtl.GetFreeGemCount() - PlayerDataMgr.Instance().GetFreeCrystalCount();
		button.SetLeftTime(left);
	}
	
	public virtual void HideRevive()
	{
		UIDialog.Hide();
	}
	
	public virtual void ShowRevive(bool isFree)
	{
		string title = "免费复活";
		if (!isFree) title = "复活";
		string content = "您还有复活一次的机会，是否立即使用?";
		// A free revive sets the third dialog flag and a paid revive sets the fourth, and the
		// title differs between the two.
		UIDialog.ShowDialog(title, content, isFree, !isFree);
	}
	
	public virtual void reset() {
		Debug.Log("reset");
		// Wipes every saved PlayerPrefs key, then clears the in-memory player data so the two stay
		// consistent.
		PlayerPrefs.DeleteAll();
		PlayerDataMgr.Instance().Clear();
	}
}
