// Stand-in for the MasterAudio sound engine: prints the sounds it plays and the music it starts
// or stops.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		public static bool musicPlaying;
		public static void PlaySoundAndForget(string sound, float volume) { Debug.Log("sound: " + sound + " " + volume); }
		public static void StartPlaylist() { musicPlaying = true; Debug.Log("music: play"); }
		public static void StopPlaylist() { musicPlaying = false; Debug.Log("music: stop"); }
	}
}
