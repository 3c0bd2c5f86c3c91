using UnityEngine;
using UnityEngine.UI;

public class GameScore : MonoBehaviour {

    public TangramManager tangramManager;
    public Text text;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copies the manager's score into the text every frame.
        text.text = tangramManager.Score.ToString();
	}
}
