/*
 * Tests flight in the mission scenes. Each test starts scene 1 directly or reaches it through the
 * menu, where a click at 200 250 picks the first mission. It then steers the Player-tagged craft
 * with axis, drag and tap commands and checks position, heading and the chase camera.
 * ArrowControls chooses the arrow scheme before play, so its tests get forward and backward
 * buttons instead of the joystick. Play.Start clears the static moveForward and moveBackward flags
 * before every test.
 */
using UnityEngine;
using Xunit;
using static Play;

public class FlightTests
{
    /// <summary>
    /// Taps the arrow scheme in the main menu, then opens the mission list and picks the first
    /// mission.
    /// </summary>
    static void ArrowControls()
    {
        Start();
        Do("tap ArrowControlFun", "tap play", "click 200 250");
    }

    [Fact]
    public void MissionStartsWithTheChosenCraftAndItsHud()
    {
        Start();
        Do("tap play", "click 200 250");
        // Starting from the menu loads Level1 with only the default craft, ten health dots and the
        // target counter at zero of six.
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.NotNull(Find("Gunship"));
        Assert.Null(Find("Mi24"));
        Assert.Null(Find("F16"));
        Assert.Equal(10, Count("texture", "GamePlay/HealthDot"));
        Assert.True(Shows("Targets (0-6)"));
        Assert.True(Shows("TargetPoint"));
    }

    [Fact]
    public void StickFliesAlongTheNoseAndTurnsThenHovers()
    {
        Start(1);
        Do("axis Vertical 1", "axis Horizontal 0.1", "wait 2");
        var craft = Craft.transform;
        // Two seconds of full stick with a slight turn carry the craft 75 to 81 units along z and
        // yaw it 2 to 30 degrees.
        Assert.InRange(craft.position.z, 75, 81);
        Assert.InRange(craft.eulerAngles.y, 2, 30);
        Do("axis Vertical 0", "axis Horizontal 0", "wait 0.1");
        // The short wait lets the release take effect before the hover point is taken; over the
        // next second the craft keeps that point to three decimals.
        Vector3 hover = craft.position;
        Do("wait 1");
        Assert.Equal(0, Vector3.Distance(hover, craft.position), 3);
        var camera = Find("main_Camera").transform;
        // The camera sits above the craft and more than ten units behind it along the craft's
        // forward axis.
        Assert.True(camera.position.y > craft.position.y);
        Assert.True(Vector3.Dot(camera.position - craft.position, craft.forward) < -10);
    }

    [Fact]
    public void StickNeedsBothAxesToFlyForward()
    {
        Start(1);
        // Vertical alone, and negative Vertical with Horizontal, both leave z at 0 to three
        // decimals.
        Do("axis Vertical 1", "wait 1");
        Assert.Equal(0, Craft.transform.position.z, 3);
        Do("axis Vertical -1", "axis Horizontal 0.1", "wait 1");
        Assert.Equal(0, Craft.transform.position.z, 3);
    }

    [Fact]
    public void DragRaisesTheSliderAndTheCraftClimbsUpToSixty()
    {
        Start(1);
        Do("axis Vertical 1", "axis Horizontal 0.01", "drag 0 360", "wait 2");
        // The drag sets the follow camera's height to 30, and the craft reaches 35 to 37 in two
        // seconds, levelling just above 60 ten seconds later.
        Assert.Equal(30, Get<SmoothFollow>("main_Camera").height);
        Assert.InRange(Craft.transform.position.y, 35, 37);
        Assert.True(Find("main_Camera").transform.position.y > 50);
        Do("wait 10");
        Assert.InRange(Craft.transform.position.y, 60, 60.2f);
    }

    [Fact]
    public void ArrowButtonsFlyForwardAndBack()
    {
        ArrowControls();
        Assert.Null(Find("Joystick"));
        Assert.NotNull(Find("ForwardButton"));
        Assert.NotNull(Find("BackwardButton"));
        // Each second on a button moves about 20 units: forward to about 40, then back to about
        // 20.
        Do("tap forward", "wait 1", "tap forwardup");
        Assert.InRange(Craft.transform.position.z, 39, 42);
        Do("tap backward", "wait 1", "tap backwardup");
        Assert.InRange(Craft.transform.position.z, 19, 22);

        // A fresh start without the arrow choice uses the default scheme, so the joystick returns
        // and the buttons are gone.
        Start();
        Do("tap play", "click 200 250");
        Assert.NotNull(Find("Joystick"));
        Assert.Null(Find("ForwardButton"));
    }

    [Fact]
    public void RangeFenceStopsTheCraftUntilItFliesBack()
    {
        ArrowControls();
        var fence = Get<Renderer>("BlockingFence");
        // Holding forward for 24 seconds stops the craft near z 900 with the fence shown; one more
        // second does not move it.
        Do("tap forward", "wait 24");
        float stopped = Craft.transform.position.z;
        Assert.InRange(stopped, 895, 905);
        Assert.True(fence.enabled);
        Do("wait 1");
        Assert.Equal(stopped, Craft.transform.position.z, 1);
        // Releasing forward and holding backward for a second moves it more than 15 units back and
        // hides the fence.
        Do("tap forwardup", "tap backward", "wait 1");
        Assert.True(Craft.transform.position.z < stopped - 15);
        Assert.False(fence.enabled);
    }

    [Fact]
    public void DescriptionHidesTwoSecondsAfterTheTap()
    {
        Start(1);
        // The description is still there at 1.5 seconds and gone by 2.1, so it hides at about two
        // seconds.
        Do("tap DESCRIPTION", "wait 1.5");
        Assert.NotNull(Find("Description"));
        Do("wait 0.6");
        Assert.Null(Find("Description"));
    }

    [Fact]
    public void RotorsTurnWhileFlying()
    {
        Start(1);
        var rotor = Find("MainRotor").transform;
        Quaternion before = rotor.rotation;
        // A tenth of a second of flight turns the main rotor by more than a degree.
        Do("axis Vertical 1", "axis Horizontal 0.1", "wait 0.1");
        Assert.True(Quaternion.Angle(before, rotor.rotation) > 1);
    }
}
