using UnityEngine;

public class GameSetting : MonoBehaviour {

	public static GameSetting Instance;

	public MODE gameMode;
	public string version;
	public int gamePerAds = 3;
	
	void Awake () {

		// The first instance survives scene loads. Later copies destroy their own GameObject.
		if(Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}

		Instance = this;

		DontDestroyOnLoad(this);
    }

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
