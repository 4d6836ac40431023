/*
 * Player state that PlayerDataMgr saves as JSON: totals, records, sound and music as 0 or 1, daily
 * free-use counters with their timestamps, and the objective, upgrade and goods collections.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable()]
public class PlayerData {
	public int coinCount;
	public int gameCount;
	public int highestScore;
	public int longestRun;
	public int mostCoins;
	public int sound = 1;
	public int music = 1;
	public int freeReviveCount;
	public int freeCrystalCount;
	public int lastFreeReviveTime;
	public int lastFreeCrystalTime;
	public int newPlayer = 1;
	public Array objectiveIdList = new Array();
	public Array newObjectiveIdList = new Array();
	public Hashtable upgradeMap = new Hashtable();
	public Hashtable goodsMap = new Hashtable();
}
