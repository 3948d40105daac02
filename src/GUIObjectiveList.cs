using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-level HUD of the objectives: list 0 is the level's objectives (team A), list 1 its secondary
/// objectives (team B). Tracks which entries are done, or the running count on accumulative levels.
/// </summary>
public class GUIObjectiveList : MonoBehaviour
{
	public Text[] lbl_lists;

	private List<bool>[] _complete = { new List<bool>(), new List<bool>() };

	public void Initialise(LevelData _data)
	{
		_complete[0] = _data.objectives.Select(__objective => false).ToList();
		_complete[1] = _data.secondaryObjectives.Select(__objective => false).ToList();
		for (int i = 0; i < lbl_lists.Length; i++)
		{
			lbl_lists[i].text = _data.objectiveType == LevelData.ObjectiveType.accumulative ? "x0" : string.Format("0/{0}", _complete[i].Count);
			lbl_lists[i].gameObject.SetActive(i == 0 || _data.gameMode == TheBreakfastClub.GameMode.FoodFight);
		}
	}

	/// <summary>
	/// Marks the entry done; index -1 takes the first entry not yet done.
	/// </summary>
	public void CompleteObjective(ObjectiveData _data, int _index, int _list = 0)
	{
		if (_index == -1)
		{
			_index = _complete[_list].IndexOf(false);
		}
		if (_index < 0 || _index >= _complete[_list].Count)
		{
			return;
		}
		_complete[_list][_index] = true;
		lbl_lists[_list].text = string.Format("{0}/{1}", GetObjectiveProgress(_list), _complete[_list].Count);
	}

	public void CompleteCumulativeObjective(int _count, int _list)
	{
		lbl_lists[_list].text = string.Format("x{0}", _count);
	}

	public int GetObjectiveProgress(int _list)
	{
		return _complete[_list].Count(__done => __done);
	}

	public bool IsListEntryComplete(int _index, int _list)
	{
		return _complete[_list][_index];
	}
}
