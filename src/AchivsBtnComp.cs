/*
 * Finishes the objective with this id, then refreshes the rank board's achievements.
 */
using UnityEngine;

public class AchivsBtnComp : MonoBehaviour {

	public string id;
	public UIRankBoardCtl mUiRankBoard;

	public void compAchivs()
	{
		PlayerDataMgr.Instance().FinishObjective(id);
		mUiRankBoard.InitAchivs();
	}
}
