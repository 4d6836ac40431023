using UnityEngine;

// The sound switch button: shows the setting and toggles it on click.
[System.Serializable]
public class SoundBtnCtl : MonoBehaviour
{
	public UISprite mIcon;

	public virtual void UpdateState()
	{
		mIcon.spriteName = PlayerDataMgr.Instance().GetSoundMusic().x > 0 ? "sound_on" : "sound_off";
	}

	public virtual void OnSoundClick()
	{
		Vector2 soundMusic = PlayerDataMgr.Instance().GetSoundMusic();
		bool sound = !(soundMusic.x > 0);
		PlayerDataMgr.Instance().ChangeSoundMusic(sound, soundMusic.y > 0);
		GameConnectEclipseCtl.SwitchSound(sound);
		// Heard only when the sound has just been turned on.
		GameSoundMgr.instance.PlayButtonSound();
		UpdateState();
	}
}
