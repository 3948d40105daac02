using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player's saved progress per level, and the online leaderboards.
/// </summary>
public static class LeaderboardProvider
{
	private static readonly JsonSerializerOptions JSON = new JsonSerializerOptions { IncludeFields = true };

	public static event Action NetworkDataRequested;

	/// <summary>
	/// The leaderboard server's address, from the LEADERBOARD_URL setting, else this machine.
	/// </summary>
	public static string ServerUrl = Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? "http://localhost:5080/";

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

	/// <summary>
	/// Calls back with the table's entries best first, ranked from 1.
	/// </summary>
	public static IEnumerator GetTopScores(string _table, Action<Leaderboard, string> _callback, object _state)
	{
		return Request("top?table=" + Uri.EscapeDataString(_table), _callback);
	}

	/// <summary>
	/// Calls back with the current user's best entry on the table and its rank (-1 without one).
	/// </summary>
	public static IEnumerator GetRanks(string _board, Action<Leaderboard, string> _callback, object _state)
	{
		return Request("rank?table=" + Uri.EscapeDataString(_board) + "&user=" + Uri.EscapeDataString(UserDataProvider.GetCurrentUser()), _callback);
	}

	/// <summary>
	/// Asks the server and calls back with its board, after NetworkDataRequested, or with a null
	/// board and "No Connection" when it cannot be reached.
	/// </summary>
	private static IEnumerator Request(string _query, Action<Leaderboard, string> _callback)
	{
		using (UnityWebRequest _request = UnityWebRequest.Get(ServerUrl + _query))
		{
			yield return _request.SendWebRequest();

			if (_request.result != UnityWebRequest.Result.Success)
			{
				_callback(null, "No Connection: " + _request.error);
			}
			else
			{
				if (NetworkDataRequested != null)
				{
					NetworkDataRequested.Invoke();
				}
				_callback(JsonSerializer.Deserialize<Leaderboard>(_request.downloadHandler.text, JSON), "OK");
			}
		}
	}
}
