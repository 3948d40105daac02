/*
 * Achievement menu that returns to the main menu on Back for player 0. Once the list has entries,
 * the first entry's Button becomes btn_first and OnEnable runs again with it set.
 */
using GameGrind;
using Rewired;

public class GUIAchievementsMenu : GUIMenuView
{
	public AchievementUIList achievementList;

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		if (ReInput.players.GetPlayer(0).GetButtonDown("Back"))
		{
			guiMenu.ShowMainMenu();
		}
		if (btn_first == null && achievementList.achievementUIObject.Count > 0)
		{
			btn_first = achievementList.achievementUIObject[0].GetComponent<UnityEngine.UI.Button>();
			OnEnable();
		}
		base.Update();
	}
}
