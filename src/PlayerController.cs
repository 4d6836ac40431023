/*
 * Moves the player along the run and up and down in a jump, but only while GameMgr reports Running
 * and the player is alive and not paused. Each Update adds maxMoveSpeed times the fixed span
 * GamePlayCtl.GAME_LAST_SPAN_TIME to runDist, advances PlayerStateMgr by the same span and keeps
 * the run sound going. ClickJump only sets an upward speed, which Update then integrates. Pause,
 * Die, Revive and Reset set the flags Update checks, and Reset also returns the player to the
 * position captured in Awake.
 */
using UnityEngine;

// The player: run distance, a simple jump, pause, death, revive and the run sound.
public class PlayerController : MonoBehaviour
{
	static public PlayerController instance;
	public float runDist;

	const float JUMP_SPEED = 10;
	const float GRAVITY = 30;
	Vector3 startPos;
	float verSpeed;
	bool onGround = true;
	bool isAlive = true;
	bool isPaused;

	void Awake()
	{
		instance = this;
		startPos = transform.position;
	}

	void Update()
	{
		if(GameMgr.instance.gameState != GameState.Running || !isAlive || isPaused) return;
		float span = GamePlayCtl.GAME_LAST_SPAN_TIME;
		runDist += GameMgr.instance.maxMoveSpeed * span;
		PlayerStateMgr.Instance().UpdateFrame(span);

		AudioSource run = GameSoundMgr.instance.runSound;
		if(!run.isPlaying && GameSoundMgr.instance.SoundOn()) run.Play();

		if(!onGround)
		{
			// With speed 10 and gravity 30, a jump peaks near 100/60 ≈ 1.7 above the start and
			// lands after about 0.67 of game time, differing by up to a span from stepping.
			verSpeed -= GRAVITY * span;
			Vector3 pos = transform.position;
			pos.y += verSpeed * span;
			if(pos.y <= startPos.y)
			{
				pos.y = startPos.y;
				verSpeed = 0;
				onGround = true;
			}
			transform.position = pos;
		}
	}

	public virtual void ClickJump()
	{
		if(!onGround || GameMgr.instance.gameState != GameState.Running) return;
		onGround = false;
		verSpeed = JUMP_SPEED;
	}

	public virtual System.Collections.IEnumerator Pause()
	{
		isPaused = true;
		// GameMgr.Resume restarts the loops of the power-ups still active.
		GameSoundMgr.instance.magnetSound.Stop();
		GameSoundMgr.instance.invinSound.Stop();
		GameSoundMgr.instance.invisSound.Stop();
		yield return null;
	}

	public virtual void Resume()
	{
		isPaused = false;
	}

	public virtual void Die(bool isBarrier)
	{
		isAlive = false;
	}

	public virtual void Revive()
	{
		isAlive = true;
		isPaused = false;
	}

	public virtual void Reset()
	{
		runDist = 0;
		isAlive = true;
		isPaused = false;
		onGround = true;
		verSpeed = 0;
		transform.position = startPos;
	}
}
