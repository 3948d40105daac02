using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game manager of the boot scene: holds the menus, the HUD and the level lists, loads levels
/// into the boot scene, and turns a finished level into results, saved progress and the results
/// or round menu.
/// </summary>
public class TheBreakfastClub : MonoBehaviour
{
	public enum GameMode
	{
		Normal,
		FiveSecond,
		FoodFight,
		BattleRoyale,
		Sumo
	}

	public enum GameState
	{
		Initialise,
		Menu,
		Game,
		Results
	}

	public enum FoodType
	{
		Any,
		Bacon,
		Egg,
		Toast,
		Sausage,
		Burger,
		Pancake
	}

	public static TheBreakfastClub Instance;

	/// <summary>
	/// Whether voiceover clips are played.
	/// </summary>
	public static bool Voiceover = true;

	[Header("GUI")]
	public GUIMenu guiMenu;
	public GUIObjectiveList guiObjectiveList;
	public GUIFiveSecond guiFiveSecond;
	public GUIFade guiFade;

	[Header("Players")]
	public PlayerCache playerCache;

	[Header("Levels")]
	public List<LevelData> standardLevels;
	public List<LevelData> fiveSecLevels;
	public List<LevelData> versusLevels;
	public List<LevelData> riceballLevels;

	[Header("State")]
	public GameState currentState = GameState.Initialise;
	public Level CurrentLevel;
	public LevelResults levelResults;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		LeaderboardProvider.LoadUserProgress();
		EnterMenu();
	}

	public void EnterMenu()
	{
		currentState = GameState.Menu;
		Time.timeScale = 1f;
		guiObjectiveList.gameObject.SetActive(false);
		guiFiveSecond.gameObject.SetActive(false);
		guiMenu.ShowMainMenu();
	}

	/// <summary>
	/// Loads a level's scene beside the boot scene, with the preview as the loading image, and
	/// keeps the given state while it loads.
	/// </summary>
	public void EnterLoader(string _sceneName, GameState _state, Sprite _preview)
	{
		UnloadCurrentLevelDirect();
		currentState = _state;
		guiMenu.HideAll();
		guiFade.img_fade.sprite = _preview;
		guiFade.FadeIn();

		SceneManager.LoadScene(_sceneName, LoadSceneMode.Additive);
		StartCoroutine(StartLevel());
	}

	/// <summary>
	/// The scene loads in the next frame, where its level makes itself CurrentLevel; then the level
	/// starts: objectives and clock from its data, then the Game state.
	/// </summary>
	private IEnumerator StartLevel()
	{
		yield return null;
		LevelData data = CurrentLevel.levelData;
		CurrentLevel.LevelComplete += OnLevelComplete;

		levelResults = new LevelResults { levelData = data };
		if (LevelResults.currentScores == null)
		{
			LevelResults.currentScores = new int[guiMenu.guiPlayerConfig.PlayerCount];
		}
		guiObjectiveList.Initialise(data);
		guiObjectiveList.gameObject.SetActive(true);
		guiFiveSecond.gameObject.SetActive(data.gameMode == GameMode.FiveSecond);
		Clock.Instance.currentTime = data.maxTime;
		currentState = GameState.Game;
	}

	public void UnloadCurrentLevelDirect()
	{
		if (CurrentLevel != null)
		{
			SceneManager.UnloadSceneAsync(CurrentLevel.levelData.sceneName);
			CurrentLevel = null;
		}
	}

	public void UnloadCurrentLevel()
	{
		UnloadCurrentLevelDirect();
		EnterMenu();
	}

	/// <summary>
	/// The level has ended, won (_result) or not: fill the results, save them and show them.
	/// </summary>
	private void OnLevelComplete(bool _result, TeamID _teamID)
	{
		if (currentState != GameState.Game)
		{
			return;
		}
		currentState = GameState.Results;
		Time.timeScale = 1f;

		LevelData data = CurrentLevel.levelData;
		levelResults.time = data.maxTime - Clock.Instance.currentTime;
		if (!_result)
		{
			levelResults.result = Clock.Instance.currentTime <= 0f ? LevelResults.Result.OutOfTime : LevelResults.Result.Failed;
		}
		else
		{
			levelResults.result = LevelResults.Result.Complete;
		}
		levelResults.starCount = StarCount(levelResults);
		levelResults.roundScores = RoundScores(data, _teamID);
		for (int i = 0; i < data.objectives.Count; i++)
		{
			ObjectiveData key = data.objectives.First(__obj => __obj.foodType == data.objectives[i].foodType);
			levelResults.levelObjectives.TryGetValue(key, out int count);
			levelResults.levelObjectives[key] = count + (guiObjectiveList.IsListEntryComplete(i, 0) ? 1 : 0);
		}
		guiObjectiveList.gameObject.SetActive(false);

		if (data.gameMode == GameMode.FoodFight || data.gameMode == GameMode.Sumo)
		{
			StartCoroutine(guiMenu.guiEndRoundMenu.DoTransitionIn(levelResults));
		}
		else
		{
			SaveProgress(levelResults);
			StartCoroutine(guiMenu.guiEndGameMenu.DoTransitionIn(levelResults));
		}
	}

	/// <summary>
	/// One star for finishing, and one more for each third of the level's time left over (on
	/// accumulative levels: earned as bonus time).
	/// </summary>
	private static int StarCount(LevelResults _results)
	{
		if (_results.result != LevelResults.Result.Complete)
		{
			return 0;
		}
		float spare = _results.levelData.objectiveType == LevelData.ObjectiveType.accumulative ? _results.totalIncreasedTime : _results.levelData.maxTime - _results.time;
		float share = spare / _results.levelData.maxTime;
		return 1 + (share >= 1f / 3f ? 1 : 0) + (share >= 2f / 3f ? 1 : 0);
	}

	/// <summary>
	/// Versus rounds give the winning team's player a point; other levels score player one's count.
	/// </summary>
	private int[] RoundScores(LevelData _data, TeamID _teamID)
	{
		int[] scores = new int[guiMenu.guiPlayerConfig.PlayerCount];
		if (_data.gameMode == GameMode.FoodFight || _data.gameMode == GameMode.Sumo)
		{
			if (_teamID == TeamID.TeamA && scores.Length > 0)
			{
				scores[0] = 1;
			}
			if (_teamID == TeamID.TeamB && scores.Length > 1)
			{
				scores[1] = 1;
			}
		}
		else if (scores.Length > 0)
		{
			scores[0] = CurrentLevel.objectiveProgressCount;
		}
		return scores;
	}

	/// <summary>
	/// Counts the attempt in the saved progress of the level; a completed one also counts as a
	/// complete, and becomes the best entry when it beats it (lower time, or on accumulative levels
	/// higher score).
	/// </summary>
	private void SaveProgress(LevelResults _results)
	{
		LevelData data = _results.levelData;
		Leaderboard board = LeaderboardProvider.SavedUserProgress.FirstOrDefault(__board => __board.name == data.leaderboardName);
		if (board == null)
		{
			board = new Leaderboard { name = data.leaderboardName };
			LeaderboardProvider.SavedUserProgress.Add(board);
		}
		board.attemptCount++;

		if (_results.result == LevelResults.Result.Complete)
		{
			board.completeCount++;
			if (!data.useEffects)
			{
				board.isPracticeCompleted = true;
			}

			int playerCount = guiMenu.guiPlayerConfig.PlayerCount;
			LeaderboardEntry entry = new LeaderboardEntry
			{
				name = UserDataProvider.GetCurrentUser(),
				userid = LeaderboardProvider.GenerateShortUserID(UserDataProvider.GetCurrentUser(), playerCount.ToString()),
				playercount = playerCount,
				score = _results.roundScores.Length > 0 ? _results.roundScores[0] : 0,
				time = (int)(_results.time * 1000f),
				rank = -1,
				starCount = _results.starCount
			};
			LeaderboardEntry best = board.entries.FirstOrDefault();
			bool accumulative = data.objectiveType == LevelData.ObjectiveType.accumulative;
			if (best == null || (accumulative ? entry.score > best.score : entry.time < best.time))
			{
				board.entries.Clear();
				board.entries.Add(entry);
				_results.result = LevelResults.Result.CompleteNewBest;
			}
		}
		LeaderboardProvider.SaveUserProgress();
	}
}
