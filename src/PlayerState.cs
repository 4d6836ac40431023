using UnityEngine;

// Timed power-up states kept by PlayerStateMgr.
public enum PlayerState {
	Attractive,
	Invincible,
	Passable
}
