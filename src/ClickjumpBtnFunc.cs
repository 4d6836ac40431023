/*
 * Forwards a jump button click to the shared player controller.
 */
using UnityEngine;

public class ClickjumpBtnFunc : MonoBehaviour {
	
	public void OnJumpClick(){
		PlayerController.instance.ClickJump();
	}
}
