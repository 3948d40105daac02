using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard tables, each with the level it belongs to, in the same order.
/// </summary>
public class LeaderboardData : ScriptableObject
{
	public List<string> tableNames = new List<string>();
	public List<LevelData> levelDatas = new List<LevelData>();
}
