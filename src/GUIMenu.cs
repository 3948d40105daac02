/*
 * Every Show method goes through ShowPage, which deactivates all eleven pages and then activates
 * one. ShowLevelSelect configures the level select for the mode before showing it. Knob turns are
 * separate from page changes and use unscaled time, so they still play while Time.timeScale is 0.
 */
using UnityEngine;

/// <summary>
/// The menu canvas: shows one page at a time and turns the two menu knobs to the page index.
/// </summary>
public class GUIMenu : MonoBehaviour
{
	[Header("Pages")]
	public GUIMenuView mainMenu;

	public GUIMenuView settingsMenu;

	public GUIGameMenu gameMenu;

	public GUILevelSelect levelSelect;

	public GUILeaderboardMenu leaderboardMenu;

	public GUIAchievementsMenu achievementsMenu;

	public GUIControlsMenu controlsMenu;

	public GUICreditsMenu creditsMenu;

	public GUIPlayerConfig guiPlayerConfig;

	public GUIEndGameMenu guiEndGameMenu;

	public GUIEndRoundMenu guiEndRoundMenu;

	[Header("Knobs")]
	public RectTransform leftKnob;

	public RectTransform rightKnob;

	private const float KNOB_STEP = 30f;

	private const float KNOB_TIME = 0.25f;

	public void ShowMainMenu()
	{
		ShowPage(mainMenu);
	}

	public void ShowSettingsMenu()
	{
		ShowPage(settingsMenu);
	}

	public void ShowLocalGame()
	{
		ShowPage(gameMenu);
	}

	/// <summary>
	/// Mode as GUILevelSelect.ConfigureLevels takes it: 0 practice, 1 standard, 2 five second, 3 versus.
	/// </summary>
	public void ShowLevelSelect(int _mode)
	{
		levelSelect.ConfigureLevels(_mode);
		ShowPage(levelSelect);
	}

	public void ShowLeaderboards()
	{
		ShowPage(leaderboardMenu);
	}

	public void ShowAchievements()
	{
		ShowPage(achievementsMenu);
	}

	public void ShowControls()
	{
		ShowPage(controlsMenu);
	}

	public void ShowCredits()
	{
		ShowPage(creditsMenu);
	}

	public void ShowVersusMatch()
	{
		ShowPage(guiPlayerConfig);
	}

	public void HideAll()
	{
		// This list includes the end-game and end-round menus, which have no Show method here, so
		// any page change closes them too.
		GUIMenuView[] pages = { mainMenu, settingsMenu, gameMenu, levelSelect, leaderboardMenu, achievementsMenu, controlsMenu, creditsMenu, guiPlayerConfig, guiEndGameMenu, guiEndRoundMenu };
		foreach (GUIMenuView page in pages)
		{
			page.gameObject.SetActive(false);
		}
	}

	public void RotateLeftKnob(int _index)
	{
		RotateKnob(leftKnob, _index);
	}

	public void RotateRightKnob(int _index)
	{
		RotateKnob(rightKnob, _index);
	}

	private void ShowPage(GUIMenuView _page)
	{
		// Hiding first means re-showing the open page toggles it off and on, which runs its
		// OnEnable again and reselects btn_first.
		HideAll();
		_page.gameObject.SetActive(true);
	}

	private void RotateKnob(RectTransform _knob, int _index)
	{
		// Cancelling first keeps an unfinished turn from competing with the new one.
		LeanTween.cancel(_knob);
		// The angle is absolute: index 2 gives -60 degrees over 0.25 s, with easeOutBack
		// overshooting before it settles.
		LeanTween.rotate(_knob, _index * -KNOB_STEP, KNOB_TIME).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(useUnScaledTime: true);
	}
}
