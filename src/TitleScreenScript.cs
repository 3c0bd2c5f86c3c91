/*
 * Sets up the title screen. It shows the saved high score, marks first_timer, and counts this
 * visit in "play_time". It then runs TimeChecker, starts the title animation and asks the
 * achievement database to recheck everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScreenScript : MonoBehaviour {

    public TitleScreenAnimator titleAnimator;

    public Text highScoreText;

    private AchievementManager achManager;

	// Use this for initialization
	void Start () {

        Debug.Log("enter title");
        highScoreText.text = EncryptedPlayerPrefs.GetInt(SaveDataKeys.HIGHSCORE, 0).ToString();
        achManager = AchievementManager.Instance;

        // play time
        achManager.SetAchievementValue("first_timer", 1);
        // Read, increment and write back: each entry to the title screen adds one.
        int storedValue = achManager.getAchievementValue("play_time");
        storedValue++;
        achManager.SetAchievementValue("play_time", storedValue);
        // es time
        TimeChecker.Instance.CheckTime();

        titleAnimator.StartAnimation();
        AchievementManager.Instance.RecheckAchievements();

	}

    public void ShowLeaderboard()
    {
        PlayGameServiceHelper.Instance.OpenLeaderboard();
        // Same counter as the result screen's leaderboard button, so both screens add to one
        // total.
        int storedValue = AchievementManager.Instance.getAchievementValue("open_leaderboard");
        storedValue++;
        AchievementManager.Instance.SetAchievementValue("open_leaderboard", storedValue);
    }

    public void ShowAchievement()
    {
        PlayGameServiceHelper.Instance.OpenAchievement();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
