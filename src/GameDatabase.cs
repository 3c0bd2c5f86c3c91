using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The more-free-games panel: this game's name and the games it offers.
/// </summary>
public class GameDatabase : MonoBehaviour {

	[System.Serializable]
	public class GameData {
		public string title;
		public string packageName;
	}

	public string gameName;
	public List<GameData> games = new List<GameData>();

	public void OpenGame (int index) {
		URLOpener.Instance.OpenAndroidApp(gameName, games[index]);
	}
}
