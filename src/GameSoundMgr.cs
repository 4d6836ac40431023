/*
 * Creates seven AudioSources on its own object in Awake, each given an empty clip named after it.
 * It plays them according to the player's sound (x) and music (y) switches from PlayerDataMgr.
 * Effects play as one-shots through effectSound, while the loops and the countdown each use their
 * own source. StopAll and ResumeAll pair up through pausedList, which StopSource and Reset clear
 * so that a source meant to stay stopped is never resumed.
 */
using UnityEngine;

// The sound manager: one AudioSource per sound, blank placeholder clips.
public class GameSoundMgr : MonoBehaviour
{
	static public GameSoundMgr instance;
	public AudioSource bgMusic;
	public AudioSource runSound;
	public AudioSource countDownSound;
	public AudioSource magnetSound;
	public AudioSource invinSound;
	public AudioSource invisSound;
	public AudioSource effectSound;

	AudioClip buttonClip, buyAndUpgradeClip, highestScoreClip, taskFinishClip;
	AudioSource[] all;
	System.Collections.Generic.List<AudioSource> pausedList = new System.Collections.Generic.List<AudioSource>();

	void Awake()
	{
		instance = this;
		bgMusic = NewSource("bgMusic", true);
		runSound = NewSource("runSound", true);
		countDownSound = NewSource("countDownSound", false);
		magnetSound = NewSource("magnetSound", true);
		invinSound = NewSource("invinSound", true);
		invisSound = NewSource("invisSound", true);
		effectSound = NewSource("effectSound", false);
		all = new AudioSource[]{bgMusic, runSound, countDownSound, magnetSound, invinSound, invisSound, effectSound};
		buttonClip = new AudioClip{name = "buttonSound"};
		buyAndUpgradeClip = new AudioClip{name = "buyAndUpgradeSound"};
		highestScoreClip = new AudioClip{name = "highestScoreSound"};
		taskFinishClip = new AudioClip{name = "taskFinishSound"};
	}

	AudioSource NewSource(string name, bool loop)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = new AudioClip{name = name};
		source.loop = loop;
		return source;
	}

	// The sound switch, which every sound but the music follows.
	public virtual bool SoundOn()
	{
		return PlayerDataMgr.Instance().GetSoundMusic().x > 0;
	}

	void PlayEffect(AudioClip clip)
	{
		// PlayOneShot lets several effects overlap on the one source without replacing its clip.
		if(SoundOn()) effectSound.PlayOneShot(clip);
	}

	void PlayLoop(AudioSource source)
	{
		if(SoundOn()) source.Play();
	}

	/// <summary>
	/// Removing the source from pausedList keeps a later ResumeAll from starting it again.
	/// </summary>
	void StopSource(AudioSource source)
	{
		source.Stop();
		pausedList.Remove(source);
	}

	public virtual void PlayBgMusic(bool play)
	{
		if(play && PlayerDataMgr.Instance().GetSoundMusic().y > 0)
		{
			// Skipping a source that is already playing keeps the music from jumping back to its
			// start on repeated calls.
			if(!bgMusic.isPlaying) bgMusic.Play();
		}
		else StopSource(bgMusic);
	}

	public virtual void PlayButtonSound() { PlayEffect(buttonClip); }
	public virtual void PlayBuyAndUpgrade() { PlayEffect(buyAndUpgradeClip); }
	public virtual void PlayHighestScore() { PlayEffect(highestScoreClip); }
	public virtual void PlayTaskFinish() { PlayEffect(taskFinishClip); }

	public virtual void PlayStateMagnet() { PlayLoop(magnetSound); }
	public virtual void PlayStateInvin() { PlayLoop(invinSound); }
	public virtual void PlayStateInvis() { PlayLoop(invisSound); }

	public virtual void StopRunSound() { StopSource(runSound); }
	public virtual void StopCountDown() { StopSource(countDownSound); }

	// A new round: every sound stops and nothing is left to resume.
	public virtual void Reset()
	{
		foreach(AudioSource source in all) source.Stop();
		pausedList.Clear();
	}

	// The app went to the background: pause what plays and remember it for ResumeAll.
	public virtual void StopAll()
	{
		foreach(AudioSource source in all)
		{
			if(!source.isPlaying) continue;
			source.Pause();
			// The Contains check keeps each source in the list only once.
			if(!pausedList.Contains(source)) pausedList.Add(source);
		}
	}

	public virtual void ResumeAll()
	{
		Vector2 soundMusic = PlayerDataMgr.Instance().GetSoundMusic();
		foreach(AudioSource source in pausedList)
		{
			// Each source is checked against its switch as it is now. A source whose switch was
			// turned off while in the background stays silent, yet is still dropped from the list.
			if((source == bgMusic ? soundMusic.y : soundMusic.x) > 0) source.Play();
		}
		pausedList.Clear();
	}
}
