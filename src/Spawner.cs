/*
 * Object pool keyed by prefab or by name. Spawn hands out an idle CacheItem for the key or creates
 * and registers a new one. DestroyWithActive takes objects back without destroying them: it marks
 * the item idle, reparents it under SpawnerCache and moves it far away. cacheMap groups items per
 * key for reuse, and cacheItemList holds every item for lookup and Reset.
 */
using UnityEngine;

public class CacheItem{
	public bool isIdle = true;
	public GameObject gameObject;
	
	public CacheItem(GameObject gameObject){
		this.gameObject = gameObject;
		this.isIdle = true;
	}
}

public class Spawner{
	private int PREFAB_INIT_SIZE = 10;

	static private Spawner instance;
	private Transform spawnerCache;
	
	private System.Collections.Hashtable cacheMap = new System.Collections.Hashtable();
	private UnityScript.Lang.Array cacheItemList = new UnityScript.Lang.Array();
	public Spawner()
	{
	
	}
	
	public static Spawner Instance()
	{
		// Created lazily on first use; one pool is shared by all callers.
		if(instance==null) instance = new Spawner();
		return instance;
	}
	
	public virtual void InitSize(GameObject prefab,int size)
	{
		UnityScript.Lang.Array list = new UnityScript.Lang.Array();
		int i;
		// All objects are spawned before any is returned, so each spawn creates a new instance and
		// the pool ends with size idle items. Returning each inside one loop would reuse a single
		// object.
		for(i=1;i<=size;i++)
		{
			list.Add(SpawnByPrefab(prefab));
		}
		
		for(i=1;i<=size;i++)
		{
			Destroy((GameObject)list[i-1]);
		}
	}
	
	public virtual GameObject SpawnByPrefab(GameObject prefab)
	{
		return Spawn(prefab,TYPE_PREFAB);
	}
	
	public virtual GameObject SpawnByName(string name)
	{
		return Spawn(name,TYPE_NAME);
	}
	
	public virtual void Reset()
	{
		// Sends every item back to the pool, including items that are already idle.
		int length = cacheItemList.length;
		for(int i=length-1;i>=0;i--)
		{
			CacheItem item = (CacheItem)cacheItemList[i];
			Destroy(item.gameObject);
		}
	}
	
	
	static private int TYPE_PREFAB = 1;
	static private int TYPE_NAME = 2;
	
	private GameObject Spawn(object key,int type)
	{
		// The Hashtable indexer gives null for an unknown key, which leads to an empty list being
		// created.
		UnityScript.Lang.Array list = cacheMap[key] as UnityScript.Lang.Array;
		
		if(list==null)
		{
			list = new UnityScript.Lang.Array();
			cacheMap.Add(key,list);
		}
		
		foreach(CacheItem item in list)
		{
			if(item.isIdle)
			{
				item.isIdle = false;
				item.gameObject.SetActiveRecursively(true);
				return item.gameObject;
			}
		}
		
		GameObject target = null;
		
		if(type == TYPE_PREFAB)
		{
			GameObject prefab = key as GameObject;
			target = Object.Instantiate(prefab) as GameObject;
			// Instances are numbered by position in the list: the third instance of a prefab named
			// Coin is called Coin3.
			target.name = prefab.name + (list.length+1);
		}
		else if(type == TYPE_NAME)
		{
			target = new GameObject(key + (list.length+1).ToString());
		}

		CacheItem newItem = new CacheItem(target);
		newItem.isIdle = false;
		list.Add(newItem);	
		cacheItemList.Add(newItem);
		return target;
	}
	
	public virtual void Destroy(GameObject gameObject){
		DestroyWithActive(gameObject,false);
	}
	
	public virtual void DestroyWithActive(GameObject gameObject , bool active)
	{
		CacheItem target=null;
		// Linear search by reference across all pools; an object that this pool did not make is
		// logged and left alone.
		foreach(CacheItem item in cacheItemList)
		{
			//transform
			if(item.gameObject==gameObject)
			{
				target = item;
				break;
			}
		}
		
		if(target == null)
		{
			Debug.LogError("can't find prefab cache " + gameObject.name);
			return;
		}
		
		
		target.gameObject.SetActiveRecursively(active);
		if(spawnerCache==null) spawnerCache = GameObject.Find("SpawnerCache").transform;
		target.gameObject.transform.parent = spawnerCache;
		
		// Parks the object at a random point between 10000 and 20000, with x, y and z all equal.
		float x = 10000+Random.value*10000;
		Vector3 position = target.gameObject.transform.position;
		position.x = x;
		position.y = x;
		position.z = x;
		target.gameObject.transform.position = position;
		target.isIdle = true;	
	}
}
