using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's row in the round tally: token, crown for the winner, and the old and new score.
/// </summary>
public class GUIPlayerListEntry : MonoBehaviour
{
	public Image img_playerToken;

	public Image img_playerCrown;

	public Text lbl_currentScore;

	public Text lbl_newScore;
}
