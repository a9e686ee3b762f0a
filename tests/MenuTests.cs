/*
 * Tests the main menu, store, control settings, sound, quit and mission selection. Tests that pass
 * no prefs get a first start and read the prefs file back through Saved to see what the menu
 * stored. Tests passing FirstStart false with lock values begin from a chosen unlock state. Clicks
 * are screen coordinates: x 80 and 1190 fall inside the left and right arrow rects (x 51 to 115
 * and 1165 to 1229, y 115 to 243), used at y 170 on the main menu and y 300 in the store.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void FirstStartShowsTheGunshipAndLocksTheOtherCraft()
    {
        Start();
        Assert.NotNull(Find("Gunship"));
        Assert.Null(Find("Mi24"));
        Assert.Null(Find("F16"));
        // A first start writes FirstStart false, locks both other craft and picks control scheme
        // 1.
        Assert.Contains("FirstStart\tfalse", Saved);
        Assert.Contains("F16Locked\t1", Saved);
        Assert.Contains("Mi24Locked\t1", Saved);
        Assert.Contains("ControlSetting\t1", Saved);

        // Starting scene 0 again on the same prefs file keeps the locks; with only the default
        // craft unlocked, the menu draws no buttons.
        HeadlessPlayer.Start(0);
        Assert.Contains("Mi24Locked\t1", Saved);
        Assert.DoesNotContain(HeadlessPlayer.LastScreen, d => d.Kind == "button");
    }

    [Fact]
    public void StoreStepsThroughTheCraftMarkingTheLockedOnes()
    {
        Start();
        Do("tap store");
        Assert.True(Shows("Apache") && Shows("StoreMenu/Gun_Icon1") && Shows("StoreMenu/BigGun_Icons1"));
        // The store's first page shows the default craft's description, its speed text and its two
        // gun icons.
        Assert.Contains(HeadlessPlayer.LastScreen, d => d.Content.StartsWith("Apache is a four-blade"));
        Assert.Contains(HeadlessPlayer.LastScreen, d => d.Content.StartsWith("293 km/h"));

        // Each right click moves to the next of three craft and wraps to the first. The locked
        // ones carry the Locked mark. The shown model is swapped, so the previous craft's object
        // and icons go away.
        Do("click 1190 300");
        Assert.True(Shows("Mi-24") && Shows("Locked") && Shows("StoreMenu/Big_Missile_Icon1") && Shows("StoreMenu/Missils_icon1"));
        Assert.NotNull(Find("Mi24"));
        Do("click 1190 300");
        Assert.True(Shows("F-16") && Shows("Locked") && Shows("StoreMenu/DropBombs_icon1"));
        Assert.False(Shows("StoreMenu/BigGun_Icons1"));
        Assert.NotNull(Find("F16"));
        Do("click 1190 300");
        Assert.True(Shows("Apache"));
        Assert.False(Shows("Locked"));
        Assert.Null(Find("F16"));

        // Left clicks step the other way: from the first page to the third, then the second, then
        // back.
        Do("click 80 300");
        Assert.True(Shows("F-16"));
        Do("click 80 300");
        Assert.True(Shows("Mi-24"));
        Do("click 80 300");
        Assert.True(Shows("Apache"));

        // Leaving the store from the second page restores the default craft and swaps the store
        // buttons back for the main menu buttons.
        Do("click 1190 300", "tap backbtn");
        Assert.NotNull(Find("Gunship"));
        Assert.Null(Find("Mi24"));
        Assert.NotNull(Find("MainMenuButtons"));
        Assert.Null(Find("StoreButtons"));
    }

    [Fact]
    public void StoreShowsAnUnlockedCraftWithoutTheLockMark()
    {
        // Play.Start turns each space into a tab; with the second craft unlocked, its store page
        // shows no Locked mark.
        Start(0, "FirstStart false", "Mi24Locked 0", "F16Locked 1");
        Do("tap store", "click 1190 300");
        Assert.True(Shows("Mi-24"));
        Assert.False(Shows("Locked"));
    }

    [Fact]
    public void MainMenuArrowsSwitchBetweenTheUnlockedCraftOnly()
    {
        Start(0, "FirstStart false", "Mi24Locked 0", "F16Locked 1");
        // With one extra craft unlocked, the main menu draws two arrow buttons, each 64 by 128
        // from y 115, at x 51 and 1165.
        Assert.Equal(new[] { "(51, 115, 64, 128)", "(1165, 115, 64, 128)" },
            HeadlessPlayer.LastScreen.Where(d => d.Kind == "button").Select(d => d.Rect.ToString()));
        // Right twice goes default, second, default, skipping the still locked third craft; left
        // from the default wraps to the second.
        Do("click 1190 170");
        Assert.NotNull(Find("Mi24"));
        Assert.Null(Find("Gunship"));
        Do("click 1190 170");
        Assert.NotNull(Find("Gunship"));
        Assert.Null(Find("F16"));
        Do("click 80 170");
        Assert.NotNull(Find("Mi24"));
    }

    [Fact]
    public void ControlSettingsSaveTheChosenScheme()
    {
        Start();
        // Choosing arrows saves ControlSetting 2 and moves the highlight; choosing tilt saves 1
        // and moves it back.
        Do("tap ControlSettingFun", "tap ArrowControlFun");
        Assert.Equal(2, PlayerPrefs.GetInt("ControlSetting"));
        Assert.NotNull(Find("ArrowHighlight"));
        Assert.Null(Find("TiltHighlight"));
        Do("tap TiltControlFun");
        Assert.Equal(1, PlayerPrefs.GetInt("ControlSetting"));
        Assert.Null(Find("ArrowHighlight"));
        Assert.NotNull(Find("TiltHighlight"));
        Do("tap Exitcontrol");
        Assert.Null(Find("ControlSettings"));
    }

    [Fact]
    public void SoundButtonsPauseAndResumeAllAudio()
    {
        Start();
        // The sound button pauses the global AudioListener and shows the off button, and the off
        // button resumes it.
        Do("tap Soundon1");
        Assert.True(AudioListener.pause);
        Assert.NotNull(Find("SoundOff"));
        Do("tap Soundoff1");
        Assert.False(AudioListener.pause);
        Assert.Null(Find("SoundOff"));
    }

    [Fact]
    public void MoreAppsOpensTheDevelopersStorePage()
    {
        Start();
        Do("tap moreapps");
        // Opening a page is seen only as an "open URL" line in the player's output, which the test
        // reads back.
        Assert.Contains("open URL https://play.google.com/store/apps/developer?id=MileVio", Output.ToString());
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Start();
        // Escape replaces the menu buttons with the quit panel. No restores them without quitting;
        // Yes sets HasQuit.
        Do("key Escape");
        Assert.NotNull(Find("QuitPanel"));
        Assert.Null(Find("MainMenuButtons"));
        Do("tap No");
        Assert.NotNull(Find("MainMenuButtons"));
        Assert.Null(Find("QuitPanel"));
        Assert.False(HeadlessPlayer.HasQuit);
        Do("key Escape", "tap yes");
        Assert.True(HeadlessPlayer.HasQuit);
    }

    [Fact]
    public void ReachedMissionIsWrittenOnQuitAndAtTheEndOfInput()
    {
        Start(2, "FirstStart false");
        // From mission 2, next level reaches mission 3, and quitting writes Level 3.
        Do("tap nextlevel", "tap menu", "key Escape", "tap yes");
        Assert.Contains("Level\t3", Saved);

        // Run keeps the same prefs file: it plays mission 1, then next level three times to
        // Level4, and Level 4 is written once the input runs out.
        HeadlessPlayer.Run(new System.IO.StringReader("tap play\nclick 200 250\ntap nextlevel\ntap nextlevel\ntap nextlevel"), Output);
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.Contains("Level\t4", Saved);
    }

    [Fact]
    public void CameraCirclesTheGunshipAndTheRedLightsBlink()
    {
        Start();
        var camera = Find("Main Camera").transform;
        var light = Get<Renderer>("Redlight1");
        Vector3 before = camera.position;
        // Redlight1 and Redlight4 both switch shader by 1.1 seconds, and Redlight1 switches back
        // by 2.1.
        Assert.Equal("Mobile/Particles/VertexLit Blended", light.material.shader.name);
        Do("wait 1.1");
        Assert.Equal("Mobile/Transparent/VertexLit", light.material.shader.name);
        Assert.Equal("Mobile/Transparent/VertexLit", Get<Renderer>("Redlight4").material.shader.name);
        Do("wait 1");
        Assert.Equal("Mobile/Particles/VertexLit Blended", light.material.shader.name);
        // The camera moves more than 0.5 units while its distance from the world origin stays the
        // same to two decimals.
        Assert.True(Vector3.Distance(before, camera.position) > 0.5f);
        Assert.Equal(before.magnitude, camera.position.magnitude, 2);
    }

    [Fact]
    public void PlayOpensTheMissionsWithOnlyTheReachedOnesUnlocked()
    {
        Start();
        Do("tap play");
        Assert.Equal("SelectionMenu", Application.loadedLevelName);
        // All eight missions are listed, but after a first start only Mission1 is a button and the
        // other seven show the lock. Clicking it loads scene index 1.
        for (int i = 1; i <= 8; i++) Assert.True(Shows("Mission - " + i));
        Assert.Equal(1, Count("button", "Mission1"));
        Assert.Equal(7, Count("texture", "SelectionMenu/lock"));
        Do("click 200 250");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SelectionMenuButtonsLoadTheirScenes()
    {
        Start(5);
        // Each check starts fresh in scene 5: selectionstart hides the description panel, level2
        // loads Level2, and backbtn loads MainMenu.
        Do("tap selectionstart");
        Assert.Null(Find("DescriptionStart"));
        Do("tap level2");
        Assert.Equal("Level2", Application.loadedLevelName);
        Start(5);
        Do("tap backbtn");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
