/*
 * Holds the counters of one round and turns them into a score. GetScore multiplies distance by
 * Rule's distance rate and scoreMulti, then adds the settled barrier score. Destroyed barriers and
 * collected coins first gather in period counters, which the Settle methods fold into barrierScore
 * and coinNum.
 */
using UnityEngine;
using UnityScript.Lang;

// The counters of one round, read by GameMgr, ObjectiveUtil and PlayerDataMgr.
public class GameRoundInfo {
	public Array objectiveList = new Array();
	public int scoreMulti = 1;
	public int distance;
	public int coinNum;
	public int coinWithoutMagnetNum;
	public int periodCoinNum;
	public int magnetNum;
	public int invinNum;
	public int invisNum;
	public int barrierDestroyNum;
	public int periodDestroyNum;
	public int barrierThroughNum;
	public int boostNum;
	public int maxMagnetSeqNum;
	public int maxInvinSeqNum;
	public int maxInvisSeqNum;
	public bool hasNotifyHighestScore;

	int barrierScore;
	string lastGoodsId;
	int seqNum;

	public virtual int GetScore(){
		// The cast truncates before barrierScore is added: if the rate were 1.5 for distance 101
		// with scoreMulti 2, the product 303 would be added to barrierScore as is, while 1.25
		// would give 252.
		return (int)(distance * Rule.GetDistRate(distance) * scoreMulti) + barrierScore;
	}

	public virtual bool IsNoPowerUp(){
		return magnetNum == 0 && invinNum == 0 && invisNum == 0 && boostNum == 0;
	}

	// Counts the power-ups taken in a row with the same id and keeps each type's longest run.
	public virtual void AddGoods(string id){
		// The first call always starts at 1 because lastGoodsId begins null. Taking magnet,
		// magnet, invin, magnet gives runs 1, 2, 1, 1, so maxMagnetSeqNum becomes 2 and
		// maxInvinSeqNum 1. An unknown id still breaks the run but updates no maximum.
		seqNum = id == lastGoodsId ? seqNum + 1 : 1;
		lastGoodsId = id;
		if(id == DataConstant.GOODS_MAGNET) maxMagnetSeqNum = Mathf.Max(maxMagnetSeqNum, seqNum);
		else if(id == DataConstant.GOODS_INVIN) maxInvinSeqNum = Mathf.Max(maxInvinSeqNum, seqNum);
		else if(id == DataConstant.GOODS_INVIS) maxInvisSeqNum = Mathf.Max(maxInvisSeqNum, seqNum);
	}

	public virtual void SettleBarrierDestroyScore(){
		// Adds the period's destroyed barriers to the score, then clears the period count so they
		// are never counted twice.
		barrierScore += Rule.GetBarrierScore(periodDestroyNum, scoreMulti, GameMgr.instance.isBoostBeforeSettle);
		periodDestroyNum = 0;
	}

	public virtual void SettleCoinScore(){
		coinNum += periodCoinNum;
		periodCoinNum = 0;
	}
}
