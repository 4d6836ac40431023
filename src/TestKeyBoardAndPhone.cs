/*
 * Reads steering input: the horizontal axis on Windows editor or web player, and negated
 * accelerometer y on Android or iPhone.
 */
using UnityEngine;

public class TestKeyBoardAndPhone : MonoBehaviour
{
	public float horV;

	void Start () {

	}

	void Update () {
		
		if(Application.platform==RuntimePlatform.WindowsEditor || Application.platform==RuntimePlatform.WindowsWebPlayer)
		{
			// On other platforms horV keeps its last value.
			horV = Input.GetAxisRaw ("Horizontal");
		}
		
		else if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer)
		{
			horV = - Input.acceleration.y;
		}
	}

	void OnGUI()
	{
		// Shown only when the debug GUI flag is on.
		if(!GameMgr.instance.openDebugGUI) return;
		
		GUI.Label(new Rect(100,400,200,50),horV.ToString());
	}
}
