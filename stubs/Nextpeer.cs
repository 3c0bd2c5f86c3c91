// Stand-in for the Nextpeer tournament server: a local tournament for the one player, on the
// project's NPTournament* types. Launching the dashboard starts it; it keeps the reported score,
// shows or hides the ranking, takes a forfeit and ends when the game reports it over.
using System;
using UnityEngine;

public static class Nextpeer
{
	public static event Action<NPTournamentStartDataContainer> DidTournamentStartWithDetails;
	public static event Action<NPTournamentEndDataContainer> DidTournamentEnd;

	static NPTournamentStartDataContainer current;
	static NPTournamentPlayerResults result;
	static bool running;

	public static void LaunchDashboard()
	{
		Engine.Out.WriteLine("nextpeer: dashboard");
		NPTournamentPlayer me = new NPTournamentPlayer { PlayerName = "Player", PlayerId = "local", IsCurrentUser = true };
		// A fixed seed of 1 and no opponents make every tournament here the same solo game,
		// whereas the real server gives each tournament its own seed and players.
		current = new NPTournamentStartDataContainer
		{
			TournamentUUID = Guid.NewGuid().ToString(), TournamentName = "Local tournament",
			TournamentRandomSeed = 1, TournamentNumberOfPlayers = 1, CurrentPlayer = me, Opponents = new NPTournamentPlayer[0]
		};
		result = new NPTournamentPlayerResults { Player = me, IsStillPlaying = true };
		running = true;
		Engine.Out.WriteLine("nextpeer: tournament started " + current.TournamentName);
		if (DidTournamentStartWithDetails != null) DidTournamentStartWithDetails(current);
	}

	public static void ReportScoreForCurrentTournament(uint score)
	{
		if (!running) return;
		result.Score = score;
		Engine.Out.WriteLine("nextpeer: score " + score);
	}

	public static void EnableRankingDisplay(bool enable)
	{
		if (!running) return;
		NPTournamentStatusInfo status = new NPTournamentStatusInfo { SortedResults = new[] { result } };
		Engine.Out.WriteLine(enable ? "nextpeer: ranking shown, 1. " + status.SortedResults[0].Player.PlayerName + " " + status.SortedResults[0].Score : "nextpeer: ranking hidden");
	}

	public static void ReportForfeitForCurrentTournament()
	{
		if (!running) return;
		result.DidForfeit = true;
		Engine.Out.WriteLine("nextpeer: forfeit");
		End();
	}

	public static void ReportControlledTournamentOverWithScore(uint score)
	{
		if (!running) return;
		result.Score = score;
		Engine.Out.WriteLine("nextpeer: over with score " + score);
		End();
	}

	static void End()
	{
		running = false;
		result.IsStillPlaying = false;
		NPTournamentEndDataContainer end = new NPTournamentEndDataContainer
		{
			TournamentUUID = current.TournamentUUID, PlayerName = current.CurrentPlayer.PlayerName, TournamentTotalPlayers = current.TournamentNumberOfPlayers
		};
		Engine.Out.WriteLine("nextpeer: tournament ended");
		if (DidTournamentEnd != null) DidTournamentEnd(end);
	}
}
