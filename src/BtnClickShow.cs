/*
 * Shows or hides a shadow object and its children to mark a button press.
 */
using UnityEngine;

public class BtnClickShow : MonoBehaviour {

	public GameObject click_shadow;
	
	public void ShowShadow() {
		click_shadow.SetActiveRecursively(true);
	}
	
	public void EndShowShadow() {
		click_shadow.SetActiveRecursively(false);
	}
}
