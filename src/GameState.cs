using UnityEngine;

// Phases of a round, as GameMgr moves through them.
public enum GameState {
	Cover,
	Start,
	Running,
	Paused,
	Revive,
	Dead
}
