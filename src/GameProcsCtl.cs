/*
 * Handles purchases, app pause and focus changes, free-gem offers and score screenshots. Purchases
 * go through the Java bridge on Android and straight to GameMgr elsewhere. The pause path and the
 * focus-loss path share PauseGame, which acts only while the game is Running or Start and needs
 * the UI controller that AwakeInit caches. The screenshot path captures the screen, shrinks it to
 * 600 pixels on its longer side, encodes a JPEG and writes it under the directory chosen in
 * ViewScore.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;

public class GameProcsCtl : MonoBehaviour {
	
	private GameUICtl mGameUICtl;
	
	public void AwakeInit() {
		mGameUICtl = GameObject.FindGameObjectWithTag ("GameUICtl").GetComponent<GameUICtl>();
	}

	public static void BuyCoinClick(int index, int itemType)
	{
		// index is 1-based, so index 1 reads payList[0].
		var payVO = (PayVO)PlayerDataMgr.Instance().dataParser.payList[index-1];
		var id = payVO.id;
		
		if (Application.platform == RuntimePlatform.Android) {
			GameConnectEclipseCtl.BuyItem(id);
		}
		else {
			GameMgr.instance.BuyCoin(id);
		}
	}
	
	public static void Revive()
	{
		// Revive uses the same purchase route as coins, with a fixed id.
		string id = PayVO.ID_REVIVE;
		if (Application.platform == RuntimePlatform.Android) {
			GameConnectEclipseCtl.BuyItem(id);
		}
		else {
			GameMgr.instance.BuyCoin(id);
		}
	}
	
	//call backs
    public void OnApplicationPause() // At home button
	{
		// A stored flag picks the behaviour. With the default 0, devices pause and then quit the
		// game, while the editors do nothing.
		int pauseType = PlayerPrefs.GetInt ("onpause_or_onresume", 0);
		if (pauseType == 0) {

			// Dont call if game has not been loaded
			if (GameMgr.instance == null || !GameMgr.instance.loaded) {
				return;
			}
			
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
            
            }else{
				PauseGame();
				GameMgr.instance.QuitGame();
            }
		} else if (pauseType == 1) {
			if(!GameMgr.instance.loaded)
			{
				
			}			
		}
    }
	
	private void PauseGame() {
		if( GameMgr.instance.gameState == GameState.Running 
			|| GameMgr.instance.gameState == GameState.Start)
		{
			//只有运行时才有效
			mGameUICtl.GamePauseImmediately();
		}
	}
	
    public void onWindowFocusChanged(string focus)// At screen locked windows alt tab
	{
        Debug.Log("unity ,onWindowFocusChanged " + focus);
       
        // The match is exact: only the string "true" resumes, and any other value pauses.
        if(focus.Equals("true"))
		{
			GameMgr.instance.EnterGame();
			mGameUICtl.CheckOnFocusTrueRestart();
		}
		else {
				PauseGame();
		}
    }
	
	public static void ShowMore() {
		// The number left is the Java-side cap minus what was already claimed. For example, 4 - 3
		// = 1 lets the offer show, while 4 - 4 = 0 stops it.
		int free = GameConnectEclipseCtl.GetFreeGemCount() - 
			PlayerDataMgr.Instance().GetFreeCrystalCount();
		if(free <= 0) {
			Debug.Log("free gem count not enough :" + free);
			return;
		}
		if (Application.platform != RuntimePlatform.Android) {
			GameMgr.instance.ShowFreeGemFinished();//for test
			return;
		}
		GameConnectEclipseCtl.ShowFreeGem();
	}
	
	[NonSerialized]
		static protected string filedir = "";
	[NonSerialized]
		static protected string filename = "";
	
	public static void ViewScore() {
		// Returns at once on any platform other than Android.
		if(Application.platform != RuntimePlatform.Android) return;
		
		if(Application.platform == RuntimePlatform.WindowsEditor) {
			filedir = "E://xrunner/";
		}else if(Application.platform == RuntimePlatform.Android) {
			filedir = "/sdcard/game/xrunner/";
		}
		filename = "xrunner.jpg";
		
		var path = filedir + filename;
		// Any exception from capturing, encoding or writing is caught and dropped, so a failure
		// leaves no file and reports nothing.
		try {
			TakeScreenShot(path);
		} catch(Exception) {
		}
	}
	
	public static void TakeScreenShot(string path)
	{
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);

		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
		tex.Apply();

		const int SIZE = 600;
		// The longer side is scaled to 600. For example, 480x800 gives a scale of 0.75, so the
		// image becomes 360x600.
		float scale = SIZE / Mathf.Max(width * 1f, height * 1f);
		tex = TextureUtil.resizeTexture(tex, (int)(width*scale), (int)(height*scale), 1);

		// Encodes at JPEG quality 75.
		JPGEncoder encoder = new JPGEncoder(tex, 75);
		byte[] bytes = encoder.GetBytes();

		UnityEngine.Object.Destroy(tex);

		// The directory created comes from filedir, not from path, so filedir must already hold
		// the target directory, as ViewScore sets it.
		if(!Directory.Exists(filedir)) {
			Directory.CreateDirectory(filedir);

		}


		File.WriteAllBytes(path, bytes);
	}
}
