using UnityEngine;

// The world-unit cache: the units it handed out go back to the Spawner on Reset.
public class UnitCacheMgr
{
	static private UnitCacheMgr instance;
	private System.Collections.Generic.List<GameObject> units = new System.Collections.Generic.List<GameObject>();

	public static UnitCacheMgr Instance()
	{
		if(instance==null) instance = new UnitCacheMgr();
		return instance;
	}

	public virtual void Reset()
	{
		foreach(GameObject unit in units) Spawner.Instance().Destroy(unit);
		units.Clear();
	}
}
