/*
 * A persistent counter of total play time in seconds. The time is saved in EncryptedPlayerPrefs
 * when the object is disabled, paused or quit, and reloaded when it is enabled or resumed. Each
 * frame adds the frame time. When the whole-hour count rises, it raises "total_game_time" to that
 * hour count if that is larger.
 */
using UnityEngine;

public class TotalTimeCounter : MonoBehaviour {

    public static TotalTimeCounter Instance;

    /// <summary>
    /// Seconds of play accumulated across sessions.
    /// </summary>
    private float progressTimer;

    private int totalHour;
    /// <summary>
    /// Starts at 0 on every run, so the first frame after loading reports the hours already played.
    /// </summary>
    private int lastTotalHour;

    public const string TIMER_PROGRESS = "total_timer_progress";

    public int limitHour = 10000;

    void Awake() {
        if (Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }

	// Update is called once per frame
	public void Update () {
        progressTimer += Time.deltaTime;
        CheckHours();
	}

    private void CheckHours()
    {
        // Example: 7250 seconds is about 2.01 hours, floored to 2.
        totalHour = Mathf.FloorToInt(progressTimer * (1f / 3600f));
        if (totalHour > lastTotalHour)
        {
            lastTotalHour = totalHour;
            OnHourPassed(totalHour);
        }
    }

    private void OnHourPassed(int totalHour)
    {
        Debug.Log("hour passed:" + totalHour);
        // Past limitHour hours the accumulated time restarts from zero.
        if (totalHour > limitHour)
        {
            progressTimer = 0;
        }
        int storedValue = AchievementManager.Instance.getAchievementValue("total_game_time");
        // Keeps the larger value, so the stored hours never go down.
        if (totalHour > storedValue)
        {
            storedValue = totalHour;
        }
        AchievementManager.Instance.SetAchievementValue("total_game_time", storedValue);
    }

    void OnEnable()
    {
        LoadTimerState();
    }

    void OnDisable()
    {
        SaveTimerState();
    }

    void OnApplicationPause(bool pause) {
        if (pause) {
            SaveTimerState();
        } else {
            LoadTimerState();
        }
    }

    void OnApplicationQuit() {
        SaveTimerState();
    }

    public void LoadTimerState() {

        progressTimer = EncryptedPlayerPrefs.GetFloat(TIMER_PROGRESS, 0);
    }

    public void SaveTimerState() {

        EncryptedPlayerPrefs.SetFloat(TIMER_PROGRESS, progressTimer);
    }
}
