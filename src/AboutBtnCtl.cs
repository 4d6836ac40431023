/*
 * Shows the about dialog on click, growing it from scale 100 to 400 over 0.1 seconds.
 */
using UnityEngine;

[System.Serializable]
public class AboutBtnCtl : MonoBehaviour
{
	public GameObject aboutDialog;

	public virtual void OnClickAbout()
	{
		aboutDialog.SetActiveRecursively( true );
		aboutDialog.transform.localScale = new Vector3(100, 100, 1);
		TweenScale.Begin( aboutDialog, 0.1f, new Vector3(400, 400, 1) );
	}
}
