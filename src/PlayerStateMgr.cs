using UnityEngine;

// The player's timed power-up states (magnet, invincible, passable) and the boost, counted down by UpdateFrame.
public class PlayerStateMgr {
	static public PlayerStateMgr instance = new PlayerStateMgr();
	float attractiveTime;
	float invincibleTime;
	float passableTime;
	float boostTime;

	public static PlayerStateMgr Instance(){
		return instance;
	}

	// Adding a state that is on already starts its time again.
	public virtual void AddState(PlayerState state, int seconds){
		if(state == PlayerState.Attractive){
			attractiveTime = seconds;
			GameSoundMgr.instance.PlayStateMagnet();
		}else if(state == PlayerState.Invincible){
			invincibleTime = seconds;
			GameSoundMgr.instance.PlayStateInvin();
		}else if(state == PlayerState.Passable){
			passableTime = seconds;
			GameSoundMgr.instance.PlayStateInvis();
		}
	}

	// A boost is invincible and passable for its time.
	public virtual void Boost(float seconds){
		boostTime = seconds;
		GameSoundMgr.instance.PlayStateInvin();
		GameSoundMgr.instance.PlayStateInvis();
	}

	public virtual bool IsAttractive(){
		return attractiveTime > 0;
	}

	public virtual bool IsInvincible(){
		return invincibleTime > 0 || boostTime > 0;
	}

	public virtual bool IsPassable(){
		return passableTime > 0 || boostTime > 0;
	}

	public virtual bool GetIsBoost(){
		return boostTime > 0;
	}

	public virtual void Reset(){
		attractiveTime = invincibleTime = passableTime = boostTime = 0;
		GameSoundMgr.instance.magnetSound.Stop();
		GameSoundMgr.instance.invinSound.Stop();
		GameSoundMgr.instance.invisSound.Stop();
	}

	// A state's sound stops when it ends; the end of invincibility (state or boost) is told to GameMgr.
	public virtual void UpdateFrame(float spanTime){
		bool wasAttractive = IsAttractive();
		bool wasInvincible = IsInvincible();
		bool wasPassable = IsPassable();
		attractiveTime = Mathf.Max(0, attractiveTime - spanTime);
		invincibleTime = Mathf.Max(0, invincibleTime - spanTime);
		passableTime = Mathf.Max(0, passableTime - spanTime);
		boostTime = Mathf.Max(0, boostTime - spanTime);
		if(wasAttractive && !IsAttractive()) GameSoundMgr.instance.magnetSound.Stop();
		if(wasPassable && !IsPassable()) GameSoundMgr.instance.invisSound.Stop();
		if(wasInvincible && !IsInvincible()){
			GameSoundMgr.instance.invinSound.Stop();
			GameMgr.instance.InvinTimeEnd();
		}
	}
}
