/*
 * Wraps Google Play Games sign-in, leaderboard score submission and the leaderboard and
 * achievement screens in one instance that persists across scenes. ActivatePlayGamesService makes
 * the Play Games platform the one behind Unity's Social API, which DoLogin and AddToLeaderboard go
 * through.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayGameServiceHelper : MonoBehaviour {

	public static PlayGameServiceHelper Instance;

	public string leaderboardID;

	/// <summary>
	/// A second copy in a later scene destroys its own GameObject, so the first instance is kept.
	/// </summary>
	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy(this.gameObject);
			return;
		}
		
		Instance = this;		
		DontDestroyOnLoad(this);
	}

	void Start () {
		
	}
	
	public void ActivatePlayGamesService () {
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate();
	}

	public void DoLogin () {
		// On success, achievements are rechecked and the locally saved high score is resubmitted,
		// so scores earned while signed out still reach the leaderboard.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("login success");
				AchievementManager.Instance.RecheckAchievements();
				int score = EncryptedPlayerPrefs.GetInt(SaveDataKeys.HIGHSCORE, 0);
				AddToLeaderboard(score);
			}
		});
	}

	/// <summary>
	/// Does nothing when not signed in; the callback logs the submit result to the AnalyticManager
	/// object found by name.
	/// </summary>
	public void AddToLeaderboard (int score) {
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			Social.ReportScore(score, leaderboardID, 
				(bool success) => {
					AnalyticManager AM = GameObject.Find("AnalyticManager").GetComponent<AnalyticManager> ();
					AM.LogEvent ("play games", "submit score", success.ToString(), 1);

				}
			);
		}
	}

	/// <summary>
	/// When not signed in this only starts login; the leaderboard is not opened afterwards.
	/// </summary>
	public void OpenLeaderboard () {
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
		}
		else {
			DoLogin();
		}
	}

	public void OpenAchievement () {
		if (PlayGamesPlatform.Instance.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
		else {
			DoLogin();
		}
	}

	void Update () {
		
	}
}
