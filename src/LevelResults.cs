using System.Collections.Generic;

/// <summary>
/// The outcome of one played level, filled when the level completes and shown by the results and
/// round menus.
/// </summary>
public class LevelResults
{
	public enum Result
	{
		Failed,
		OutOfTime,
		Complete,
		CompleteNewBest
	}

	/// <summary>
	/// Running totals of a versus match, one per player; null between matches.
	/// </summary>
	public static int[] currentScores;

	public LevelData levelData;
	public Result result;
	public int starCount;
	public float time;
	public float totalIncreasedTime;
	public int[] roundScores = new int[0];
	public Dictionary<ObjectiveData, int> levelObjectives = new Dictionary<ObjectiveData, int>();

	/// <summary>
	/// Adds this round's scores to the match totals.
	/// </summary>
	public void ApplyScores()
	{
		for (int i = 0; i < roundScores.Length && i < currentScores.Length; i++)
		{
			currentScores[i] += roundScores[i];
		}
	}
}
