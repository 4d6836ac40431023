/*
 * Holds one upgrade's display text, its current level and the highest level allowed.
 */
using UnityEngine;

[System.Serializable()]
public class UpgradeVO {
	public string id;
	public string icon;
	public string desc;
	public string maxdesc;
	public int maxLevel;
	public int level;
}
