/*
 * Plays local versus matches from the main menu, using each team's debug key to finish rounds and
 * engine time to pass tallies and timers. Tests check arena order, scores in LevelResults, the end
 * screen, achievements and the return to the menu.
 */
using UnityEngine;
using Xunit;

public class VersusTests
{
    private static TheBreakfastClub Club => TheBreakfastClub.Instance;
    private static GUIEndRoundMenu Round => Club.guiMenu.guiEndRoundMenu;

    /// <summary>
    /// Every match starts from a fresh boot through the Local Game and Match buttons.
    /// </summary>
    private static void StartMatch(string kind)
    {
        Play.Boot();
        Play.Click("Local Game");
        Play.Click("Match");
        Play.Click(kind);
    }

    /// <summary>Completes both of a team's objectives with its debug key, then waits out the tally.</summary>
    private static void WinRound(string key, float wait = 11f)
    {
        // The extra Step keeps the two presses apart so both objectives register; the wait then
        // covers the round's tally.
        Play.Press(key);
        Engine.Step();
        Play.Press(key);
        Engine.Run(wait);
    }

    [Fact]
    public void FoodFightMatchPlaysTheChosenArenasUntilAPlayerReachesTheTarget()
    {
        Play.Boot();
        Play.Click("Local Game");
        Play.Click("Match");
        // Pushing right raises the option to 5; the test then pushes left before starting the
        // match.
        Play.Press("Horizontal", 1f);
        Assert.Equal("5", Play.Text("lbl_option"));
        Engine.Step();
        Play.Press("Horizontal", -1f);
        Play.Click("Food Fight");
        // The first round plays the first randomly chosen arena.
        Assert.Same(Club.versusLevels[GUIRandomLevelSelect.chosenIndexes[0]], Club.CurrentLevel.levelData);
        Engine.Run(1f);
        GUIVs splash = Object.FindObjectOfType<GUIVs>();
        Assert.Equal((0f, 0.85757f), (splash.blue.localPosition.y, splash.vs.localScale.x));
        WinRound("Alpha0");
        // Alpha0 scores for the second slot, and the next round moves to the second chosen arena.
        Assert.Equal(new[] { 0, 1 }, LevelResults.currentScores);
        Assert.Same(Club.versusLevels[GUIRandomLevelSelect.chosenIndexes[1]], Club.CurrentLevel.levelData);
        WinRound("Alpha9");
        WinRound("Alpha9");
        Assert.Equal(new[] { 2, 1 }, LevelResults.currentScores);
        // The deciding round needs only 6 s before the end screen shows.
        WinRound("Alpha9", 6f);
        Assert.Equal("PLAYER 1 WINS", Round.lbl_levelName.text);
        Assert.True(Round.playerEntries[0].img_playerCrown.gameObject.activeSelf);
        Assert.True(AchievementSystem.instance.achievements.Find(a => a.id == 100).Unlocked);
        // Action on the end screen returns to the main menu and clears the level.
        Play.Press("Action");
        Engine.Step();
        Assert.True(Play.Active("MainMenu") && Club.CurrentLevel == null);
    }

    [Fact]
    public void TheWheelWrapsToTheFirstChosenArenaAfterTheSixth()
    {
        StartMatch("Food Fight");
        // Setting the wheel to its sixth slot makes the next win wrap it to 0.
        GUIRandomLevelSelect.index = 5;
        WinRound("Alpha9");
        Assert.Equal(0, GUIRandomLevelSelect.index);
        Assert.Same(Club.versusLevels[GUIRandomLevelSelect.chosenIndexes[0]], Club.CurrentLevel.levelData);
    }

    [Fact]
    public void SumoMatchEndsAfterFiveRoundsInADrawWhenNobodyScores()
    {
        StartMatch("Sumo");
        // With no input, each Sumo round ends after 38 s and the next numbered arena loads.
        for (int round = 1; round <= 5; round++)
        {
            Assert.Equal("Sumo " + round, Club.CurrentLevel.levelData.sceneName);
            Engine.Run(38f);
        }
        // After five scoreless rounds the match ends in a draw, unlocks achievement 102 and clears
        // the scores.
        Assert.Equal("DRAW", Round.lbl_levelName.text);
        Assert.True(AchievementSystem.instance.achievements.Find(a => a.id == 102).Unlocked);
        Assert.Null(LevelResults.currentScores);
    }
}
