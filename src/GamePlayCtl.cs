/*
 * Runs the per-frame game loop: each Update advances TimeMng, copies its frame span and total time
 * into static fields other scripts read, then drives the UI displays and polls input. AwakeInit is
 * not a Unity message, so it runs only when called, and the input poll in Update needs it to have
 * run.
 */
using UnityEngine;
[System.Serializable]
public class GamePlayCtl : MonoBehaviour
{
	GameInputHandler mGamePlayInputHandler;
	public TimeMng mTimeMng;
	public GameUICtl mGameUICtl;
	public CrystalAddShow mCrystalAddShow;
	public kickBoxIfoShow mKickBoxIfoShow;
	public UIOverBoardCtl mOverBoard;
	[System.NonSerialized]
	public static float GAME_LAST_SPAN_TIME;
	[System.NonSerialized]
	public static float GAME_TOTAL_TIME;
	public virtual void AwakeInit()
	{
		mGamePlayInputHandler = GameObject.Find("ComScriptTarget").GetComponent<GameInputHandler>();
	}

	public virtual void Start()
	{
		// The span is zeroed before the first Update so readers of it start from zero.
		GAME_LAST_SPAN_TIME = 0;
		Init();
	}

	public virtual void Init()
	{
		mTimeMng.Init();
	}

	public virtual void Update()
	{
		mTimeMng.UpdateFrame();
		GAME_LAST_SPAN_TIME = mTimeMng.getGameLastSpanTime();
		GAME_TOTAL_TIME = mTimeMng.getGameTime();
		// A new coroutine is started from mGameUICtl.UpdateFrame on every frame.
		StartCoroutine(mGameUICtl.UpdateFrame(GAME_LAST_SPAN_TIME));
		mCrystalAddShow.UpdateFrame();
		mKickBoxIfoShow.UpdateFrame();
		mOverBoard.UpdateFrame();
		mGamePlayInputHandler.OnTouch();
	}

	public virtual bool OnClick(Vector2 position, int touchPhase)
	{
		return false;
	}

	public virtual void Main()
	{
	}
}
