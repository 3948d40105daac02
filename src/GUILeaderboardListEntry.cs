using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the leaderboard list.
/// </summary>
public class GUILeaderboardListEntry : MonoBehaviour
{
	public Text lbl_rank;

	public void Initialise(Sprite _trophy, string _rank, string _name, int _playerCount, int _value, Sprite _foodImage, bool _isOwn)
	{
		lbl_rank.text = _rank;
	}
}
