// Stand-in for the MasterAudio sound engine: prints the sounds it plays and the music it starts
// or stops.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		public static void PlaySoundAndForget(string sound, float volume) { Debug.Log("sound: " + sound + " " + volume); }
		public static void StartPlaylist() { Debug.Log("music: play"); }
		public static void StopPlaylist() { Debug.Log("music: stop"); }
	}
}
