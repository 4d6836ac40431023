/*
 * Holds one objective's definition, its threshold text in param, and its progress.
 */
using UnityEngine;

[System.Serializable()]
public class ObjectiveVO {
	public string id;
	public int index;
	public string name;
	public int type;
	public string desc;
	public string param;
	public float curValue;
	public bool isFinished;
	public bool isNew;
}
