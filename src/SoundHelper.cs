using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Plain C# singleton created on first access to Instance. Plays sounds and music through
/// MasterAudio; while muted it plays nothing. The mute state is kept in PlayerPrefs.
/// </summary>
public class SoundHelper {

	private static SoundHelper instance;

	const string muteKey = "sound_mute";

	private bool isMute;
	private BGMState bgmState = BGMState.STOP;

	public static SoundHelper Instance {
		get {
			if (instance == null) {
				instance = new SoundHelper();
			}
			return instance;
		}
	}

	private SoundHelper() {
		isMute = PlayerPrefs.GetInt(muteKey, 0) == 1;
	}

	public bool IsMute {
		get { return isMute; }
	}

	public void PlaySfx(string name, float volume = 1f) {
		if (isMute) return;
		MasterAudio.PlaySoundAndForget(name, volume);
	}

	public void PlayBGM() {
		bgmState = BGMState.PLAY;
		if (isMute) return;
		MasterAudio.StartPlaylist();
	}

	public void stopBGM() {
		bgmState = BGMState.STOP;
		MasterAudio.StopPlaylist();
	}

	/// <summary>
	/// Toggles the mute state. Muting stops the music; unmuting plays it again if the scene wants it.
	/// </summary>
	public void Mute() {
		isMute = !isMute;
		PlayerPrefs.SetInt(muteKey, isMute ? 1 : 0);
		if (isMute) {
			MasterAudio.StopPlaylist();
		}
		else if (bgmState == BGMState.PLAY) {
			MasterAudio.StartPlaylist();
		}
	}
}
