/*
 * A temporary overlay that blocks PlayButton clicks while shown and hides itself after
 * showDuration seconds.
 */
using UnityEngine;

public class StartGameOverlay : MonoBehaviour {

    public float showDuration;

    public void Show() {
        this.gameObject.SetActive(true);
        PlayButton.isClickable = false;
        // Invoke calls Hide by name after showDuration seconds, which makes the play buttons
        // clickable again.
        Invoke("Hide", showDuration);
   
    }

    public void Hide() {
        PlayButton.isClickable = true;
        this.gameObject.SetActive(false);
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
