/*
 * Plays whole levels through the menus and the level API, stepping frames to check level select
 * paging, saving of results, best-time rules, food fight rounds, bonus time, the kill zone,
 * outlines and the debug fast-forward key. Every test boots afresh and reaches the game through
 * the TheBreakfastClub singleton, then checks its state, its results and the texts on screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    private static TheBreakfastClub Club => TheBreakfastClub.Instance;

    /// <summary>
    /// Each name completes that food once, so a repeated name is cooked twice, and a single Step
    /// then lets the level take in the outcome.
    /// </summary>
    private static void Cook(params string[] foods)
    {
        foreach (string food in foods) Play.Find(food).GetComponent<CookableFood>().CompleteCooking();
        Engine.Step();
    }

    /// <summary>Starts a level as the menus do; its scene loads in the next frame.</summary>
    private static void Enter(string scene)
    {
        Club.EnterLoader(scene, TheBreakfastClub.GameState.Initialise, null);
        Engine.Step();
    }

    /// <summary>
    /// A positive Horizontal press, followed by one frame, moves the selection one level to the
    /// right.
    /// </summary>
    private static void Right()
    {
        Play.Press("Horizontal", 1f);
        Engine.Step();
    }

    [Fact]
    public void LevelSelectPagesTheModesLevelsAndEntersOnlyAvailableOnes()
    {
        Play.Boot();
        Play.Click("Local Game");
        Play.Click("Practice");
        // The first three standard levels have effects off, which the kill zone test below relies
        // on.
        Assert.All(Club.standardLevels.Take(3), l => Assert.False(l.useEffects));
        Assert.Equal("KITCHEN", Play.Text("lbl_LevelName"));
        Assert.Equal("--:--", Play.Text("lbl_bestTime"));
        // Three pages right from KITCHEN reach ROOFTOP, which is locked, so Action there enters
        // nothing.
        Right(); Right(); Right();
        Assert.Equal("ROOFTOP", Play.Text("lbl_LevelName"));
        Assert.True(Play.Active("trn_levelUnavailable"));
        Play.Press("Action");
        Assert.True(Club.CurrentLevel == null && Play.Active("LevelSelect"));
        // One page back (Picnic) can be entered: Action sets Initialise at once, and the next Step
        // moves the state to Game.
        Play.Press("Horizontal", -1f);
        Play.Press("Action");
        Assert.Equal(TheBreakfastClub.GameState.Initialise, Club.currentState);
        Engine.Step();
        Assert.Equal("Picnic", Club.CurrentLevel.levelData.sceneName);
        Assert.Equal(TheBreakfastClub.GameState.Game, Club.currentState);
    }

    [Fact]
    public void LevelEntryButtonLoadsItsLevel()
    {
        Play.Boot();
        Play.Click("Local Game");
        Play.Click("Match");
        Play.Click("Deli");
        Assert.Equal("Deli", Club.CurrentLevel.levelData.sceneName);
    }

    [Fact]
    public void PlayedLevelIsSavedAndShownInTheResultsAndTheLevelSelect()
    {
        Play.Boot();
        Play.Click("Local Game");
        Play.Click("Standard");
        Play.Press("Action");
        Engine.Step();
        // The level's clock starts at 90 seconds, and the first player token is placed at (-2, 0,
        // 0).
        Assert.Equal(90f, Clock.Instance.currentTime);
        Assert.Equal(new Vector3(-2, 0, 0), Club.playerCache.playerTokens[0].transform.position);
        Engine.Run(10f);
        // Two eggs and toast do not finish the list, so the state stays Game until the bacon is
        // cooked.
        Cook("Egg1", "Egg1", "Toast2");
        Assert.Equal(TheBreakfastClub.GameState.Game, Club.currentState);
        Cook("Bacon3");
        Assert.True(Play.Active("Results") && Play.Active("lbl_newBest"));
        Engine.Run(5f);
        // The five seconds that pass after completion leave the shown time at 00:10, the length of
        // the run.
        Assert.Equal("TIME: 00:10", Play.Text("lbl_levelTime"));
        // All star images are white, which matches the three stars saved below.
        Assert.All(Object.FindObjectOfType<GUIEndGameMenu>().img_stars, s => Assert.Equal(Color.white, s.color));
        Play.Press("Action");
        Engine.Step();
        Assert.True(Club.CurrentLevel == null && Play.Active("MainMenu"));

        LeaderboardProvider.LoadUserProgress();
        Leaderboard saved = LeaderboardProvider.SavedUserProgress.Single();
        Assert.Equal((1, 1, 3), (saved.attemptCount, saved.completeCount, saved.entries[0].starCount));
        // An entry of 75500 ms (01:15.5) is put first, yet the level select still shows 00:10, so
        // the best shown is the fastest time and not simply the first entry.
        saved.entries.Insert(0, new LeaderboardEntry { time = 75500 });
        Play.Click("Local Game");
        Play.Click("Standard");
        Assert.Equal("00:10", Play.Text("lbl_bestTime"));
        Assert.Equal("1/1", Play.Text("lbl_attempts"));
    }

    [Fact]
    public void OnlyAFasterRunIsANewBestAndRunningOutOfTimeFails()
    {
        Play.Boot();
        foreach (float seconds in new[] { 20f, 30f, 10f })
        {
            Enter("Kitchen");
            Engine.Run(seconds);
            Cook("Egg1", "Toast2", "Bacon3");
            // 20 s is the first completion, so it is a new best; 30 s is slower, so it only
            // completes; 10 s beats 20 s and is a new best again.
            Assert.Equal(seconds == 30f ? LevelResults.Result.Complete : LevelResults.Result.CompleteNewBest, Club.levelResults.result);
        }
        Enter("Kitchen");
        // 91 seconds is longer than the 90-second clock, so the run ends OutOfTime, and the time
        // label stays hidden.
        Engine.Run(91f);
        Assert.Equal(LevelResults.Result.OutOfTime, Club.levelResults.result);
        Assert.True(Play.Active("lbl_outOfTime") && !Play.Active("lbl_levelTime"));
        Leaderboard saved = LeaderboardProvider.SavedUserProgress.Single();
        // The four attempts count the failed run as well; only the three completions count as
        // completed, and a single entry is kept, near 10000 ms, with 100 ms of slack for frame
        // steps.
        Assert.Equal((4, 3), (saved.attemptCount, saved.completeCount));
        Assert.InRange(saved.entries.Single().time, 9900, 10100);
    }

    [Fact]
    public void FoodFightSidesFollowXAndTheFirstFullListWinsTheRound()
    {
        Play.Boot();
        // Team B has one burger more to make than team A.
        Club.versusLevels[0].secondaryObjectives.Add(new ObjectiveData { foodType = TheBreakfastClub.FoodType.Burger });
        Enter("Grill");
        Assert.Equal(TeamID.TeamA, Play.Find("Burger1").GetComponent<CookableFood>().teamID);
        Assert.Equal(TeamID.TeamB, Play.Find("Burger3").GetComponent<CookableFood>().teamID);
        Cook("Burger3", "Burger1", "Burger4", "Burger3");
        // After this sequence team B has won the only round, so roundScores reads 0 for team A and
        // 1 for team B.
        Assert.Equal(new[] { 0, 1 }, Club.levelResults.roundScores);
        Assert.Equal(1, Club.guiObjectiveList.GetObjectiveProgress(0));
        // The round has already ended, so Burger2 no longer raises progress, and the RoundEnd
        // screen stays up.
        Cook("Burger2");
        Assert.Equal(1, Club.guiObjectiveList.GetObjectiveProgress(0));
        Assert.True(Play.Active("RoundEnd"));
    }

    [Fact]
    public void AccumulativeBonusTimeIsCappedAtMaxTimeAndShownWithTheCount()
    {
        Play.Boot();
        Enter("Diner");
        Clock.Instance.currentTime = 50f;
        Play.Press("Alpha5");
        // From 50 s, one press of Alpha5 adds bonus time, giving 58 s.
        Assert.Equal(58f, Clock.Instance.currentTime, 1);
        Engine.Step();
        Play.Press("Alpha5");
        // The second press is capped at 60 s, so only 2 s are added, and the running total of
        // added time is 8 + 2 = 10.
        Assert.Equal(60f, Clock.Instance.currentTime, 2);
        Assert.Equal(10f, Club.levelResults.totalIncreasedTime, 0);
        Engine.Run(64f);
        Assert.Equal(LevelResults.Result.CompleteNewBest, Club.levelResults.result);
        // The second child of Objective1 shows the number of bonuses taken, x2.
        Assert.Equal("x2", Play.Find("Objective1").transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("TIME: 01:10", Play.Text("lbl_levelTime"));
    }

    [Theory]
    [InlineData(2, 1, true, TeamID.TeamA)]
    [InlineData(1, 2, true, TeamID.TeamB)]
    [InlineData(1, 1, true, TeamID.Draw)]
    public void TimeRunningOutDecidesByTheCounts(int teamA, int teamB, bool won, TeamID winner)
    {
        Play.Boot();
        Enter("Grill");
        var outcomes = new List<(bool, TeamID)>();
        Club.CurrentLevel.LevelComplete += (result, team) => outcomes.Add((result, team));
        // The two counts are set directly, so the outcome depends only on them: 2 to 1 means team
        // A wins, 1 to 2 means team B wins, and 1 to 1 is a Draw that still reports true.
        Club.CurrentLevel.objectiveProgressCount = teamA;
        Club.CurrentLevel.secondaryProgressCount = teamB;
        // 61 seconds outlasts the level's clock, and LevelComplete must fire exactly once.
        Engine.Run(61f);
        Assert.Equal((won, winner), outcomes.Single());
    }

    [Fact]
    public void KillZoneResetsFallenThingsInPracticeAndFailsTheLevelWithEffects()
    {
        Play.Boot();
        Enter("Kitchen");
        Transform butter = Play.Find("Butter").transform;
        Vector3 start = butter.position;
        // At y = -10 the butter is in the kill zone; with effects off it goes back to its start
        // and the game carries on.
        butter.position = new Vector3(0, -10, 0);
        Engine.Step();
        Assert.Equal(start, butter.position);
        Assert.Equal(TheBreakfastClub.GameState.Game, Club.currentState);

        Club.CurrentLevel.levelData.useEffects = true;
        // With useEffects on, the same fall fails the level instead, and it is not reported as
        // running out of time.
        butter.position = new Vector3(0, -10, 0);
        Engine.Step();
        Assert.Equal(LevelResults.Result.Failed, Club.levelResults.result);
        Assert.False(Play.Active("lbl_outOfTime"));
    }

    [Fact]
    public void OutlinesCollectedTurnOffAndOnAndSkippingFailsTheLevel()
    {
        Play.Boot();
        Enter("Kitchen");
        Level level = Club.CurrentLevel;
        level.GetAllActiveOutlines();
        // The Kitchen level holds three active outlines; turning them off and then on changes
        // every one of them.
        Assert.Equal(3, level.activeOutlines.Count);
        level.TurnOffOutlines();
        Assert.DoesNotContain(level.activeOutlines, o => o.enabled);
        level.TurnOnOutlines();
        Assert.All(level.activeOutlines, o => Assert.True(o.enabled));
        level.SkipLevel();
        Assert.Equal(LevelResults.Result.Failed, Club.levelResults.result);
    }

    [Fact]
    public void DebugBuildKeyFastForwardsWhileHeld()
    {
        Play.Boot();
        Enter("Grill");
        Play.Press("Alpha2");
        // The key is only fed for the current frame, so timeScale is 25 while it is held and goes
        // back to 1 after the next Step.
        Assert.Equal(25f, Time.timeScale);
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
    }
}
