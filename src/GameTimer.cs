/*
 * Shows the clock stored in TangramManager.timer as a fill bar and a whole-second count, both
 * against GameTimeUsed. ResetTimer refills the clock and clears the started flag; StartTimer and
 * StopTimer only flip the flag, and SetTimer redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour {

    public Image timerBar;
    public Text timerText;
    public TangramManager tangramManager;
    bool timerStarted = false;
	// Use this for initialization
	void Start () {
        ResetTimer();
	}

    public void ResetTimer()
    {
        tangramManager.timer = tangramManager.GameTimeUsed;
        timerStarted = false;
        SetTimer();
    }

    public void StartTimer()
    {
        timerStarted = true;
    }

    public void StopTimer()
    {
        timerStarted = false;
    }

    public bool TimerStarted
    {
        get { return timerStarted; }
    }
	public void SetTimer()
    {
        timerBar.fillAmount = tangramManager.timer / tangramManager.GameTimeUsed;
        // Rounds up, so 0.2 seconds left shows as 1.
        timerText.text = Mathf.CeilToInt(tangramManager.timer).ToString();
    }
	// Update is called once per frame
	void Update () {

	}
}
