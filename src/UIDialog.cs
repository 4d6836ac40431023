/*
 * Shows a modal dialog with a title, and either a description or revive buttons, and handles
 * closing and reviving. Close and a free revive both hide the dialog. A free revive waits one
 * second before calling GameMgr.GameRevive, while a paid revive is passed to GameProcsCtl.
 */
using UnityEngine;
[System.Serializable]
public class UIDialog : MonoBehaviour
{
	public GameObject titleLabel;
	public GameObject descLabel;
	public GameObject reviveFreeBtn;
	public GameObject revivePayBtn;
	public GameObject reviveDesc;
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void ShowDialog(string title, string desc, bool isFreeRevive, bool isPayRevive)
	{
		gameObject.SetActiveRecursively(true);
		titleLabel.GetComponent<UILabel>().text = title;
		descLabel.GetComponent<UILabel>().text = desc;
		// The description appears only when neither revive option is offered.
		descLabel.SetActiveRecursively(!isFreeRevive && !isPayRevive);
		reviveFreeBtn.SetActiveRecursively(isFreeRevive);
		revivePayBtn.SetActiveRecursively(isPayRevive);
		reviveDesc.SetActiveRecursively(isFreeRevive || isPayRevive);
		// The dialog pops in by growing from scale 100 to 400 over 0.1 seconds.
		transform.localScale = new Vector3(100, 100, 1);
		TweenScale.Begin(gameObject, 0.1f, new Vector3(400, 400, 1));
	}

	public virtual void Close()
	{
		if (reviveFreeBtn != null && revivePayBtn != null)
		{
			// Closing counts as refusing the revive only when a revive button is showing.
			if (reviveFreeBtn.active || revivePayBtn.active)
			{
				GameMgr.instance.RefuseRevive();
			}
		}
		Hide();
	}

	public virtual void ReviveFree()
	{
		// DoRevive runs one second later, but the free revive is counted at once.
		Invoke("DoRevive", 1);
		PlayerDataMgr.Instance().AddFreeReviveCount();
	}

	public virtual void RevivePay()
	{
		GameProcsCtl.Revive();
	}

	public virtual void DoRevive()
	{
		Hide();
		GameMgr.instance.GameRevive();
	}

	public virtual void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Main()
	{
	}
}
