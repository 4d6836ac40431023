/*
 * Drives a sliding leaderboard panel and a loading or share-failure overlay around a score
 * submission. A submission begins with SubmitStartLoading. The reply string reaches
 * UpdateScoreList, which parses it, fills the player's own row, moves the cover view from its
 * loading state to the panel state, and builds rows 25 at a time. Failure and cancel paths return
 * the view to the rank or over screen instead. cancelSubmit and isInSubmitLoading are shared by
 * these paths so that outcomes arriving after a cancel are skipped.
 */
using UnityEngine;
using System;
[System.Serializable]
public class UIFacebookCtl : MonoBehaviour
{
	public GameUICtl mGameUICtl;
	public GameObject UIFacobook;
	public PanelMove PanelFacobook;
	/// <summary>
	/// This is a pool of up to 300 row objects. Slots 0 and 1 are the scene's own items, and the
	/// rest are cloned on demand and kept for reuse.
	/// </summary>
	GameObject[] mFbUIItems;
	public GameObject mFbGrid;
	public GameObject mFbItem0;
	public GameObject mFbItemTemp;
	public GameObject mFbMEItem;
	public GameObject mShowMoreItem;
	public UIOverBoardCtl mUIOverBoardCtl;
	public UIRankBoardCtl mRankBoardCtl;
	public GameObject[] mInvis;
	public GameObject submitObj;
	float submitTimeTemp;
	bool isInSubmitLoading;
	/// <summary>
	/// This is set to 1 while a load is in flight and reaches 2 once it is finished or cancelled.
	/// Later outcomes check it and bail out.
	/// </summary>
	int cancelSubmit;
	/// <summary>
	/// Counts the rows already shown, and the next AddFbItems call continues from here.
	/// </summary>
	int curShowItemNum;
	/// <summary>
	/// Holds the "data" array from the last reply, and it must be set before InitFbArray or
	/// AddFbItems runs.
	/// </summary>
	JsonData leaderBoardData;
	public virtual void ResetPos()
	{
		PanelFacobook.ResetStartPos();
	}

	public virtual void SetActive(bool show)
	{
		UIFacobook.SetActiveRecursively(show);
	}

	public virtual void ShowFacebook(float delay)
	{
		SetActive(true);
		InitInvisFacebookBtnShadow();
		PanelFacobook.MoveForward(delay);
	}

	public virtual void EndShowFacebook(float delay)
	{
		PanelFacobook.MoveBack(delay);
	}

	public virtual void PanelFacobookShow()
	{
		// This acts only from one of the two loading views. It hides the board behind the panel,
		// then slides the panel in after 0.4 seconds.
		if (GameUICtl.mCoverView == UIView.OverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.OverViewFb;
			mUIOverBoardCtl.EndShowBoard(0);
			ShowFacebook(0.4f);
		}
		else
		{
			if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
			{
				GameUICtl.mCoverView = UIView.CoverViewFb;
				mRankBoardCtl.EndShowRank();
				ShowFacebook(0.4f);
			}
		}
	}

	public virtual void PanelFacobookEndShow()
	{
		// This reverses PanelFacobookShow, putting back the rank view or the over board that the
		// panel replaced.
		if (GameUICtl.mCoverView == UIView.CoverViewFb)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
			EndShowFacebook(0f);
			mRankBoardCtl.ShowRank();
		}
		else
		{
			if (GameUICtl.mCoverView == UIView.OverViewFb)
			{
				GameUICtl.mCoverView = UIView.OverViewIfo;
				EndShowFacebook(0f);
				mUIOverBoardCtl.ShowBoard(0.4f);
			}
		}
	}

	void InitInvisFacebookBtnShadow()
	{
		int i;
		for (i = 0; i < mInvis.Length; i++)
		{
			mInvis[i].SetActiveRecursively(false);
		}
	}

	void InitFbArray()
	{
		// The array is created once, so later calls reuse earlier clones and restart from row 0.
		if (mFbUIItems == null)
		{
			mFbUIItems = new GameObject[300];
			mFbUIItems[0] = mFbItem0;
			mFbUIItems[1] = mFbItemTemp;
		}
		curShowItemNum = 0;
		AddFbItems();
	}

	public virtual void AddFbItems()
	{
		int maxShowItemNum;
		maxShowItemNum = curShowItemNum + 25;
		// Each call adds up to 25 rows. For example, with 60 entries the calls show 25, then 50,
		// then 60, and on the third call the show-more item is hidden.
		if (maxShowItemNum >= leaderBoardData.Count)
		{
			maxShowItemNum = leaderBoardData.Count;
			mShowMoreItem.SetActiveRecursively(false);
		}
		else
		{
			mShowMoreItem.SetActiveRecursively(true);
		}
		if (leaderBoardData.Count == 1)
		{
			mFbUIItems[1].SetActiveRecursively(false);
		}
		GameObject obj;
		int i;
		obj = null;
		// The loop runs to slot 299 so that rows past the new end are hidden, for example after a
		// longer list was shown before. Entries beyond 300 are never shown.
		for (i = curShowItemNum; i < 300; i++)
		{
			if (i < maxShowItemNum)
			{
				if (mFbUIItems[i] == null)
				{
					// A clone copies the template's scale and position, and UIGrid.Reposition lays
					// it out afterwards.
					obj = (GameObject)Instantiate(mFbItemTemp);
					obj.name = "ItemFB" + FixName(i + 1);
					obj.transform.parent = mFbGrid.transform;
					obj.transform.localScale = mFbItemTemp.transform.localScale;
					obj.transform.localPosition = mFbItemTemp.transform.localPosition;
					mFbUIItems[i] = obj;
				}
				mFbUIItems[i].SetActiveRecursively(true);
				UpdateOneItem(leaderBoardData[i], i);
			}
			else
			{
				if (mFbUIItems[i] != null)
				{
					mFbUIItems[i].SetActiveRecursively(false);
				}
			}
		}
		mFbGrid.GetComponent<UIGrid>().Reposition();
		curShowItemNum = maxShowItemNum;
	}

	void UpdateOneItem(JsonData data, int i)
	{
		UILabel scoreLabel = mFbUIItems[i].transform.FindChild("UILabel-score").GetComponent<UILabel>();
		Color scoreColor = scoreLabel.color;
		// The first three ranks get one fixed score color and all others get another, which is the
		// same rule used for the ME row.
		if (i < 3)
		{
			scoreColor.r = 0.9882353f;
			scoreColor.g = 0.8156863f;
			scoreColor.b = 0.15294118f;
		}
		else
		{
			scoreColor.r = 0.09411765f;
			scoreColor.g = 0.81960785f;
			scoreColor.b = 1f;
		}
		scoreLabel.color = scoreColor;
		mFbUIItems[i].transform.FindChild("UILabel-index").GetComponent<UILabel>().text = (i + 1) + ".";
		mFbUIItems[i].transform.FindChild("UILabel-name").GetComponent<UILabel>().text = data["user"]["name"].ToString();
		mFbUIItems[i].transform.FindChild("UILabel-score").GetComponent<UILabel>().text = data["score"].ToString();
	}

	/// <summary>
	/// Left-pads the number with zeros to nine digits, so 12 becomes "000000012".
	/// </summary>
	string FixName(int index)
	{
		string str;
		int length;
		int temp;
		str = string.Empty;
		length = 0;
		temp = index;
		if (temp == 0)
		{
			length = 1;
		}
		else
		{
			// Counts the decimal digits by dividing by 10 until zero, so 300 gives 3.
			for (;temp != 0; length++)
			{
				temp = temp / 10;
			}
		}
		// This gives the number of zeros to add: 9 − 2 = 7 for 42.
		length = 9 - length;
		for (;length != 0; str = str + "0")
		{
			length--;
		}
		str = str + string.Empty + index;
		return str;
	}

	public virtual void SubmitStartLoading()
	{
		// Marks a submission as in flight so that the failure and end paths will act on it.
		cancelSubmit = 1;
		submitTimeTemp = 0;
		isInSubmitLoading = true;
		ShowLoading();
	}

	public virtual System.Collections.IEnumerator SubmitFail()
	{
		// A value of 2 means the load was already cancelled or ended, so the failure is not shown.
		if (cancelSubmit == 2)
		{
			yield break;
		}
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else
		{
			if (GameUICtl.mCoverView == UIView.OverViewFbLoading)
			{
				GameUICtl.mCoverView = UIView.OverViewIfo;
			}
		}
		isInSubmitLoading = false;
		submitObj.SetActiveRecursively(false);
		// Deactivating recursively and then reactivating only the root leaves the children hidden,
		// so only the "sharefail" child is made visible, for 0.8 seconds.
		submitObj.active = true;
		submitObj.transform.FindChild("sharefail").gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.8f);
		submitObj.SetActiveRecursively(false);
	}

	public virtual void CancelSubmit()
	{
		// This moves 1 to 2, so a pending SubmitFail or EndShowLoading will skip.
		cancelSubmit++;
		isInSubmitLoading = false;
		submitObj.SetActiveRecursively(false);
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else
		{
			if (GameUICtl.mCoverView == UIView.OverViewFbLoading)
			{
				GameUICtl.mCoverView = UIView.OverViewIfo;
			}
		}
	}

	public virtual void UpdateScoreList(string str)
	{
		int i;
		// Replies that arrive after a cancel, or a second reply, are ignored.
		if (!isInSubmitLoading)
		{
			return;
		}
		isInSubmitLoading = false;
		string[] mess;
		// The reply is "json#id". mess[0] holds a "data" array of entries with user.id, user.name
		// and score, and mess[1] is the player's id that is matched below.
		mess = str.Split('#');
		leaderBoardData = JsonMapper.ToObject(mess[0])["data"];
		// This moves 1 to 2, so a later SubmitFail, EndShowLoading or CancelShare skips.
		cancelSubmit++;
		for (i = 0; i < leaderBoardData.Count; i++)
		{
			if (leaderBoardData[i]["user"]["id"].ToString().Equals(mess[1]))
			{
				UILabel scoreLabel = mFbMEItem.transform.FindChild("UILabel-score").GetComponent<UILabel>();
				Color scoreColor = scoreLabel.color;
				if (i < 3)
				{
					scoreColor.r = 0.9882353f;
					scoreColor.g = 0.8156863f;
					scoreColor.b = 0.15294118f;
				}
				else
				{
					scoreColor.r = 0.09411765f;
					scoreColor.g = 0.81960785f;
					scoreColor.b = 1f;
				}
				scoreLabel.color = scoreColor;
				mFbMEItem.transform.FindChild("UILabel-index").GetComponent<UILabel>().text = (i + 1) + ".";
				mFbMEItem.transform.FindChild("UILabel-name").GetComponent<UILabel>().text = "ME";
				mFbMEItem.transform.FindChild("UILabel-score").GetComponent<UILabel>().text = leaderBoardData[i]["score"].ToString();
				break;
			}
		}
		submitObj.SetActiveRecursively(false);
		// The view switches first, then InitFbArray builds rows from the leaderBoardData just
		// parsed.
		PanelFacobookShow();
		InitFbArray();
	}

	public virtual void ShowLoading()
	{
		// Rearms the outcome guard, since the overlay is showing a fresh load.
		cancelSubmit = 1;
		submitObj.SetActiveRecursively(false);
		submitObj.active = true;
		submitObj.transform.FindChild("loading").gameObject.SetActiveRecursively(true);
	}

	public virtual System.Collections.IEnumerator EndShowLoading(string desc)
	{
		if (cancelSubmit == 2)
		{
			Debug.Log("EndShowLoading 1111");
			yield break;
		}
		// Marks the load as ended so that repeated calls do nothing.
		cancelSubmit = 2;
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else
		{
			if (GameUICtl.mCoverView == UIView.OverViewFbLoading)
			{
				GameUICtl.mCoverView = UIView.OverViewIfo;
			}
		}
		// An empty or null description just hides the overlay. Otherwise the text is shown in
		// "sharefail" for 0.8 seconds.
		if (desc == null || desc.Equals(string.Empty))
		{
			submitObj.SetActiveRecursively(false);
		}
		else
		{
			submitObj.SetActiveRecursively(false);
			submitObj.active = true;
			submitObj.transform.FindChild("sharefail").gameObject.SetActiveRecursively(true);
			submitObj.transform.FindChild("sharefail/UILabel-desc").GetComponent<UILabel>().text = string.Empty + desc;
			yield return new WaitForSeconds(0.8f);
			submitObj.SetActiveRecursively(false);
		}
	}

	public virtual void CancelShare()
	{
		if (cancelSubmit == 2)
		{
			return;
		}
		cancelSubmit = 2;
		isInSubmitLoading = false;
		submitObj.SetActiveRecursively(false);
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else
		{
			if (GameUICtl.mCoverView == UIView.OverViewFbLoading)
			{
				GameUICtl.mCoverView = UIView.OverViewIfo;
			}
		}
	}

	public virtual void Main()
	{
	}
}
