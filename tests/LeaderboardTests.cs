/*
 * Drives the leaderboards view and the level select's rank against a local server that answers
 * from a JSON table file, opening screens by clicking buttons and pressing inputs. Each test
 * starts its own server and boots the game on it, because xUnit builds a new instance of the class
 * for every test and calls Dispose after it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The leaderboards view and the level select's rank, against the server stand-in on its
/// shipped tables.</summary>
public class LeaderboardTests : IDisposable
{
    /// <summary>
    /// The tables come from leaderboards.json in a LeaderboardServer folder under the test
    /// binaries' folder.
    /// </summary>
    private readonly LeaderboardServer _server = LeaderboardServer.Start(Path.Combine(AppContext.BaseDirectory, "LeaderboardServer", "leaderboards.json"));

    public LeaderboardTests()
    {
        // The URL is set before Boot, so that every request the game makes goes to this test's
        // server.
        LeaderboardProvider.ServerUrl = _server.Url;
        Play.Boot();
    }

    public void Dispose() => _server.Stop();

    private static void Click(string name) => Play.Find(name).GetComponent<Button>().onClick.Invoke();

    private static GUILeaderboardListEntry[] Rows()
    {
        Transform list = Play.Find("trn_container").transform;
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<GUILeaderboardListEntry>()).ToArray();
    }

    /// <summary>
    /// One Horizontal press turns the view one table to the right, and Settle runs before anything
    /// is checked.
    /// </summary>
    private static void PageRight()
    {
        Play.Press("Horizontal");
        Engine.Settle();
    }

    [Fact]
    public void LeaderboardsListTheTimeTableBestFirstWithTrophiesAndOwnEntry()
    {
        Click("Leaderboards");
        // The loading panel is still showing before Settle, because the answer has not been taken
        // in yet.
        Assert.True(Play.Find("trn_loading").activeSelf);
        Engine.Settle();

        Assert.False(Play.Find("trn_loading").activeSelf);
        GUILeaderboardListEntry[] rows = Rows();
        // Times sort ascending, so 01:01 comes first; the own entry, Player, is third, which is
        // why only that row's go_own is on and the level select later shows #3.
        Assert.Equal(new[] { "Ada", "Bea", "Player", "Cy" }, rows.Select(r => r.lbl_name.text));
        Assert.Equal(new[] { "01:01", "01:23", "01:37", "02:02" }, rows.Select(r => r.lbl_value.text));
        Assert.Equal(new[] { "sprt_firstPlace", "sprt_secondPlace", "sprt_thirdPlace", null }, rows.Select(r => r.img_trophy.gameObject.activeSelf ? r.img_trophy.overrideSprite.name : null));
        Assert.Equal(new[] { false, false, true, false }, rows.Select(r => r.go_own.activeSelf));

        Play.Press("Back");
        Click("Local Game");
        Click("Standard");
        Engine.Settle();
        Assert.Equal("#3", Play.Text("lbl_leaderboardRank"));
    }

    [Fact]
    public void ScoreTableListsHighestScoreFirstEvenWhenPagedBeforeTheFirstTableArrived()
    {
        Play.Click("Leaderboards");
        // The first table's answer arrives while the page turns.
        System.Threading.Thread.Sleep(1000);
        PageRight();

        // The score table sorts descending, so x21 leads; a row whose food image is active is
        // shown for a score entry.
        Assert.Equal(new[] { "x21", "x14", "x9" }, Rows().Select(r => r.lbl_value.text));
        Assert.True(Rows()[0].img_food.gameObject.activeSelf);
    }

    [Fact]
    public void EmptyTableShowsNoScores()
    {
        Click("Leaderboards");
        Engine.Settle();
        PageRight();
        PageRight();

        // Two turns from the first table reach the Picnic table, which has no entries, so the list
        // has no rows and trn_noScores is showing.
        Assert.Equal("PICNIC", Play.Text("lbl_levelname"));
        Assert.True(Play.Find("trn_noScores").activeSelf);
        Assert.Empty(Rows());
    }

    [Fact]
    public void StoppedServerShowsNoConnection()
    {
        // The server is stopped before the view opens, so its requests fail to connect; the view
        // then shows trn_noConnection, with both the requested and the loading panels off.
        _server.Stop();
        Click("Leaderboards");
        Engine.Settle();
        PageRight();

        Assert.True(Play.Find("trn_noConnection").activeSelf);
        Assert.False(Play.Find("trn_dataRequested").activeSelf);
        Assert.False(Play.Find("trn_loading").activeSelf);
        Assert.Empty(Rows());
    }
}
