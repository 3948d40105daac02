using UnityEngine;

/// <summary>
/// Versus setup page: the players in the game, the "first to" target and the match buttons.
/// </summary>
public class GUIPlayerConfig : GUIMenuView
{
	/// <summary>
	/// The players taking part: one per active player token.
	/// </summary>
	public int PlayerCount
	{
		get { return TheBreakfastClub.Instance.playerCache.GetActiveTokenCount(); }
	}

	protected override void OnBackButtonPressed()
	{
		guiMenu.ShowLocalGame();
	}
}
