using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a versus match: a FoodFight match on six arenas drawn from the versus levels, played in
/// the drawn order, or a Sumo match on the rice-ball arenas.
/// </summary>
public class GUIRandomLevelSelect : MonoBehaviour
{
	private const int ARENA_COUNT = 6;

	/// <summary>
	/// The arena being played, as a position in chosenIndexes.
	/// </summary>
	public static int index;

	/// <summary>
	/// The drawn arenas, as indexes into TheBreakfastClub.versusLevels.
	/// </summary>
	public static int[] chosenIndexes = new int[ARENA_COUNT];

	public void StartFoodFightMatch()
	{
		List<LevelData> levels = TheBreakfastClub.Instance.versusLevels;
		List<int> pool = new List<int>();
		for (int i = 0; i < ARENA_COUNT; i++)
		{
			// Draws without repeats while arenas remain; with fewer than six, the draw starts over.
			if (pool.Count == 0)
			{
				for (int j = 0; j < levels.Count; j++)
				{
					pool.Add(j);
				}
			}
			int pick = Random.Range(0, pool.Count);
			chosenIndexes[i] = pool[pick];
			pool.RemoveAt(pick);
		}
		index = 0;
		StartMatch(levels[chosenIndexes[index]]);
	}

	public void StartSumoMatch()
	{
		StartMatch(TheBreakfastClub.Instance.riceballLevels[0]);
	}

	private void StartMatch(LevelData _level)
	{
		LevelResults.currentScores = null;
		TheBreakfastClub.Instance.guiMenu.guiEndRoundMenu._roundCount = 1;
		TheBreakfastClub.Instance.EnterLoader(_level.sceneName, TheBreakfastClub.GameState.Initialise, _level.previewImage);
	}
}
