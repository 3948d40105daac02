/*
 * Drives the menus through the Play helpers: each test boots a fresh game, clicks buttons or feeds
 * pad controls one frame at a time, advances engine time, and checks which page is active or where
 * an object sits. Timings, texts and positions asserted here are the observable contract of the
 * menu code.
 */
using GameGrind;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The page Back lands on differs by page, so each call names its own expected target, such as
    /// Settings after Credits rather than MainMenu.
    /// </summary>
    private static void Back(string expected)
    {
        Play.Press("Back");
        Assert.True(Play.Active(expected));
    }

    [Fact]
    public void PadMovesBetweenTheMenusAndBackGoesWhereEachPageSays()
    {
        Play.Boot();
        Assert.True(Play.Active("MainMenu"));
        Play.Click("Local Game");
        // Right after the click the page is still mid-slide, left of its resting x of 0; half a
        // second later it must have arrived.
        Assert.InRange(Play.Find("LocalGame").transform.localPosition.x, -1920f, -1f);
        Engine.Run(0.5f);
        Assert.Equal(0f, Play.Find("LocalGame").transform.localPosition.x);
        Play.Click("Standard");
        Back("LocalGame");
        // FindObjectsOfType skips inactive objects, so the next Click only finds Leaderboards if
        // this button press has brought the main menu back.
        Play.Click("Back");
        Play.Click("Leaderboards");
        Back("MainMenu");
        Play.Click("Achievements");
        Back("MainMenu");
        Play.Click("Settings");
        Play.Click("Credits");
        Back("Settings");
        Play.Click("Controls");
        Back("Settings");
        // However many pages were visited, exactly one GUIMenuView may exist at the end.
        Assert.Single(Object.FindObjectsOfType<GUIMenuView>());
    }

    [Fact]
    public void AchievementsListTheirEntriesAndSelectTheFirstOnceItExists()
    {
        Play.Boot();
        // Progress on achievement 100 is recorded before the page opens, so its entry reads 1/1.
        AchievementSystem.instance.UpdateAchievement(100, 1);
        Play.Click("Achievements");
        // One extra frame lets the list build its entries before the first one can be selected.
        Engine.Step();
        AchievementUIList list = Object.FindObjectOfType<AchievementUIList>();
        Assert.Equal(2, list.achievementUIObject.Count);
        Assert.Equal("Win a Food Fight 1/1", list.achievementUIObject[0].GetComponentInChildren<Text>().text);
        Assert.Same(list.achievementUIObject[0].GetComponent<Button>(), Selectable.current);
    }

    [Fact]
    public void ControlsPageOneSchemeAPushWithinTheSchemesAndTheKnobFollows()
    {
        Play.Boot();
        Play.Click("Settings");
        Play.Click("Controls");
        GUIControlsMenu controls = Object.FindObjectOfType<GUIControlsMenu>();
        Assert.Equal("KEYBOARD", controls.lbl_levelname.text);
        Assert.False(controls.leftArrow.activeSelf);
        // The left arrow is hidden on the first scheme, so this push tests the lower bound; the
        // two right pushes after it must then reach GAMEPAD.
        Play.Press("Horizontal", -1f);
        Play.Press("Horizontal", 1f);
        Play.Press("Horizontal", 1f);
        Assert.Equal("GAMEPAD", controls.lbl_levelname.text);
        Assert.True(controls.leftArrow.activeSelf && controls.rightArrow.activeSelf);
        Engine.Run(0.5f);
        // Within half a second the knob turns to -30 degrees about z, compared to one decimal
        // place.
        Assert.Equal(-30f, Play.Find("rightKnob").transform.localEulerAngles.z, 1);
        // Each push gets its own extra frame on top of Press's, keeping the three pushes apart;
        // they end on MIXED, the last scheme, where the right arrow hides.
        for (int i = 0; i < 3; i++)
        {
            Play.Press("Horizontal", 1f);
            Engine.Step();
        }
        Assert.Equal("MIXED", controls.lbl_levelname.text);
        Assert.False(controls.rightArrow.activeSelf);
        Assert.True(controls.controls_Desktop[2].activeSelf && !controls.controls_Desktop[1].activeSelf);
    }

    [Fact]
    public void CreditsScrollHoldResetAndRepeat()
    {
        Play.Boot();
        Play.Click("Settings");
        Play.Click("Credits");
        Transform text = Play.Find("creditText").transform;
        // At 15.5 s the text is partway up; at 28.5 s it holds at 2420; by 30.5 s it is back at 0;
        // at 35.5 s it is climbing again.
        Engine.Run(15.5f);
        Assert.InRange(text.localPosition.y, 1000f, 1400f);
        Engine.Run(13f);
        Assert.Equal(2420f, text.localPosition.y);
        Engine.Run(2f);
        Assert.Equal(0f, text.localPosition.y);
        Engine.Run(5f);
        Assert.InRange(text.localPosition.y, 1f, 400f);
    }
}
