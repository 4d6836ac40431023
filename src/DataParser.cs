using UnityEngine;
using System.Collections;
using UnityScript.Lang;

// Reads the game data file (Resources/gamedata.json) into VOs and merges the saved player data into them.
public class DataParser {
	static DataParser instance;
	public Array objectiveList = new Array();
	public Array upgradeList = new Array();
	public Array goodsList = new Array();
	// Filled by PlayerDataMgr.updateGameData; Parse leaves it alone.
	public Array payList = new Array();

	class GameData {
		public ObjectiveVO[] objectives;
		public UpgradeVO[] upgrades;
		public GoodsVO[] goods;
	}

	public static DataParser Instance(){
		if(instance==null)
			instance = new DataParser();
		return instance;
	}

	// Every call builds fresh VOs, so levels, counts and flags start from the file again.
	public virtual void Parse(){
		TextAsset asset = Resources.Load("gamedata") as TextAsset;
		GameData data = JsonMapper.ToObject<GameData>(asset.text);
		objectiveList = new Array();
		upgradeList = new Array();
		goodsList = new Array();
		foreach(ObjectiveVO vo in data.objectives) objectiveList.Add(vo);
		foreach(UpgradeVO vo in data.upgrades) upgradeList.Add(vo);
		foreach(GoodsVO vo in data.goods) goodsList.Add(vo);
	}

	// Saved ids and map values may come back from LitJson as JsonData, so they are read through their text.
	public virtual void MergePlayerData(PlayerData playerData){
		foreach(ObjectiveVO vo in objectiveList){
			vo.isFinished = HasId(playerData.objectiveIdList, vo.id);
			vo.isNew = HasId(playerData.newObjectiveIdList, vo.id);
		}
		foreach(DictionaryEntry en in playerData.upgradeMap)
			GetUpgradeVO(en.Key.ToString()).level = int.Parse(en.Value.ToString());
		foreach(DictionaryEntry en in playerData.goodsMap)
			GetGoodsVO(en.Key.ToString()).count = int.Parse(en.Value.ToString());
		// The maps hold every id, a new player's too: PlayerDataMgr.GetBuyAbleCount walks them.
		foreach(UpgradeVO vo in upgradeList) playerData.upgradeMap[vo.id] = vo.level;
		foreach(GoodsVO vo in goodsList) playerData.goodsMap[vo.id] = vo.count;
	}

	public virtual PlayerData GenPlayerData(){
		PlayerData playerData = new PlayerData();
		foreach(ObjectiveVO vo in objectiveList){
			if(vo.isFinished) playerData.objectiveIdList.Add(vo.id);
			if(vo.isNew) playerData.newObjectiveIdList.Add(vo.id);
		}
		foreach(UpgradeVO vo in upgradeList) playerData.upgradeMap[vo.id] = vo.level;
		foreach(GoodsVO vo in goodsList) playerData.goodsMap[vo.id] = vo.count;
		return playerData;
	}

	public virtual UpgradeVO GetUpgradeVO(string id){
		foreach(UpgradeVO vo in upgradeList)
			if(vo.id == id) return vo;
		return null;
	}

	public virtual GoodsVO GetGoodsVO(string id){
		foreach(GoodsVO vo in goodsList)
			if(vo.id == id) return vo;
		return null;
	}

	static bool HasId(Array list, string id){
		foreach(object item in list)
			if(item.ToString() == id) return true;
		return false;
	}
}
