/*
 * Evaluates a round's objectives against the round's counters. CheckObjective returns the first
 * unfinished objective whose threshold is now met, and FillRoundInfo copies each unfinished
 * objective's matching counter into curValue. Both dispatch on the same objective type constants,
 * and both log an unknown type as an error.
 */
using UnityEngine;

[System.Serializable()]
public class ObjectiveUtil{	
	/// <summary>
	/// Only the first objective met is returned, so several objectives met at once are reported one
	/// per call. CheckSingleObjective marks the returned objective finished, so the next call skips
	/// it. Returns null when no objective qualifies.
	/// </summary>
	public static ObjectiveVO CheckObjective(GameRoundInfo gameRoundInfo){
		foreach(ObjectiveVO objectiveVO in gameRoundInfo.objectiveList)
		{
			if(!objectiveVO.isFinished && CheckSingleObjective(gameRoundInfo , objectiveVO))
			{
				return objectiveVO;
			}
		}
		return null;
	}
	
	public static void FillRoundInfo( GameRoundInfo gameRoundInfo){
		foreach(ObjectiveVO objectiveVO in gameRoundInfo.objectiveList)
		{
			if(objectiveVO.isFinished)continue;
			int type = objectiveVO.type;
			if(type == DataConstant.OBJECTIVE_TYPE_DISTANCE)
			{
				objectiveVO.curValue = gameRoundInfo.distance ;
			}else if(type == DataConstant.OBJECTIVE_TYPE_COIN)
			{
				objectiveVO.curValue = gameRoundInfo.coinNum;
			}else if(type == DataConstant.OBJECTIVE_TYPE_SCORE)
			{
				objectiveVO.curValue = gameRoundInfo.GetScore();
			}else if(type == DataConstant.OBJECTIVE_TYPE_COLLECT_MAGNET)
			{
				objectiveVO.curValue = gameRoundInfo.maxMagnetSeqNum;
			}else if(type == DataConstant.OBJECTIVE_TYPE_COLLECT_RED)
			{
				objectiveVO.curValue = gameRoundInfo.maxInvinSeqNum;
			}else if(type == DataConstant.OBJECTIVE_TYPE_COLLECT_GREEN)
			{
				objectiveVO.curValue = gameRoundInfo.maxInvisSeqNum;
			}else if(type == DataConstant.OBJECTIVE_TYPE_SCORE_WO_POWERUP)
			{
				// Once any power-up has been used, -1 is stored, because CheckSingleObjective also
				// requires IsNoPowerUp for this type.
				if(gameRoundInfo.IsNoPowerUp()){
					objectiveVO.curValue = gameRoundInfo.GetScore();
				}else{
					objectiveVO.curValue = -1;
				}
			}else if(type == DataConstant.OBJECTIVE_TYPE_COIN_WO_MAGNET)
			{
				objectiveVO.curValue = gameRoundInfo.coinWithoutMagnetNum;
			}else if(type == DataConstant.OBJECTIVE_TYPE_DESTROY_BARRIER)
			{				
				objectiveVO.curValue = gameRoundInfo.barrierDestroyNum;
			}else if(type == DataConstant.OBJECTIVE_TYPE_THROUGH_BARRIER)
			{
				objectiveVO.curValue = gameRoundInfo.barrierThroughNum;
			}else if(type == DataConstant.OBJECTIVE_TYPE_USE_SPRINT)
			{
				objectiveVO.curValue = gameRoundInfo.boostNum;
			}else{
				// Unknown types leave curValue unchanged.
				Debug.LogError("fill sigle objective error , type:"+objectiveVO.type);
			}
		}
	}

	static bool CheckSingleObjective( GameRoundInfo roundInfo , ObjectiveVO objectiveVO){
		// param holds the threshold as text, and int.Parse throws if it is not an integer. Each
		// branch compares with >=, so reaching the threshold exactly counts. Example: a distance
		// of 500 against a param of 500 succeeds.
		int param = int.Parse(objectiveVO.param);
		bool ret = false;
		int type = objectiveVO.type;
		if(type == DataConstant.OBJECTIVE_TYPE_DISTANCE)
		{
			if(roundInfo.distance >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_COIN)
		{
			if(roundInfo.coinNum >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_SCORE)
		{
			if(roundInfo.GetScore() >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_COLLECT_MAGNET)
		{
			if(roundInfo.maxMagnetSeqNum >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_COLLECT_RED)
		{
			if(roundInfo.maxInvinSeqNum >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_COLLECT_GREEN)
		{
			if(roundInfo.maxInvisSeqNum >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_SCORE_WO_POWERUP)
		{
			if(roundInfo.GetScore() >= param && roundInfo.IsNoPowerUp()) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_COIN_WO_MAGNET)
		{
			if(roundInfo.coinWithoutMagnetNum >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_DESTROY_BARRIER)
		{
			if(roundInfo.barrierDestroyNum >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_THROUGH_BARRIER)
		{
			if(roundInfo.barrierThroughNum >= param) ret = true;
		}else if(type == DataConstant.OBJECTIVE_TYPE_USE_SPRINT)
		{
			if(roundInfo.boostNum >= param) ret = true;
		}else{
			Debug.LogError("check sigle objective error , type:"+objectiveVO.type);
		}
		// The finished flag is set as a side effect of checking, so an unknown type, which leaves
		// ret false, keeps the objective unfinished.
		objectiveVO.isFinished = ret;
		return ret;
	}
}
