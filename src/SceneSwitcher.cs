/*
 * Loads a scene by name on behalf of other objects.
 */
using UnityEngine;

public class SceneSwitcher : MonoBehaviour {

	public void SwitchScene (string sceneName) {
		Application.LoadLevel(sceneName);
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
}
