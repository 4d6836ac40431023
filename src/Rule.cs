/*
 * Stateless formulas for upgrade costs, upgrade effects, coin multiplier tiers, barrier scoring
 * and a distance rate. Unknown upgrade ids give a cost of 0, and an unknown effect id is logged
 * and also gives 0.
 */
using UnityEngine;

[System.Serializable()]
public class Rule {
	public static int GetUpgradeCoin(string id, int level){
		if(id==DataConstant.UPGRADE_MEGA_COIN ||
			id==DataConstant.UPGRADE_MAGNET ||
			id==DataConstant.UPGRADE_INVIS){
			int ret = 0;
			// Cost grows with the square of the target level, with steeper tiers above 5 and above
			// 15. Example: level 3 costs 100*9+400*3 = 2100, and level 6 costs 150*36+500*6 =
			// 8400.
			if(level<=5)
				ret = 100*level*level+400*level;
			else if(level<=15)
				ret = 150*level*level+500*level;
			else
				ret = 200*level*level+800*level;
			return ret;
		}else if(id==DataConstant.UPGRADE_INVIN){
			return level>5?(level>10?800*level*level+800*level:600*level*level+600*level):500*level*level+500*level;
		}else if(id==DataConstant.UPGRADE_COIN_VALUE){
			return 
				level==1?2000:
					(level==2?10000:
					 (level==3?50000:
					  (level==4?80000:
					   100000
					   )));
		}
		return 0;
	}
	public static float GetUpgradeEffect(string id, int level){
		if(id==DataConstant.UPGRADE_MEGA_COIN)
			return level==0? 20 : (level*25);
		else if(id==DataConstant.UPGRADE_MAGNET)
			return level*1+10;
		else if(id==DataConstant.UPGRADE_INVIS)
			return level*1+8;
		else if(id==DataConstant.UPGRADE_INVIN)
			return level*1+6;
		else if(id==DataConstant.UPGRADE_COIN_VALUE)
			return level*3000;
		Debug.LogError("upgrade effect id error : " + id);
		return 0;
	}
	public static Vector2 GetMultiCoinInfo(int level){
		// Level n needs a distance of 2000*n and gives a multiplier of n+1. Example: level 2 gives
		// ×3 from 4000.
		int distance = 2000*level;
		int coinMulti = (level+1);
		return new Vector2(distance,coinMulti);
	}
	public static int GetBarrierScore( int num , int multi , bool isBoost){
		// Boosting cuts the barrier score to a fifth, truncated. Example: 2 barriers at multi 1
		// give 12, or 2 when boosting.
		float usePowerUp = isBoost?0.2f:1.0f;
		return (int)(multi * (num*num*3) * usePowerUp );
	}

	public static float GetDistRate(float dist){
		return 1 + dist/4000;
	}
}
