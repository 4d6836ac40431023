using UnityEngine;

[System.Serializable]
public class ViewfbBtnFunc : MonoBehaviour
{
	#region VirtualFunc

	public virtual void OnViewScoreClick()
	{
		GameProcsCtl.ViewScore();	

        // Sets the cover view to the loading state after requesting the score view.
        GameUICtl.mCoverView = UIView.CoverViewFbLoading;
    }		

    #endregion
}
