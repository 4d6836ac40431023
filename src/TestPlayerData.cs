/*
 * Empty hooks plus a helper that deletes every saved PlayerPrefs key.
 */
using UnityEngine;

public class TestPlayerData : MonoBehaviour
{
	void Start () {
	}

	void Update () {
	}

	private void ClearData()
	{
		PlayerPrefs.DeleteAll();
	}
}
