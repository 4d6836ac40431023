/*
 * Singleton that drives each run. Awake publishes the instance and creates player data, and Start
 * puts the game on the cover. GameStart resets the terrain, player, pools and sounds, and StartRun
 * then moves the game from Start to Running after a delay. While the game is running, Update
 * advances score and time, and gameplay calls feed pickups and barrier events into a per-round
 * GameRoundInfo. GameOver offers one revive per round or settles the round, saves it through
 * PlayerDataMgr and shows the dead screen.
 */
using UnityEngine;

public class GameMgr : MonoBehaviour
{
/// <summary>
/// Set in Awake; other scripts read the debug flags through it, so it is null until this object has
/// awoken.
/// </summary>
static public GameMgr instance;
public bool isTest;
public float testPlayerSpeed = -1;

public bool openPhyLog;
public bool openFps;
public bool openDebugGUI;
public bool openMoney;
public bool openSpaceJump;
public bool openObjective = false;
public bool openDiscount;

public bool loaded = false;
public float MIN_RESPONSE_TIME = 0.6f;
/// <summary>
/// Seconds between GameStart and the scheduled StartRun.
/// </summary>
private float TIME_START = 4;
private float TIME_CHECK_TASK=0.5f;

private Texture gameOverTexture;
private Texture gameStartTexture;


public float maxMoveSpeed = 12;
public float verMoveSpeed;
public bool isBoostBeforeSettle = false;

private float lastStartTime;
/// <summary>
/// Seconds spent in Running this round; it feeds GetBarrierQuotiety.
/// </summary>
private float gameTime;
/// <summary>
/// Counter kept by PassBarrier; it drives barrier speed and response time.
/// </summary>
private float passBarrierCount;
private int lastCoinCount;
private int lastDistanceCount;

public GameState gameState;
public GUIStyle guiStyle;

private float darkTimePeriod = 60;
private float darkStartTime = 180;
private float lastDarkTime;
private GameUICtl uiCtl;
private GameRoundInfo roundInfo = new GameRoundInfo();

/// <summary>
/// Counts early GetTimeQuotiety calls that received a fixed guide time.
/// </summary>
private int barrierCount;
private int NEW_PLAYER_TIME = 5;
private int FIRST_PLAYER_GUIDE = 8;

/// <summary>
/// Limits revive offers to one per round; GameStart clears it.
/// </summary>
private bool reviveUsed = false;
void Awake()
{
	instance = this;
	
	Application.targetFrameRate = 60;
	Screen.sleepTimeout = SleepTimeout.NeverSleep;
	
	gameOverTexture = Resources.Load("gameover") as Texture;
	openPhyLog = false;
	openDebugGUI = false;
	isTest = false;
	openFps = false;
	openMoney = false;
	openObjective = false;
	openSpaceJump = false;
	openDiscount = false;
	
	// Calling Instance creates the player data singleton before anything else asks for it.
	PlayerDataMgr.Instance();//init

	loaded = true;
}


void Update()
{
	// The C key toggles between Paused and Running and does nothing in other states.
	if(gameState == GameState.Paused) //暂停
	{
		if(Input.GetKeyDown(KeyCode.C)) Resume(); //继续
	}
	else if(gameState == GameState.Running)
	{
		if(Input.GetKeyDown(KeyCode.C)) Pause();
	}

	// Score and game time advance only while Running, so pause, countdown and death freeze them.
	if(gameState == GameState.Running)
	{
		UpdateUIScore();
		gameTime+=Time.deltaTime;
	}
	UpdateGuide();
	CheckTask();
}
void OnGUI()
{
	if(!instance.openDebugGUI) return;
	GUI.Label(new Rect(200,60,100,20),"time: "+Mathf.Ceil(Time.time - lastStartTime));
	GUI.Label(new Rect(200,80,100,20),"passcount: "+passBarrierCount);
}

public GameState GetGameState()
{
	return gameState;
}

void Start () {
	gameState = GameState.Cover;
	
	gameTime = 0;
	
	initUICtl();
}

public void TestBuyCoin()
{
	BuyCoin("xrunner1");
}

public void Pause() {
	// Guards against pausing twice or while the player controller is disabled.
	if(gameState == GameState.Paused || !PlayerController.instance.enabled) return;
	gameState = GameState.Paused;
	StartCoroutine(PlayerController.instance.Pause());
	GameSoundMgr.instance.StopRunSound();
	GameSoundMgr.instance.PlayBgMusic(false);
	
	// Pausing during the start countdown drops the pending StartRun; ResumeStart schedules it
	// again.
	if(IsInvoking("StartRun")) CancelInvoke("StartRun");
	
	FlushPlayerData();
}


public void Resume(){
	gameState = GameState.Running;
	PlayerController.instance.Resume();
	
	// Restarts the sound of each power-up state that is still active.
	if(PlayerStateMgr.Instance().IsAttractive())
	{
		GameSoundMgr.instance.PlayStateMagnet();
	}
	
	if(PlayerStateMgr.Instance().IsInvincible())
	{
		GameSoundMgr.instance.PlayStateInvin();
	}
	
	if(PlayerStateMgr.Instance().IsPassable())
	{
		GameSoundMgr.instance.PlayStateInvis();
	}
	
	GameSoundMgr.instance.PlayBgMusic(true);
}


public void ResumeStart(float time)
{
	// Resumes into the countdown instead of Running; a time of zero or less schedules no StartRun
	// and leaves the state at Start.
	gameState = GameState.Start;
	PlayerController.instance.Resume();
	
	GameSoundMgr.instance.PlayBgMusic(true);
	
	if(time>0)
	{
		Invoke("StartRun",time);
	}
}

public void QuitGame()
{
	GameSoundMgr.instance.StopAll();
	GameSoundMgr.instance.StopCountDown();
	
	if(IsInvoking("StartRun")) CancelInvoke("StartRun");
}

public void EnterGame()
{
	GameSoundMgr.instance.ResumeAll();
}

public void Restart()
{
	GameStart();
}

public void ReturnMenu() {
	if(IsInvoking("StartRun")) CancelInvoke("StartRun");
	
	gameState = GameState.Cover;
	
	GameSoundMgr.instance.PlayBgMusic(false);
}

public void GameOver(bool isBarrier)
{
	// Ignores repeated deaths while one is being handled.
	if(gameState == GameState.Dead || gameState == GameState.Revive) return;
	
	PlayerController.instance.Die(isBarrier);


	GameSoundMgr.instance.StopRunSound();
	GameSoundMgr.instance.PlayBgMusic(false);
	
	UpdateUIScore();
	
	// Returning players get one revive offer per round; new players and a second death go straight
	// to settlement. The flag passed to ShowRevive is true while the free revives used are below
	// the allowed count.
	if(!reviveUsed && !PlayerDataMgr.Instance().IsNewPlayer())
	{
		gameState = GameState.Revive;
		reviveUsed = true;
		uiCtl.ShowRevive(PlayerDataMgr.Instance().GetFreeReviveCount()<GameConnectEclipseCtl.GetFreeReviveCount());
	}
	else
	{
		GameRealOver();
	}
}

public void GameRevive()
{
	PlayerController.instance.Revive();
	gameState = GameState.Running;
	GameSoundMgr.instance.PlayBgMusic(true);
}

public void RefuseRevive()
{
	GameRealOver();
}

public void GameRealOver()
{
	// Destroy and coin bonuses are folded into the score before the round is saved, and the dead
	// UI appears one second later.
	gameState = GameState.Dead;
	
	roundInfo.SettleBarrierDestroyScore();
	roundInfo.SettleCoinScore();
	FlushPlayerData();
	
	Invoke("ShowDeadUI" , 1);
	
	AndroidIosCtl.SubmitGCRecord(roundInfo.GetScore(),roundInfo.distance);
}



public void GameStart()
{
	// Resets each subsystem in turn and then starts a fresh round; StartRun fires TIME_START
	// seconds later unless it is cancelled.
	reviveUsed = false;

	SphereTerrain.instance.Reset();//sphere
	PlayerController.instance.Reset();
	
	UnitCacheMgr.Instance().Reset();
	PlayerStateMgr.Instance().Reset();
	GameSoundMgr.instance.Reset();
	
	Spawner.Instance().Reset();
	CameraBackgroundController.instance.Reset();
	
	
	gameTime = 0;
	barrierCount = (int)(passBarrierCount = 0);
	isBoostBeforeSettle = false;
	
	roundInfo = new GameRoundInfo();
	
	roundInfo.objectiveList = PlayerDataMgr.Instance().GetUnfinishedObjectives(PlayerDataMgr.MAX_OBJECTIVE_COUNT);
	// The multiplier is finished objectives plus one, so 3 finished objectives give 4.
	roundInfo.scoreMulti = Mathf.Max(PlayerDataMgr.Instance().GetFinishedObjectiveCount()+1,1);
	gameState = GameState.Start;
	Invoke("StartRun" , TIME_START);
	
	GameSoundMgr.instance.PlayBgMusic(true);
	
	uiCtl.UpdateCurGamePara(0,0);
}

public void FlushPlayerData()
{
	PlayerDataMgr.Instance().UpdateAfterRound(roundInfo);
}

public UnityScript.Lang.Array GetRoundObjectiveList()
{
	// Fills in the round's objective progress before the list is returned.
	ObjectiveUtil.FillRoundInfo(roundInfo);
	return roundInfo.objectiveList;
}

public int GetNewObjectiveCount()
{
	UnityScript.Lang.Array unfinishedList = PlayerDataMgr.Instance().GetUnfinishedObjectives(PlayerDataMgr.MAX_OBJECTIVE_COUNT);
	int newCount = 0;
	
	foreach(ObjectiveVO vo in unfinishedList)
	{
		if(vo.isNew)
		{
			newCount++;
		}
	}
	
	return newCount;
}


/****GameStore Buy Callbacl***/
public void BuyCoin(string id)
{
	// The revive product closes the dialog and revives. Any other id is matched against the pay
	// list and credits its coin amount, and an unknown id does nothing. int.Parse throws if the
	// coin text is not a whole number.
	if(id == PayVO.ID_REVIVE)
	{
		uiCtl.HideRevive();
		GameMgr.instance.GameRevive();
	}
	else
	{
		UnityScript.Lang.Array list = PlayerDataMgr.Instance().GetPayList();
		foreach(PayVO vo in list)
		{
			if(vo.id.Equals(id))
			{
				int add = int.Parse(vo.coin);
		
				Debug.Log("buy coin:"+id+",add coin:"+add);
				PlayerDataMgr.Instance().AddCoin(add);
				uiCtl.showBuySuccess(add);
				
				return;
			}
		}
	}
}


public void ShowFreeGemFinished()
{
	// Fixed reward of 500 coins.
	int add =500;
	PlayerDataMgr.Instance().AddCoin(add);
	uiCtl.showFreeGemSuccess(add);
	PlayerDataMgr.Instance().AddFreeCrystalCount();
	uiCtl.UpdateFreeGemState();
	
}

public void UpdateFreeGem()
{
	uiCtl.UpdateFreeGemState();
}

/***Logic**/
public void StartRun()
{
	// Only acts from the countdown, so a StartRun after a pause, a death or a return to the menu
	// is ignored.
	if(gameState != GameState.Start) return;
	gameState = GameState.Running;
	
	if(PlayerDataMgr.Instance().IsNewPlayer())
	{
		// New players get a GuideLeft call scheduled six seconds into the run.
		Invoke("GuideLeft",6);
	}
}

public float GetBarrierQuotiety(bool isGrid){
	// Grows by one for every 20 seconds of running, or every 120 for the grid case: a gameTime of
	// 45 gives round(2.25)+1 = 3.
	float time = isGrid?120:20;
	return Mathf.Round(gameTime/time)+1;
}

public float GetBarrierSpeed() {
	return GetSpeedByBarrierCount((int)passBarrierCount);
}



public float GetSpeedByBarrierCount(int count)
{
	// Piecewise with integer division: below 60 barriers, one per 3; to 140, one per 8 from 20; to
	// 320, one per 15 from 30; then one per 30 from 42. Count 100 gives 20+40/8 = 25, and count
	// 400 gives 44.
	int speed;
	if(count<60)
	{
		speed = count/3;//20	每个20s,增加6.66
	}
	else if(count<140)
	{
		speed = 20 + (count-60)/8;//30  每个20s,增加5
	}
	else if(count <320)
	{
		speed =30 +  (count-140)/15; //42 每个20s，增加4
	}
	else
	{
		speed = 12+30+ (count-320)/30;
	}
	return Mathf.Ceil(speed);
}

public void PassBarrier(){
	passBarrierCount++;
}

public float GetTimeQuotiety(){
	
	float responseTime;
	
	// New players get 8 seconds for the first barrier and 5 for the next two; others get 5 for the
	// first only.
	if(PlayerDataMgr.Instance().IsNewPlayer() && barrierCount<3)
	{
		barrierCount++;
		
		if(barrierCount == 1){
			responseTime = FIRST_PLAYER_GUIDE; 
		}else{
			responseTime = NEW_PLAYER_TIME;
		}
	}
	else if(barrierCount == 0){
		barrierCount++;
		responseTime = NEW_PLAYER_TIME;
	}else{
		// Shrinks from 2 seconds by 1.4 over 122 passed barriers, with MIN_RESPONSE_TIME as the
		// floor: 61 passed gives 1.3, and 122 or more gives 0.6.
		responseTime = Mathf.Max(MIN_RESPONSE_TIME , 2 - 1.4f * passBarrierCount/122);
	}
	
	return responseTime;
}

public void RecSmallCoin(int multi) {
	roundInfo.coinNum+=multi;
	
	// Coins taken while the magnet is off are also tallied separately.
	if(!PlayerStateMgr.Instance().IsAttractive())roundInfo.coinWithoutMagnetNum+=multi;
	

}
public void RecBigCoin(){
	// The big coin's value comes from the mega coin upgrade level and goes into periodCoinNum, not
	// coinNum.
	int add = (int)Rule.GetUpgradeEffect(DataConstant.UPGRADE_MEGA_COIN,PlayerDataMgr.Instance().GetUpgradeLevel(DataConstant.UPGRADE_MEGA_COIN));

	roundInfo.periodCoinNum+=add;
	
	if(!PlayerStateMgr.Instance().IsAttractive())roundInfo.coinWithoutMagnetNum+=add;
	
	uiCtl.GainBigCoin(add);
}

public void RecMagnet() {
	roundInfo.magnetNum++;
	
	roundInfo.AddGoods(DataConstant.GOODS_MAGNET);
	CheckTask();
	
	// The state's parameter is the upgrade effect for the current magnet level.
	PlayerStateMgr.Instance().AddState(PlayerState.Attractive ,
		(int)Rule.GetUpgradeEffect(DataConstant.UPGRADE_MAGNET,PlayerDataMgr.Instance().GetUpgradeLevel(DataConstant.UPGRADE_MAGNET)) );
	

}

public void RecInvin() {
	roundInfo.invinNum++;
	roundInfo.AddGoods(DataConstant.GOODS_INVIN);
	CheckTask();
	
	// During a boost the pickup is still counted, but it starts no invincibility.
	if(!PlayerStateMgr.instance.GetIsBoost())
	{
		PlayerStateMgr.Instance().AddState(PlayerState.Invincible ,
			(int)Rule.GetUpgradeEffect(DataConstant.UPGRADE_INVIN,PlayerDataMgr.Instance().GetUpgradeLevel(DataConstant.UPGRADE_INVIN)) );
		
		uiCtl.StartInvincible();
	}
}

public void InvinTimeEnd()
{
	uiCtl.EndInvincible();
}

public void SettleBarrierDestroyScore()
{
	roundInfo.SettleBarrierDestroyScore();
	// Clears the flag that BoostByGoods sets.
	isBoostBeforeSettle = false;
}

public void SettleCoinScore()
{
	roundInfo.SettleCoinScore();
}

public void RecInvis() {
	roundInfo.invisNum++;
	roundInfo.AddGoods(DataConstant.GOODS_INVIS);
	CheckTask();
	
	PlayerStateMgr.Instance().AddState(PlayerState.Passable,
		(int)Rule.GetUpgradeEffect(DataConstant.UPGRADE_INVIS,PlayerDataMgr.Instance().GetUpgradeLevel(DataConstant.UPGRADE_INVIS)) );
	

}


public void DestroyBarrier() {
	roundInfo.barrierDestroyNum++;
	roundInfo.periodDestroyNum++;
	uiCtl.UpdateKickBoxNum(roundInfo.periodDestroyNum);
}

public void ThroughBarrier() {
	roundInfo.barrierThroughNum++;
}

public void BoostByGoods(string id) {
	// Boosts only while Running; the goods param is parsed as a float and passed to Boost.
	if(gameState != GameState.Running) return;

	roundInfo.boostNum++;
	
	isBoostBeforeSettle = true;
	
	GoodsVO goods = PlayerDataMgr.Instance().GetGoodsById(id);
	float time = float.Parse(goods.param);
	PlayerDataMgr.Instance().UseGoods(id);
	PlayerStateMgr.Instance().Boost(time);
	
	uiCtl.StartInvincible();
}

public float GetScore()
{
	return roundInfo.GetScore();
}


//update ui
private void UpdateUIScore()
{
	roundInfo.distance = (int)PlayerController.instance.runDist;
	lastDistanceCount = roundInfo.distance;
	// The high score notice fires at most once per round; for new players the flag is set without
	// the popup or sound.
	if (roundInfo.GetScore()> PlayerDataMgr.Instance().GetHighestScore() && !roundInfo.hasNotifyHighestScore) {
		roundInfo.hasNotifyHighestScore = true;
		
		if(!PlayerDataMgr.Instance().IsNewPlayer())
		{
			uiCtl.ShowHighScore();
			
			GameSoundMgr.instance.PlayHighestScore();
		}
	}
	
	uiCtl.UpdateCurGamePara(roundInfo.GetScore(), lastDistanceCount);
	
	// The crystal UI is refreshed only when the coin count changes.
	if(lastCoinCount != roundInfo.coinNum)
	{
		lastCoinCount = roundInfo.coinNum;
		uiCtl.UpdateCrystalNum(lastCoinCount);
	}
}

private void UpdateGuide()
{
	if(!PlayerDataMgr.Instance().IsNewPlayer() || gameState!= GameState.Running) return;
	int space = 50;
	float dis = roundInfo.distance;
	
	// Checked from the far end down: 57-106 shows the left hint, 107-129 hides it, 130-179 shows
	// the right hint, 180-194 hides it, 195-244 shows the jump hint, and from 245 on the guide
	// ends. Each call repeats on every frame inside a range.
	if(dis >= 195+space)
	{
		PlayerDataMgr.Instance().GuideOver();
		uiCtl.EndShowHelpJump();
	}
	else if(dis >= 195)
	{
		uiCtl.ShowHelpJump();
	}
	else if(dis >= 130+space)
	{
		uiCtl.EndShowHelpRightDir();
	}
	else if(dis >= 130)
	{
		uiCtl.ShowHelpRightDir();
	}
	else if(dis >=57+space)
	{
		uiCtl.EndShowHelpLeftDir();
	}
	else if(dis >= 57)
	{
		uiCtl.ShowHelpLeftDir();
	}
}

private void ShowDeadUI()
{
	// Looks up the UI controller again if the reference is missing.
	if(uiCtl==null) initUICtl();
	uiCtl.GameOver(true);
}

private void initUICtl(){
	// Requires an object tagged GameUICtl that carries a GameUICtl component.
	uiCtl = GameObject.FindGameObjectWithTag("GameUICtl").GetComponent<GameUICtl>();
}

private void CheckTask()
{
	ObjectiveVO vo = ObjectiveUtil.CheckObjective(roundInfo);	
	if(vo!=null)
	{
		// Puts the objective's param into the "{0}" slot of its description.
		string desc = vo.desc.Replace("{0}", vo.param);
		uiCtl.AchivsComp(desc);
	}
}
}
