using UnityEngine;

/* Tournament core start data. */
public struct NPTournamentStartDataContainer
{
	public string TournamentUUID;
	public string TournamentName;
	public uint TournamentRandomSeed;
	public uint TournamentNumberOfPlayers;
	/// <summary>
	/// NPTournamentPlayer is a struct, so assigning CurrentPlayer copies the player; later changes
	/// to the source value are not seen here.
	/// </summary>
	public NPTournamentPlayer CurrentPlayer;
	public NPTournamentPlayer[] Opponents;
}

/* Tournament core end data. */
public struct NPTournamentEndDataContainer
{
	public string TournamentUUID;
	public string PlayerName;
	public uint TournamentTotalPlayers;

}

/* Tournament core player data. */
public struct NPTournamentPlayer
{
	public string PlayerName;
	public string PlayerId;
	public string PlayerImageUrl;
	public bool PlayerIsBot;
	public bool IsCurrentUser;
}

/* Tournament core player results. */
public struct NPTournamentPlayerResults
{
	public NPTournamentPlayer Player;
	public bool IsStillPlaying;
	public bool DidForfeit;
	/// <summary>
	/// Unsigned, so a score is never negative.
	/// </summary>
	public uint Score;
}

/* Tournament core tournament status info. */
public struct NPTournamentStatusInfo
{
	/// <summary>
	/// Arrays stay null in a default struct until assigned.
	/// </summary>
	public NPTournamentPlayerResults[] SortedResults;
}
