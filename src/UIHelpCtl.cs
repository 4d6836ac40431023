/*
 * Steps a tutorial overlay through tilt and touch stages. ShowHelp opens it with the arrows and
 * the touch group hidden. Then come the left arrow, the right arrow with the phone sprite, and
 * finally the touch group, each with an End call that hides what it showed. Each step toggles only
 * its own children, so what is visible depends on the order in which the methods are called.
 * EndShowHelpJump closes the whole overlay.
 */
using UnityEngine;
[System.Serializable]
public class UIHelpCtl : MonoBehaviour
{
	public GameObject mHelpObj;
	public virtual void SetActive(bool show)
	{
		mHelpObj.SetActiveRecursively(show);
	}

	public virtual void ShowHelp()
	{
		SetActive(true);
		// Setting active changes only that object, unlike SetActiveRecursively, which also changes
		// its children.
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir").active = false;
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir").active = false;
		mHelpObj.transform.FindChild("Anchor/Panel/touch").gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// This is a coroutine, so it must be started with StartCoroutine. The title icon shows for one
	/// second and is then hidden.
	/// </summary>
	public virtual System.Collections.IEnumerator ShowHelpLeftDir()
	{
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir").active = true;
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir-icon").active = false;
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-title-icon").active = true;
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir-icon").active = false;
		yield return new WaitForSeconds(1);
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-title-icon").active = false;
	}

	public virtual void EndShowHelpLeftDir()
	{
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir").active = false;
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-phone").gameObject.SetActiveRecursively(false);
	}

	public virtual void ShowHelpRightDir()
	{
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-phone").gameObject.SetActiveRecursively(true);
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir").active = true;
	}

	public virtual void EndShowHelpRightDir()
	{
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-phone").gameObject.SetActiveRecursively(false);
		mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir").active = false;
	}

	public virtual void ShowHelpJump()
	{
		// Hiding the whole tilt group also clears any arrows or phone sprite still shown.
		mHelpObj.transform.FindChild("Anchor/Panel/tilt").gameObject.SetActiveRecursively(false);
		mHelpObj.transform.FindChild("Anchor/Panel/touch").gameObject.SetActiveRecursively(true);
	}

	public virtual void EndShowHelpJump()
	{
		SetActive(false);
	}

	public virtual void Main()
	{
	}
}
