using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's saved progress per level, and the online leaderboards.
/// </summary>
public static class LeaderboardProvider
{
	private static readonly JsonSerializerOptions JSON = new JsonSerializerOptions { IncludeFields = true };

	public static event Action NetworkDataRequested;

	public static List<Leaderboard> SavedUserProgress = new List<Leaderboard>();

	private static string ProgressPath
	{
		get { return Path.Combine(Application.persistentDataPath, "progress.json"); }
	}

	public static void LoadUserProgress()
	{
		SavedUserProgress = File.Exists(ProgressPath) ? JsonSerializer.Deserialize<List<Leaderboard>>(File.ReadAllText(ProgressPath), JSON) : new List<Leaderboard>();
	}

	public static void SaveUserProgress()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(ProgressPath, JsonSerializer.Serialize(SavedUserProgress, JSON));
	}

	public static string GenerateShortUserID(string _user, string _playerCount)
	{
		return _user + "#" + _playerCount;
	}

	public static IEnumerator GetTopScores(string _table, Action<Leaderboard, string> _callback, object _state)
	{
		yield return null;
		_callback(null, "No Connection");
	}

	public static IEnumerator GetRanks(string _board, Action<Leaderboard, string> _callback, object _state)
	{
		yield return null;
		_callback(null, "No Connection");
	}
}
