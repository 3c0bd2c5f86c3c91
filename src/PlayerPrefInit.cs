/*
 * Keeps one persistent instance across scenes and, in Awake, installs the five-entry key array
 * used by EncryptedPlayerPrefs.
 */
using UnityEngine;

public class PlayerPrefInit : MonoBehaviour {

	public static PlayerPrefInit Instance;

	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy(this.gameObject);
			return;
		}
		
		Instance = this;		
		DontDestroyOnLoad(this);

		EncryptedPlayerPrefs.keys = new string[5] {"<KEY_1>", "<KEY_2>", "<KEY_3>", "<KEY_4>", "<KEY_5>"};
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
}
