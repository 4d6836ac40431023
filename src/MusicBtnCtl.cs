using UnityEngine;

// The music switch button: shows the setting and toggles it on click.
[System.Serializable]
public class MusicBtnCtl : MonoBehaviour
{
	public UISprite mIcon;

	public virtual void UpdateState()
	{
		mIcon.spriteName = PlayerDataMgr.Instance().GetSoundMusic().y > 0 ? "music_on" : "music_off";
	}

	public virtual void OnMusicClick()
	{
		Vector2 soundMusic = PlayerDataMgr.Instance().GetSoundMusic();
		bool music = !(soundMusic.y > 0);
		PlayerDataMgr.Instance().ChangeSoundMusic(soundMusic.x > 0, music);
		GameConnectEclipseCtl.SwitchMusic(music);
		GameSoundMgr.instance.PlayButtonSound();
		// Turning music on waits for the game to start it again (resume, new run).
		if (!music)
		{
			GameSoundMgr.instance.PlayBgMusic(false);
		}
		UpdateState();
	}
}
