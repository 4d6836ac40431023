/*
 * Deactivates two configured lists of objects together with their children, one list for the cover
 * and one for game start.
 */
using UnityEngine;

public class InitInvisObj : MonoBehaviour {

	public GameObject[] mInitCoverInvisObj;
	public GameObject[] mInitGameStartInvisObj;

	public void InitCoverInvis() {
		for(int i=0;i<mInitCoverInvisObj.Length;i++) {
			mInitCoverInvisObj[i].SetActiveRecursively(false);
		}
	}

	public void InitGameStartInvis() {
		for(int i=0;i<mInitGameStartInvisObj.Length;i++) {
			mInitGameStartInvisObj[i].SetActiveRecursively(false);
		}
	}
}
