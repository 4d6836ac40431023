/*
 * A lazily created singleton that owns the player's saved state and the parsed game tables.
 * Construction parses the tables, rebuilds the coin-pack list, then either loads the saved JSON
 * from PlayerPrefs or creates fresh data with the first unfinished objectives recorded as new. It
 * then merges the player data into the parser. Mutators change playerData or the parser's value
 * objects and then call Save, which rebuilds a PlayerData from the parser and copies the scalar
 * fields over before writing JSON.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using SimpleJSON;
using UnityScript.Lang;

[System.Serializable()]
public class PlayerDataMgr {
	static string KEY = "playerdata";
	static PlayerDataMgr instance;
	public static int MAX_OBJECTIVE_COUNT = 3;
	public PlayerData playerData;
	public DataParser dataParser;
	
	public static PlayerDataMgr Instance(){
		if(instance==null)
			instance = new PlayerDataMgr();
		return instance;
	}
	
	public PlayerDataMgr () {
		dataParser = DataParser.Instance();
		dataParser.Parse();
		updateGameData();
		if(PlayerPrefs.HasKey(KEY)){
			string str = PlayerPrefs.GetString(KEY);
			playerData =  JsonMapper.ToObject<PlayerData>(str);
		}else{
			playerData = new PlayerData();
			// A first-time player gets up to MAX_OBJECTIVE_COUNT (3) objectives marked as new,
			// taken as the earliest unfinished ones in list order.
			Array oblist = GetUnfinishedObjectives( MAX_OBJECTIVE_COUNT );
			foreach(ObjectiveVO obVO in oblist){
				playerData.newObjectiveIdList.Add(obVO.id);
			}
		}
		
		// This runs after playerData is set on both branches, so the parser receives either the
		// loaded record or the fresh one.
		dataParser.MergePlayerData(playerData);
		// With openMoney on, every construction, including the one in Clear, adds ten million
		// coins and saves.
		if(GameMgr.instance.openMoney)
			AddCoin(10000000);
	}

	public virtual void updateGameData(){
		string packageInfo=
			"[{\"id\":\"xrunner1\", " +
			"\"price\":1, " +
			"\"coin\":3000}," +
			"{\"id\":\"xrunner2\", " +
			"\"price\":5, " +
			"\"coin\":16000}," +
			"{\"id\":\"xrunner5\", " +
			"\"price\":10, " +
			"\"coin\":40000}]"
			;

		if(Application.platform == RuntimePlatform.Android )
		{
			GameConnectEclipseCtl.GetPurchaseConfig();

		}
		Debug.Log("info=" + packageInfo);
		// Clearing first keeps repeated calls from duplicating the packs.
		dataParser.payList.Clear();
		
		var N = SimpleJSON.JSONNode.Parse(packageInfo);
		// Reads exactly three entries, matching the three packs in packageInfo. SimpleJSON
		// converts price and coin to strings on assignment.
		for(int i=0;i<3;i++){
			PayVO payVO = new PayVO();
			payVO.id = N[i]["id"];
			payVO.price = N[i]["price"];
			payVO.coin = N[i]["coin"];
			dataParser.payList.Add(payVO);
		}
	}

	
	public virtual Array GetObjectiveList(){
		return dataParser.objectiveList;
	}
	
	public virtual Array GetUnfinishedObjectives(int count){
		Array ret = new Array();
		// Walks the list in order and stops once count unfinished entries are collected. The
		// result is therefore the earliest unfinished objectives, and it is shorter when fewer
		// remain.
		int sum = GetObjectiveList().length;
		for(int i = 0 ; i < sum ; i++ )
		{
			ObjectiveVO objectiveVO = (ObjectiveVO)GetObjectiveList()[i];
			if(!objectiveVO.isFinished)
			{
				ret.Add(objectiveVO);
				if(ret.length >= count) break;
			}
		}
		return ret;
	}
	
	public virtual int GetFinishedObjectiveCount(){
		int ct = 0;
		foreach(ObjectiveVO objectiveVO in GetObjectiveList())
		{
			if(objectiveVO.isFinished) ct ++;
		}
		return ct;
	}
	public virtual Array GetUpgradeList(){
		return dataParser.upgradeList;
	}
	public virtual Array GetGoodsList(){
		return dataParser.goodsList;
	}
	public virtual Array GetPayList(){
		return dataParser.payList;
	}
	public virtual int GetCoinCount(){
		return playerData.coinCount;
	}
	public virtual int GetHighestScore(){
		return playerData.highestScore;
	}
	public virtual int GetMostCoins(){
		return playerData.mostCoins;
	}
	public virtual int GetLongestRun(){
		return playerData.longestRun;
	}
	public virtual bool IsNewPlayer(){
		return playerData.newPlayer>0;
	}
	public virtual void GuideOver(){
		playerData.newPlayer = 0;
		Save();
	}
	public virtual void ChangeSoundMusic(bool sound , bool music){
		playerData.music = !music?0:1;
		playerData.sound = !sound?0:1;
		Save();
	}
	public virtual Vector2 GetSoundMusic(){
		return new Vector2(playerData.sound,playerData.music);
	}
	public virtual void FinishObjective(string id){
		if(GameMgr.instance.openObjective)
		{
			foreach(ObjectiveVO objectiveVO in GetObjectiveList())
			{
				if(objectiveVO.isFinished)continue;
				// Every unfinished objective with this id is marked. When objectives are disabled,
				// nothing changes and nothing is saved.
				if(objectiveVO.id.Equals(id)){
					objectiveVO.isFinished = true;
				}
			}
			Save();
		}
	}
	public virtual bool Upgrade(string id){
		UpgradeVO upgradeVO = dataParser.GetUpgradeVO(id);
		int maxLevel = upgradeVO.maxLevel;
		// The cost is for level+1. When coins are short, nothing changes or saves. Example: a
		// magnet upgrade at level 2 costs GetUpgradeCoin at level 3, which is 2100.
		if(upgradeVO.level >= maxLevel){
			Debug.LogError("level reach max !"+" max: "+maxLevel+", cur:"+upgradeVO.level);
			return false;
		}else{
			int cost = Rule.GetUpgradeCoin(id,upgradeVO.level+1);
			if(GetCoinCount()<cost)return false;
			playerData.coinCount-=cost;
			upgradeVO.level++;
			Save();
			return true;
		}
	}
	public virtual bool BuyGoods(string id){
		GoodsVO goodsVO = dataParser.GetGoodsVO(id);
		// GetGoodsById reads the same parser lookup as goodsVO, so this price is goodsVO's price.
		int price = PlayerDataMgr.Instance().GetGoodsById(id).price;
		if(GetCoinCount()<price)return false;
		playerData.coinCount-=price;
		goodsVO.count++;
		Save();
		return true;
	}
	public virtual void AddCoin(int count){
		playerData.coinCount+=count;
		Save();
	}
	public virtual void UpdateAfterRound(GameRoundInfo roundInfo){
		// Coins from the round add to the balance, while the records keep the larger of the old
		// and new values. All isNew flags and the saved list of new ids are then cleared before
		// replacements are chosen.
		playerData.coinCount+=roundInfo.coinNum;
		playerData.gameCount++;
		playerData.mostCoins = Mathf.Max(playerData.mostCoins , roundInfo.coinNum);
		playerData.longestRun = Mathf.Max(playerData.longestRun , roundInfo.distance);
		playerData.highestScore = Mathf.Max(playerData.highestScore , roundInfo.GetScore());
		Array objectiveList = GetObjectiveList();
		for(int i = 0 ; i < objectiveList.length ; i ++)
		{
			ObjectiveVO objectiveVO = (ObjectiveVO)objectiveList[i];
			objectiveVO.isNew = false;
		}
		playerData.newObjectiveIdList.Clear();
		int newlyFinished = 0;
		int totalObjectiveCount = roundInfo.objectiveList.length;
		foreach(ObjectiveVO objectiveVO in roundInfo.objectiveList)
		{
			if(objectiveVO.isFinished) newlyFinished++;
		}
		Array unfinishedObjectives = GetUnfinishedObjectives(MAX_OBJECTIVE_COUNT);
		// Unfinished objectives still sit in list order, so the replacements are those past the
		// ones kept. Example: 3 in the round, 1 finished: totalObjectiveCount - newlyFinished + i =
		// 3 and index 2 is marked, the third of the still-unfinished.
		for(int i = 1 ; i <= newlyFinished ; i ++)
		{
			// When too few unfinished objectives remain, this check skips the slot instead of
			// indexing past the end.
			if(unfinishedObjectives.length >= totalObjectiveCount - newlyFinished + i)
			{
				ObjectiveVO objectiveVO = (ObjectiveVO)unfinishedObjectives[totalObjectiveCount-newlyFinished+i-1];
				objectiveVO.isNew = true;
				playerData.newObjectiveIdList.Add(objectiveVO.id);
			}
		}
		Save();
	}
	public virtual int GetBuyAbleCount(){
		int ret = 0;
		// Each upgrade and each good is judged against the full current balance on its own, so the
		// count is not a combined budget. Upgrades already at maxLevel are excluded.
		foreach(DictionaryEntry en in playerData.upgradeMap){
			string id = en.Key.ToString();
			UpgradeVO upgradeVO = dataParser.GetUpgradeVO(id);
			int maxLevel = upgradeVO.maxLevel;
			if(upgradeVO.level<maxLevel && playerData.coinCount>=Rule.GetUpgradeCoin(id,upgradeVO.level+1))
				ret++;
		}
		foreach(DictionaryEntry en in playerData.goodsMap){
			string id = en.Key as string;
			GoodsVO goodsVO = dataParser.GetGoodsVO(id);
			if(playerData.coinCount>=goodsVO.price)
				ret++;
		}
		return ret;
	}
	public virtual void Clear(){
		// Deletes every PlayerPrefs key, not only KEY, then builds a new singleton. References to
		// the old instance are not updated.
		PlayerPrefs.DeleteAll();
		instance = new PlayerDataMgr();
	}
	public virtual GoodsVO GetGoodsById(string id){
		return dataParser.GetGoodsVO(id);
	}
	public virtual int GetUpgradeLevel(string id){
		return dataParser.GetUpgradeVO(id).level;
	}
	public virtual void UseGoods(string id){
		GoodsVO goodsVO = dataParser.GetGoodsVO(id);
		// The count never goes below zero, but Save runs even when nothing was used.
		if(goodsVO.count>0)goodsVO.count--;
		Save();
	}
	public virtual int GetCoinMulti(float distance){
		int level = GetUpgradeLevel(DataConstant.UPGRADE_COIN_VALUE);
		// Searches from the current level down for the highest tier whose distance is reached.
		// Example: level 3 at distance 5000 fails tier 3 (6000) and returns tier 2's multiplier,
		// 3. Tier 0 needs a distance of 0, so only a negative distance reaches the error.
		for(int i = level ; i >= 0 ; i--)
		{
			Vector2 info = Rule.GetMultiCoinInfo(i);
			if(distance >= info.x){
				return (int)info.y;
			}
		}
		Debug.LogError("can't find coin multi");
		return 0;
	}

	public virtual bool IsBirdPeriod()
	{
		// True while fewer than three rounds have been counted by UpdateAfterRound.
		return playerData.gameCount < 3;
	}

	public virtual int GetFreeReviveCount()
	{		
		// int.MaxValue is returned until TimeHelper is initialized. A stored time from a different
		// day resets the counter and saves, so the count applies per day.
		if(!TimeHelper.IsInited())
			return int.MaxValue;

		if(TimeHelper.IsDifferentDay(TimeHelper.GetTime(), playerData.lastFreeReviveTime))
		{
			playerData.freeReviveCount = 0;
			playerData.lastFreeReviveTime = 0;
			Save();
		}

		return playerData.freeReviveCount;
	}

	public virtual int GetFreeCrystalCount()
	{		
		if(!TimeHelper.IsInited())
			return int.MaxValue;

		if(TimeHelper.IsDifferentDay(TimeHelper.GetTime(), playerData.lastFreeCrystalTime))
		{
			playerData.freeCrystalCount = 0;
			playerData.lastFreeCrystalTime = 0;
			Save();
		}

		return playerData.freeCrystalCount;
	}

	public virtual void AddFreeReviveCount()
	{
		playerData.freeReviveCount ++;
		// Stamps the current time, so the daily reset in GetFreeReviveCount measures from the
		// latest use.
		playerData.lastFreeReviveTime = TimeHelper.GetTime();
		Save();
	}

	public virtual void AddFreeCrystalCount()
	{
		playerData.freeCrystalCount ++;
		playerData.lastFreeCrystalTime = TimeHelper.GetTime();
		Save();
	}

	public virtual void ResetFreeCrystalCount()
	{
		playerData.freeCrystalCount = 0;
		playerData.lastFreeCrystalTime = 0;
		Save();
	}

	void Save(){
		// Starting from the parser's generated record means the objective, upgrade and goods
		// collections come from the parser. Scalar fields are then copied from playerData, so a
		// new scalar field in PlayerData is saved only if it is copied here.
		PlayerData data = dataParser.GenPlayerData();
		data.coinCount = playerData.coinCount;
		data.gameCount = playerData.gameCount;
		data.highestScore = playerData.highestScore;
		data.longestRun = playerData.longestRun;
		data.mostCoins = playerData.mostCoins;
		data.newPlayer = playerData.newPlayer;
		data.freeReviveCount = playerData.freeReviveCount;
		data.freeCrystalCount = playerData.freeCrystalCount;
		data.lastFreeReviveTime = playerData.lastFreeReviveTime;
		data.lastFreeCrystalTime = playerData.lastFreeCrystalTime;
		data.sound = playerData.sound;
		data.music = playerData.music;
		string ret = JsonMapper.ToJson(data);
		Debug.Log("save data: " + ret);
		PlayerPrefs.SetString(KEY , ret);
		PlayerPrefs.Save();
	}
	
	
}
