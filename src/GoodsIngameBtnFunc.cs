/*
 * Uses a goods boost during play after hiding the tool bar. Clicks outside the Running state are
 * ignored.
 */
using UnityEngine;

public class GoodsIngameBtnFunc : MonoBehaviour {
	
	public string id;
	public GameUICtl mGameUICtl;
	
	public void OnGoodsIngameClick()
	{
		if(GameMgr.instance.gameState==GameState.Running)
		{
			mGameUICtl.EndShowGameToolUI();
			GameMgr.instance.BoostByGoods(id);
		}
	}
}
