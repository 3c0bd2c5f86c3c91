using UnityEngine;

public class BackResponder : MonoBehaviour {

	public BackResponses backResponse;
	public string levelName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The Android back key arrives as Escape; each scene sets in the inspector whether to quit
		// or load levelName.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			switch (backResponse) {
				case BackResponses.QUIT:
					Application.Quit();
					break;
				case BackResponses.GOTO_LEVEL:
					Application.LoadLevel(levelName);
					break;
			}
		}
	}
}
