/*
 * Sets up the shared game controllers at startup, picks a platform, and then answers static layout
 * questions for that platform. Awake adds the input handler and the process controller to the
 * object named ComScriptTarget and initialises them. It then initialises the GamePlayCtl that must
 * already be on that object. The chosen platform is kept in one static field, and every static
 * getter reads it to return either the Android value or the iOS value.
 */
using UnityEngine;

public class AndroidIosCtl : MonoBehaviour {
	
	private GameObject mComScriptTarget;
	
	public void Awake() {
		//find common logic object for Android and ios
		mComScriptTarget = GameObject.Find ("ComScriptTarget");
		//create input handler
		var inputHandler = mComScriptTarget.AddComponent<GameInputHandler>();
		// Each AwakeInit looks up its own collaborators, so these run before any input or pause
		// callback can reach the new components.
		inputHandler.AwakeInit ();
		
		//create proc controller
		var procCtl = mComScriptTarget.AddComponent<GameProcsCtl>();
		procCtl.AwakeInit ();

		var player = mComScriptTarget.GetComponent<GamePlayCtl>();
		player.AwakeInit ();
		
		// Both editors take the Android branch, so layouts in the editor use the Android sizes and
		// positions.
		if (Application.platform == RuntimePlatform.WindowsEditor 
			|| Application.platform == RuntimePlatform.OSXEditor
				|| Application.platform == RuntimePlatform.Android) {
			InitPlatform (PlatformType.Android);
		} else {
			InitPlatform (PlatformType.IOS);
		}
		
		PlayerDataMgr.Instance ();
		
		InitGCAchivs();
	}
	
	public void InitPlatform(PlatformType pType) {
		mPlatformType = pType;
	}
	
	/// <summary>
	/// This is static, so the static getters read whatever the last InitPlatform call stored, no
	/// matter which instance made it.
	/// </summary>
	static protected PlatformType mPlatformType;
	
	
	public static float GetShowScreenHeight() {
		return (mPlatformType==PlatformType.Android)?800:1024;
	}
	
	public static float GetShowScreenWidth() {
		return (mPlatformType==PlatformType.Android)?480:768;
	}

	public static Vector3 GetIconVectorInRankView() {
		return (mPlatformType==PlatformType.Android)?new Vector3(60, 55, 1):new Vector3(100, 92, 1);
	}

	public static Vector3 GetMusicBtnPos() {
		// The x value scales from a reference width and the y value is a fixed fraction of the
		// screen height. For example, on Android a 720-pixel-wide screen gives x = 720/480*40 =
		// 60, and an 800-pixel-high screen gives y = 198.
		return (mPlatformType==PlatformType.Android)?new Vector3(Screen.width/480f*40, 0.2475f*Screen.height, 0):new Vector3(Screen.width/780f*64, 0.2619883f * Screen.height, 0);
	}
	
	public static Vector3 GetSoundBtnPos() {
		return (mPlatformType==PlatformType.Android)?new Vector3(Screen.width/480f*65, 0.19125f*Screen.height, 0):new Vector3(Screen.width/780f*94, 0.20233919f * Screen.height, 0);
	}
	
	public static Vector3 GetAboutBtnPos() {
		return (mPlatformType==PlatformType.Android)?new Vector3(Screen.width/480f*90, 0.135f*Screen.height, 0):new Vector3(Screen.width/780f*124, 0.14385965f * Screen.height, 0);
	}

	public static int GetCrystalSize() {
		return (mPlatformType==PlatformType.Android)?20:28;
	}

	public static int GetShopCoinSize() {
		return (mPlatformType==PlatformType.Android)?22:30;
	}

	public static int GetShopCoinStrFixStartPos() {
		float android = -82.26f;
		float ios = -102.26f;
		// The int cast truncates toward zero, so the results are -82 on Android and -102 on iOS.
		return (mPlatformType==PlatformType.Android)?(int)android:(int)ios;
	}

	public static int GetStoreCrystalIconFixStartPos() {
		return (mPlatformType==PlatformType.Android)?168:226;
	}

	public static int GetStorePriceSize() {
		return (mPlatformType==PlatformType.Android)?17:20;
	}
	
	public static Vector3 GetOverGainAchivsAnimStartPos() {
		var iosVector = new Vector3(190.1f, -212.8f, -50);
		var androidVector =  new Vector3(152.1484f, -193.5566f, -50);
		return (mPlatformType == PlatformType.Android)? androidVector:iosVector;
	}
	
	public static Vector3 GetOverGainAchivsAnimEndPos() {
		var iosVector = new Vector3(1, 12, -50);
		var androidVector =  new Vector3(55.85938f,  16.29785f, -50);
		return (mPlatformType == PlatformType.Android)? androidVector:iosVector;
	}
	
	public static float GetHighScoreInitPos() {
		// The value depends on screen width. For example, Android on a 480-wide screen gives
		// -200-240 = -440, and iOS on a 768-wide screen gives -270-384 = -654.
		var ios = -270-Screen.width/2f;
		var android = -200-Screen.width/2f;
		return (mPlatformType == PlatformType.Android)? android:ios;
	}
	
	public static void InitGCAchivs() {
		if(mPlatformType == PlatformType.Android) {
		}
	}
	
	public static void SubmitGCRecord(int score, int dis) {
		if(mPlatformType == PlatformType.Android) {
		}
	}
}
