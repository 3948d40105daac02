using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the leaderboard list.
/// </summary>
public class GUILeaderboardListEntry : MonoBehaviour
{
	public Text lbl_rank;
	public Text lbl_name;
	public Text lbl_playerCount;
	public Text lbl_value;
	public Image img_trophy;
	public Image img_food;
	public GameObject go_own;                               //The highlight of the player's own entry

	/// <summary>
	/// Fills the row; without a food image the value is a time in milliseconds shown as mm:ss,
	/// with one it is a score shown as "x" and the count beside the image.
	/// </summary>
	public void Initialise(Sprite _trophy, string _rank, string _name, int _playerCount, int _value, Sprite _foodImage, bool _isOwn)
	{
		lbl_rank.text = _rank;
		img_trophy.overrideSprite = _trophy;
		img_trophy.gameObject.SetActive(_trophy != null);
		lbl_name.text = _name;
		lbl_playerCount.text = _playerCount.ToString();
		img_food.overrideSprite = _foodImage;
		img_food.gameObject.SetActive(_foodImage != null);

		if (_foodImage == null)
		{
			TimeSpan _time = TimeSpan.FromMilliseconds(_value);
			lbl_value.text = string.Format("{0:00}:{1:00}", (int)_time.TotalMinutes, _time.Seconds);
		}
		else
		{
			lbl_value.text = string.Format("x{0}", _value);
		}

		go_own.SetActive(_isOwn);
	}
}
