/*
 * Turns back-key presses and touch or mouse input into game actions. AwakeInit caches UI
 * controllers found by tag and the play controller on the same object, and it must run before any
 * handler. The back key is routed by game state: Running or Start pauses, Paused resumes, and on
 * the cover or game-over screens the current sub-view decides which panel closes. Android touches
 * and editor mouse events both end in handleAInput, which flips y to a top-left origin and passes
 * the position and phase number to the play controller.
 */
using UnityEngine;

public class GameInputHandler : MonoBehaviour {
	
	private GameUICtl mGameUICtl;
	private GamePlayCtl mGamePlayCtl;
	
	private UIStoreCtl mStoreUICtl;
	private UIRankBoardCtl mRankUICtl;
	private UIOverBoardCtl mOverBoard;
	private UIShopCtl mShop;
	private UIFacebookCtl mFbCtl;
	
	public void AwakeInit() {
		// Each tag must be on an object carrying the matching component, otherwise the chained
		// GetComponent call throws.
		mGameUICtl = GameObject.FindGameObjectWithTag ("GameUICtl").GetComponent<GameUICtl>();
		mGamePlayCtl = this.gameObject.GetComponent<GamePlayCtl>();
		mStoreUICtl = GameObject.FindGameObjectWithTag ("UIStoreCtl").GetComponent<UIStoreCtl>();
		mRankUICtl = GameObject.FindGameObjectWithTag ("UIRankCtl").GetComponent<UIRankBoardCtl>();
		mOverBoard = GameObject.FindGameObjectWithTag ("UIOverBoardCtl").GetComponent<UIOverBoardCtl>();
		mShop = GameObject.FindGameObjectWithTag ("UIShopCtl").GetComponent<UIShopCtl>();
		mFbCtl = GameObject.FindGameObjectWithTag ("UIFbCtl").GetComponent<UIFacebookCtl>();
	}
	
	public void OnTouch() {
		// The back key is checked before touches on every call.
		HandleBackKeyPressed();
		HandleAndroidTouchEvents();
	}
	
	public void HandleBackKeyPressed() {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameState gameState=GameMgr.instance.GetGameState();
			
			if(gameState==GameState.Paused)
			{
				mGameUICtl.GameResume();
			}
			else if(gameState==GameState.Running) {
				mGameUICtl.GamePause();
			}
			else if(gameState==GameState.Cover) {
				HandleBackKeyPressedOnCover();
			}
			else if(gameState==GameState.Dead) {
				HandleBackKeyPressedOnOver();
				// The interstitial is hidden after any back press in the Dead state, whatever
				// sub-view is showing.
				GameConnectEclipseCtl.HideInterstitial();
			}
			else if(gameState==GameState.Start) {
				mGameUICtl.GamePause();
			}
		}
	}
	
	private void HandleBackKeyPressedOnCover() {
		UIView coverView=GameUICtl.mCoverView;
		if(coverView == UIView.CoverViewCover) {
			// On the main cover view, back closes the whole app through the Java bridge.
			OnGameQuit();
		}
		else if(coverView == UIView.CoverViewStore) {
			mStoreUICtl.PanelStoreEndShow();
		}
		else if(coverView == UIView.CoverViewRank) {
			mRankUICtl.PanelRankEndShow();
		}
		else if(coverView == UIView.CoverViewReqCoin) {
			mShop.PanelShopEndShow();
		}
		else if(coverView == UIView.CoverViewFb) {
			mFbCtl.PanelFacobookEndShow();
		}
		else if(coverView == UIView.CoverViewFbLoading) {
			// While a share is loading, back cancels the share instead of closing a panel.
			mFbCtl.CancelShare();
		}
	}
	
	private void OnGameQuit() {
		GameConnectEclipseCtl.FinishApp();
	}
	
	private void HandleBackKeyPressedOnOver() {
		
		UIView coverView=GameUICtl.mCoverView;
		if(coverView == UIView.OverViewIfo) {
			// The menu is only reached when isOverBoardInShow returns true; otherwise the press
			// has no effect.
			if(mOverBoard.isOverBoardInShow()) {
				mGameUICtl.GotoMainMenu();
			}
		}
		else if(coverView == UIView.OverViewStore) {
			mStoreUICtl.PanelStoreEndShow();
		}
		else if(coverView == UIView.OverViewRank) {
			mRankUICtl.PanelRankEndShow();
		}
		else if(coverView == UIView.OverViewFbLoading) {
			mFbCtl.CancelShare();
		}
		else if(coverView == UIView.OverViewFb) {
			mFbCtl.PanelFacobookEndShow();
		}
		else if(coverView == UIView.OverViewReqCoin) {
			mShop.PanelShopEndShow();
		}
	}
	
	public void HandleAndroidTouchEvents()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			if (Input.touchCount > 0) {
				// Only the first touch is used, and its TouchPhase is passed as its integer value.
				var touch = Input.GetTouch (0);
				handleAInput(touch.position, (int)touch.phase);
			}
		}
	}
	
	public void HandleWindowsClickEvent() {
		if(Application.platform==RuntimePlatform.WindowsEditor 
			|| Application.platform == RuntimePlatform.OSXEditor)
		{
			// Event.current is only set while Unity processes GUI events, so this must be called
			// from OnGUI-time code. Event types other than these three are ignored.
			if(Event.current.type == EventType.MouseDown || Event.current.type == EventType.MouseDrag
				|| Event.current.type == EventType.MouseUp) {
				
				var phase = CommonFunctions.WindowsPhaseToTouchPhase (Event.current.type);
				handleAInput(Input.mousePosition, phase);
			}
		}
	}
	
	public void handleAInput(Vector2 position, int touchPhase) {
		Vector2 touchPos;
		touchPos.x = position.x;
		// For example, with a screen height of 800, a raw y of 100 becomes 700.
		touchPos.y = Screen.height - position.y;
		
		if(mGamePlayCtl.OnClick (touchPos, touchPhase)) {
			
		}
	}
	
	public void OnTouchWindows() {
		HandleWindowsClickEvent();
	}
}
