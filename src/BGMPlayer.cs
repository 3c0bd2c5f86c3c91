/*
 * Plays or stops the shared background music once, at Start, as bgmState selects.
 */
using UnityEngine;

public class BGMPlayer : MonoBehaviour {

	public BGMState bgmState;
	
	
	void Start () { 
		switch (bgmState) {
			case BGMState.PLAY : SoundHelper.Instance.PlayBGM(); break;
			case BGMState.STOP : SoundHelper.Instance.stopBGM(); break;
		}
	}
	
	void Update () {
		
	}
}
