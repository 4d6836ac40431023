using UnityEngine;

[System.Serializable]
public class ViewfbBtnFunc : MonoBehaviour
{
	#region VirtualFunc

	public virtual void OnViewScoreClick()
	{
		GameProcsCtl.ViewScore();	

        // Sets the loading view of the board it was pressed on: the over board's, else the cover's.
        GameUICtl.mCoverView = GameUICtl.mCoverView == UIView.OverViewIfo ? UIView.OverViewFbLoading : UIView.CoverViewFbLoading;
    }		

    #endregion
}
