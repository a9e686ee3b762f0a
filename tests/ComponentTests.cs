using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ComponentTests
{
    static GameObject Obj(string name, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static void Ground() => Obj("Ground", 0, -1, 0).AddComponent<BoxCollider>().size = new Vector3(1000, 2, 1000);

    static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

    [Fact]
    public void HelicopterControlClimbsNearTheGroundAndFollowsStickAndSliders()
    {
        Scene(() => { Ground(); Obj("Craft", 0, 10, 0).AddComponent<HelicopterControlScript>(); });
        var craft = Get<HelicopterControlScript>("Craft");
        Do("wait 1");
        Assert.InRange(craft.transform.position.y, 14, 16);
        Do("axis Vertical 1", "wait 0.5");
        Assert.True(craft.transform.position.z > 1);
        Do("axis Vertical 0", "click 1100 680");
        Assert.InRange(craft.HSliderValue, 0.85f, 0.95f);
        Do("click 1200 100");
        Assert.InRange(craft.VSliderValue, -0.95f, -0.85f);
        float z = craft.transform.position.z;
        Do("wait 1");
        Assert.True(craft.transform.position.z > z + 5);
        Assert.True(Quaternion.Angle(Quaternion.identity, craft.transform.rotation) > 1);
    }

    [Fact]
    public void DashboardShowsAltitudeAndTheThrottleOfTheLinkedCraft()
    {
        Scene(() =>
        {
            Ground();
            var craft = Obj(AppLevelData.GUNSHIP_HELI_KEY, 0, 50, 0);
            var heli = craft.AddComponent<Helicopter_Script>();
            heli.enabled = false;
            heli.rotor_Velocity = 0.5f;
            var gauges = Obj("Dashboard", 0, 0, 0).AddComponent<Dashboard_Gauges_Script>();
            gauges.player_gameobject = craft;
            gauges.altimeter_texture = Texture("Altimeter");
            gauges.throttle_texture = Enumerable.Range(0, 11).Select(i => (Texture)Texture("Throttle" + i)).ToArray();
        });
        Assert.True(Shows("Altimeter"));
        Assert.True(Shows("Throttle5"));
        Assert.True(Shows("49 m"));
        Assert.True(Shows("ENG"));
        Get<Helicopter_Script>(AppLevelData.GUNSHIP_HELI_KEY).rotor_Velocity = 0.8f;
        Do("wait 0.02");
        Assert.True(Shows("Throttle8"));
    }

    [Fact]
    public void InstructionsDrawTheirTwoLabels()
    {
        Scene(() => Obj("Instructions", 0, 0, 0).AddComponent<In_Game_Instruction_Script>());
        Assert.Equal(2, HeadlessPlayer.LastScreen.Count(d => d.Kind == "label"));
        Assert.Contains(HeadlessPlayer.LastScreen, d => d.Content.StartsWith("Use the W and S keys"));
    }

    [Fact]
    public void LightPulsesWithTime()
    {
        Scene(() => Obj("Light", 0, 0, 0).AddComponent<Light>().gameObject.AddComponent<Light_Pulse_Script>());
        Do("wait 0.3");
        Assert.Equal(5 * Mathf.Sin(5 * Time.time), Get<Light>("Light").intensity, 4);
        Assert.NotEqual(0, Get<Light>("Light").intensity);
    }

    [Fact]
    public void RotorsTurnEveryFrame()
    {
        Scene(() =>
        {
            var craft = Obj("Craft", 0, 0, 0);
            var rotors = craft.AddComponent<RotorsAnimation>();
            rotors.MainRotor = Obj("MainRotor", 0, 2, 0).transform;
            rotors.TailRotor = Obj("TailRotor", 0, 1, -5).transform;
        });
        Assert.Equal(30, Quaternion.Angle(Quaternion.identity, Find("MainRotor").transform.rotation), 2);
        Do("wait 0.02");
        Assert.Equal(60, Quaternion.Angle(Quaternion.identity, Find("TailRotor").transform.rotation), 2);
    }

    [Fact]
    public void F16ShowsOnlyWhenItIsTheChosenCraft()
    {
        System.Action build = () => Obj(AppLevelData.F16_HELI_KEY, 0, 0, 0).AddComponent<F16_Store_Script>();
        Scene(build);
        Assert.Null(Find(AppLevelData.F16_HELI_KEY));
        AppLevelData.PlayerHelicopter = AppLevelData.F16_HELI_KEY;
        HeadlessPlayer.Start(100);
        Assert.NotNull(Find(AppLevelData.F16_HELI_KEY));
    }

    [Fact]
    public void MissileHitFindsTheVehicleAndPushesItselfForward()
    {
        Scene(() =>
        {
            Obj("mrap_cougar4x4_veh", 0, 0, 100);
            var missile = Obj("Missile", 0, 0, 0);
            missile.AddComponent<Rigidbody>().useGravity = false;
            missile.AddComponent<MissileHit>();
        });
        var hit = Get<MissileHit>("Missile");
        Assert.Same(Find("mrap_cougar4x4_veh"), hit.target);
        float speed = hit.GetComponent<Rigidbody>().velocity.z;
        Do("wait 0.1");
        Assert.Equal(speed + 100, hit.GetComponent<Rigidbody>().velocity.z, 1);
    }

    [Fact]
    public void HomingMissileFliesThroughOtherThingsAndExplodesOnTheNearestTarget()
    {
        Scene(() =>
        {
            var explosion = Obj("Explosion", 0, 0, 0);
            HeadlessPlayer.MakePrefab(explosion);
            var near = Obj("Near", 20, 0, 100);
            near.tag = "target";
            near.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
            var far = Obj("Far", -20, 0, 300);
            far.tag = "target";
            far.AddComponent<BoxCollider>();
            Obj("Wall", 0, 0, 20).AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
            var missile = Obj("Missile", 0, 0, 0);
            var body = missile.AddComponent<Rigidbody>();
            body.useGravity = false;
            body.velocity = new Vector3(0, 0, 50);
            missile.AddComponent<SphereCollider>();
            var homing = missile.AddComponent<HomingMissile>();
            homing.fuseDelay = 0.5f;
            homing.missileMod = Obj("MissileModel", 0, 0, 0);
            homing.smokePrefab = missile.AddComponent<ParticleSystem>();
            homing.explosion_Prefab = explosion;
        });
        Do("wait 0.5");
        Assert.NotNull(Find("Missile"));
        Assert.True(Find("Missile").transform.position.z > 21);
        Do("wait 1");
        Assert.Null(Find("Missile"));
        Assert.Null(Find("MissileModel"));
        Assert.Equal(new Vector3(20, 0, 100), Named("Explosion(Clone)").Single().transform.position);
    }

    [Fact]
    public void FenceShowsOnlyWhileSomethingTouchesIt()
    {
        Scene(() =>
        {
            var fence = Obj("Fence", 0, 0, 10);
            fence.AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
            fence.AddComponent<Renderer>();
            fence.AddComponent<BlockingFenceScript>();
            var ball = Obj("Ball", 0, 0, 0);
            var body = ball.AddComponent<Rigidbody>();
            body.useGravity = false;
            body.velocity = new Vector3(0, 0, 10);
            ball.AddComponent<SphereCollider>();
        });
        var fence = Get<Renderer>("Fence");
        Assert.False(fence.enabled);
        Do("wait 0.9");
        Assert.True(fence.enabled);
        Do("wait 1");
        Assert.False(fence.enabled);
    }
}
