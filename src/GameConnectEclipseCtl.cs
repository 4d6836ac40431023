/*
 * Wraps static calls into a Java bridge class for purchases, ads, audio switches, free-reward
 * counts and closing the app. Each call builds a new AndroidJavaClass and invokes a static method
 * by name, so the Java side must offer methods with these names and matching argument and return
 * types. Most methods first check for Android; elsewhere they do nothing or return a fixed
 * fallback, so the editor runs without touching Java.
 */
using UnityEngine;

public class GameConnectEclipseCtl : MonoBehaviour {
	
	/// <summary>
	/// Reads the currentActivity static field of Unity's player class to get the running Android
	/// activity.
	/// </summary>
	public static AndroidJavaObject GetAndroidActivity() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	public static AndroidJavaClass GetAndroidClass() {
		return new AndroidJavaClass("com.game.lib.UnityBridge");
	}
	
	public static void FinishApp() {
		GetAndroidClass().CallStatic("finishApp");
	}
	
	public static void BuyItem(string id) {
		if (Application.platform == RuntimePlatform.Android) {
			GetAndroidClass().CallStatic("buyItem",id);
		}
	}
	
	public static string GetPurchaseConfig() {
		if (Application.platform == RuntimePlatform.Android) {
			return GetAndroidClass().CallStatic<string>("getPurchaseConfig");
		}
		// Off Android there is no purchase config, so callers get an empty string.
		return string.Empty;
	}

	public static int GetOffsetYForAdBanner() {
		if (Application.platform == RuntimePlatform.Android) {
			return GetAndroidClass().CallStatic<int>("getOffsetYForAdBanner");
		}
		return 0;
	}
	
	public static void SwitchMusic(bool enable) {
		if (Application.platform != RuntimePlatform.Android) return;
		GetAndroidClass().CallStatic("switchMusic",enable);
	}
	
	public static void SwitchSound(bool enable) {
		if (Application.platform != RuntimePlatform.Android) return;
		GetAndroidClass().CallStatic("switchSound",enable);
	}
	
	public static void ShowAdBanner() {
		if (Application.platform != RuntimePlatform.Android) return;
		GetAndroidClass().CallStatic("showAdBanner");
	}
	
	public static void HideAdBanner() {
		if (Application.platform != RuntimePlatform.Android) return;
		GetAndroidClass().CallStatic("hideAdBanner");
	}
	
	public static void ShowInterstitial() {
		if (Application.platform != RuntimePlatform.Android) return;
		GetAndroidClass().CallStatic("showInterstitial");
	}
	
	public static void HideInterstitial() {
		if (Application.platform != RuntimePlatform.Android) return;
		GetAndroidClass().CallStatic("hideInterstitial");
	}
	
	public static int GetFreeReviveCount() {
		if (Application.platform == RuntimePlatform.Android) {
			return GetAndroidClass().CallStatic<int>("getFreeReviveCount");
		}
		// Off Android, three free revives are assumed.
		return 3;
	}

	public static int GetFreeGemCount() {
		if (Application.platform == RuntimePlatform.Android) {
			int count = GetAndroidClass().CallStatic<int>("getFreeGemCount");
			// Caps the Java value at 4, so 6 becomes 4 and lower values pass unchanged. The
			// fallback off Android is also 4.
			if (count > 4) count = 4;
			return count;
		}
		return 4;
	}
	
	public static bool IsCT() {
		if (Application.platform == RuntimePlatform.Android) {
			return GetAndroidClass().CallStatic<bool>("isCT");
		}
		// Off Android this reports true, as does IsDeploy below.
		return true;
	}
	
	public static bool IsDeploy() {
		if (Application.platform == RuntimePlatform.Android) {
			return GetAndroidClass().CallStatic<bool>("isDeploy");
		}
		return true;
	}

	public static void ShowFreeGem() {
		if (Application.platform != RuntimePlatform.Android) return;
		GetAndroidClass().CallStatic("showFreeGem");
	}
	
}
