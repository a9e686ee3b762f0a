/*
 * Tests single scene components in the headless player. Each test starts a scene through
 * Play.Start, which writes fresh prefs and resets statics, then drives frames with Do commands. It
 * checks transforms, renderers, lights and the last drawn screen. The helicopter, missile and
 * fence tests share the Tutorial scene index; the dashboard and light tests use scene 1; the rotor
 * and instructions tests use the default scene 0. Positions depend on frame stepping, so most
 * checks use ranges rather than exact values.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ComponentTests
{
    /// <summary>
    /// Scene index passed to Play.Start by the tests that need the helicopter, the missiles, the
    /// vehicle and the fence.
    /// </summary>
    const int Tutorial = 6;

    [Fact]
    public void HelicopterControlClimbsNearTheGroundAndFollowsStickAndSliders()
    {
        Start(Tutorial);
        var craft = Find("Helicopter").transform;
        Do("wait 1");
        // After one second with no input the craft has climbed to about 15 units.
        Assert.InRange(craft.position.y, 14, 16);
        Do("axis Vertical 1", "wait 0.5");
        Assert.InRange(craft.position.z, 6, 9);
        // The two clicks set the sliders, after which the screen holds exactly one slider reading
        // 0.9 and one reading -0.9.
        Do("axis Vertical 0", "click 1100 680", "click 1200 100");
        Assert.Equal(1, Count("slider", "0.9"));
        Assert.Equal(1, Count("slider", "-0.9"));
        float z = craft.position.z;
        Do("wait 1");
        // With the stick released and the sliders set, the craft still covers 8 to 10 units of z
        // per second and has tilted more than a degree from upright.
        Assert.InRange(craft.position.z, z + 8, z + 10);
        Assert.True(Quaternion.Angle(Quaternion.identity, craft.rotation) > 1);
        Do("wait 5");
        // Five more seconds let the height settle in a narrow band just above 31.
        Assert.InRange(craft.position.y, 31, 31.2f);
    }

    [Fact]
    public void DashboardShowsAltitudeAndTheThrottleOfTheChosenCraft()
    {
        Start(1);
        Assert.True(Shows("Altimeter") && Shows("Throttle5") && Shows("29 m") && Shows("ENG"));
        // Both axes are set because the craft only flies forward when both are nonzero; the drag
        // raises the throttle slider, and twelve seconds let the altimeter go from 29 m to 59 m.
        Do("axis Vertical 1", "axis Horizontal 0.01", "drag 0 360", "wait 12");
        Assert.True(Shows("59 m") && Shows("Throttle5"));
    }

    [Fact]
    public void TutorialStartsByNameAndShowsTheInstructions()
    {
        Start();
        // Feeds a single scripted command from the string and starts the scene by name; output
        // goes to the writer Play.Start set up.
        HeadlessPlayer.Run(new System.IO.StringReader("show"), Output, "Tutorial");
        Assert.Contains("scene Tutorial", Output.ToString());
        // The instructions screen has exactly two labels, one of them the control text.
        Assert.Equal(2, HeadlessPlayer.LastScreen.Count(d => d.Kind == "label"));
        Assert.Contains(HeadlessPlayer.LastScreen, d => d.Content.StartsWith("Use the W and S keys"));
    }

    [Fact]
    public void LightPulsesBetweenFiveAndMinusFiveAboutEveryOneAndAQuarterSeconds()
    {
        Start(1);
        var light = Get<Light>("PulseLight");
        var seen = new System.Collections.Generic.List<float>();
        // Samples the intensity once per frame for 63 frames (1.26 / 0.02). The empty name gathers
        // no objects, so only the callback matters.
        Watch("", 1.26f, () => seen.Add(light.intensity));
        Assert.InRange(seen.Max(), 4.9f, 5);
        Assert.InRange(seen.Min(), -5, -4.9f);
        // One more 1.26 second period brings the intensity back within 0.1 of the last sample, so
        // the pulse repeats.
        Do("wait 1.26");
        Assert.Equal(seen.Last(), light.intensity, 0.1f);
    }

    [Fact]
    public void MenuCraftRotorsTurnEveryFrame()
    {
        Start();
        // The main rotor already stands 30 degrees from identity at start; one 0.02 second frame
        // later the tail rotor is at 60, each within 2 degrees.
        Assert.Equal(30, Quaternion.Angle(Quaternion.identity, Find("MainRotor").transform.rotation), 2);
        Do("wait 0.02");
        Assert.Equal(60, Quaternion.Angle(Quaternion.identity, Find("TailRotor").transform.rotation), 2);
    }

    [Fact]
    public void MissileHitFindsTheVehicleAndPushesOnTowardIt()
    {
        Start(Tutorial);
        var missile = Find("Missile").transform;
        var vehicle = Find("mrap_cougar4x4_veh").transform;
        // MissileHit has picked the vehicle as its target by the time the scene has started.
        Assert.Same(vehicle.gameObject, missile.GetComponent<MissileHit>().target);
        float start = Vector3.Distance(missile.position, vehicle.position);
        Do("wait 1");
        float first = start - Vector3.Distance(missile.position, vehicle.position);
        Do("wait 1");
        // first is the distance closed in the first second. second removes that again, so it is
        // what was closed in the next second. For example, 2 units then more than 4 shows the
        // missile speeding up.
        float second = start - first - Vector3.Distance(missile.position, vehicle.position);
        Assert.True(first > 1 && second > 2 * first);
    }

    [Fact]
    public void HomingMissileWaitsForItsFuseThenExplodesOnTheVehicle()
    {
        Start(Tutorial);
        // At 1.9 seconds the fuse has not fired yet. By 2.9 seconds the missile and its model are
        // gone, and exactly one explosion sits at the vehicle's position.
        Do("wait 1.9");
        Assert.NotNull(Find("HomingMissile"));
        Do("wait 1");
        Assert.Null(Find("HomingMissile"));
        Assert.Null(Find("HomingMissileModel"));
        Assert.Equal(Find("mrap_cougar4x4_veh").transform.position, Named("Explosion(Clone)").Single().transform.position);
    }

    [Fact]
    public void FenceShowsOnlyWhileTheHelicopterTouchesIt()
    {
        Start(Tutorial);
        var fence = Get<Renderer>("Fence");
        // The fence renderer starts hidden, shows once forward flight brings the craft against it,
        // and hides again half a second later.
        Assert.False(fence.enabled);
        Do("axis Vertical 1", "wait 1.5");
        Assert.True(fence.enabled);
        Do("wait 0.5");
        Assert.False(fence.enabled);
    }
}
