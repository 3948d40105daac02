using System.Collections.Generic;

/// <summary>
/// One leaderboard table, and the player's saved progress on its level.
/// </summary>
[System.Serializable]
public class Leaderboard
{
	public string name;
	public List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
	public int attemptCount;
	public int completeCount;
	public bool isPracticeCompleted;
}
