/*
 * Keeps one instance alive across scenes, subscribed to Nextpeer's tournament start and end
 * events, and mirrors them into its own state flags and GameSetting's game mode. LaunchDashboard
 * stores the callback that the start handler runs. Ending a tournament returns the mode to SINGLE.
 * The other methods pass scores, forfeits and the ranking display straight to Nextpeer.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the multiplayer tournament through Nextpeer. Kept across scenes like GameSetting.
/// </summary>
public class NextPeerManager : MonoBehaviour {

	public static NextPeerManager Instance;

	public bool isGameOn;
	public NEXTPEER_STATE state;

	private Action onTournamentStart;

	void Awake () {
		// A second copy destroys its object and returns before subscribing, so each event is
		// handled by a single instance.
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(this);

		Nextpeer.DidTournamentStartWithDetails += OnTournamentStart;
		Nextpeer.DidTournamentEnd += OnTournamentEnd;
	}

	public void testDebug () {
		Debug.Log("nextpeer state:" + state + ", game on:" + isGameOn);
	}

	/// <summary>
	/// The callback runs once the tournament starts, after the mode is set to MULTIPLAYER.
	/// </summary>
	public void LaunchDashboard (Action onStart) {
		// Only the latest callback is kept. It is not cleared after it runs, so a later tournament
		// start runs it again.
		onTournamentStart = onStart;
		Nextpeer.LaunchDashboard();
	}

	void OnTournamentStart (NPTournamentStartDataContainer data) {
		GameSetting.Instance.gameMode = MODE.MULTIPLAYER;
		isGameOn = true;
		state = NEXTPEER_STATE.STARTED;
		if (onTournamentStart != null) {
			onTournamentStart();
		}
	}

	void OnTournamentEnd (NPTournamentEndDataContainer data) {
		isGameOn = false;
		state = NEXTPEER_STATE.ENDED;
		GameSetting.Instance.gameMode = MODE.SINGLE;
	}

	public void ShowRanking () {
		Nextpeer.EnableRankingDisplay(true);
	}

	public void HideRanking () {
		Nextpeer.EnableRankingDisplay(false);
	}

	public void ReportScore (uint score) {
		Nextpeer.ReportScoreForCurrentTournament(score);
	}

	public void InformReadyEnd () {
		// WAIT_TO_END is set only here, and ENDED only by OnTournamentEnd.
		state = NEXTPEER_STATE.WAIT_TO_END;
	}

	public void EndGameAndReportScore (uint score) {
		Nextpeer.ReportControlledTournamentOverWithScore(score);
	}

	public void PlayerExitGame () {
		Nextpeer.ReportForfeitForCurrentTournament();
	}
}
