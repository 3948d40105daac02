/// <summary>
/// One row of a leaderboard: who, how many players, the score or time (in milliseconds), the rank
/// and the stars.
/// </summary>
[System.Serializable]
public class LeaderboardEntry
{
	public string name;
	public string userid;
	public int playercount;
	public int score;
	public int time;
	public int rank;
	public int starCount;
}
