/*
 * Drives the game through the static Play helpers and checks weapons, targeting, air strikes,
 * enemy movement and damage. Each test calls Start and then Do with timed steps such as waits,
 * taps, key presses and axis values. It then inspects the objects, tags, components and script
 * fields that result. Watch is used to sample the scene over a span of seconds, and some calls
 * pass a callback that runs while it watches.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class CombatTests
{
    /// <summary>
    /// Looked up again on each use, so it follows the Craft of the current run.
    /// </summary>
    static Helicopter_Weapon_Script Weapons => Craft.GetComponent<Helicopter_Weapon_Script>();
    /// <summary>
    /// The same bomb prefab the allied jet drops, so the bomb tests hit things the way an air
    /// strike does.
    /// </summary>
    static GameObject Bomb => Weapons.AlliedJetFighter_Prefab.GetComponent<JetBombingScript>().Bomb_prefab;

    static void DropBombOn(string name, float above)
    {
        var target = Find(name).transform.position;
        // The bomb appears `above` units over the named object's position. Find must return an
        // object here, or this line throws.
        UnityEngine.Object.Instantiate(Bomb, target + Vector3.up * above, Quaternion.identity);
    }

    [Fact]
    public void GunsFireBulletsAndRocketsAtMostEveryTenthOfASecond()
    {
        Start(1);
        Do("wait 0.5", "tap fire");
        // One tap gives two bullets and two rockets. Later tests build their hit counts on this.
        Assert.Equal(2, Named("Bullet(Clone)").Count());
        Assert.Equal(2, Named("RocketProjectile(Clone)").Count());
        Assert.Contains(Named("Bullet(Clone)"), b => b.transform.position.x > 0);

        int volleys = 0;
        for (int i = 0; i < 50; i++)
        {
            Do("key V");
            if (Find("GunRight").GetComponent<ParticleEmitter>().emit) volleys++;
        }
        // Counts the presses in which the right gun's emitter is on. The range 8 to 10 bounds how
        // many of the 50 presses may yield a volley under the tenth-of-a-second limit.
        Assert.InRange(volleys, 8, 10);
    }

    [Fact]
    public void RocketsFlyInPairsAtMostEveryThreeTenthsOfASecond()
    {
        Start(1);
        Do("wait 0.5", "tap FireRockets");
        Assert.Equal(2, Named("RocketProjectile(Clone)").Count());
        Do("wait 0.3");
        // At one pair per 0.3 s, 3 or 4 pairs fit into the watched second (at 0, 0.3, 0.6 and 0.9
        // s), which gives 6 to 8 rockets.
        Assert.InRange(Watch("RocketProjectile(Clone)", 1, command: "key B").Count, 6, 8);
    }

    [Fact]
    public void MissilesLeaveRightThenLeftAndDismantleTheSelectedTarget()
    {
        Start(1);
        Do("wait 0.2", "key F 0.2");
        var first = Named("HomingMissilePrefab(Clone)").Single();
        Assert.Empty(Named("GuideMissilePrefab(Clone)"));
        Assert.Empty(Named("MissilePrefab(Clone)"));
        // The first homing missile leaves from the right side (x > 0). The second, checked below,
        // leaves from the left.
        Assert.True(first.transform.position.x > 0);
        Do("wait 0.1");
        var selected = Helicopter_Weapon_Script.target.gameObject;
        Do("wait 5");
        // The tag "Finish" is how these tests tell that a target has been dismantled.
        Assert.Equal("Finish", selected.tag);
        Do("tap FireMissile");
        Assert.True(Named("HomingMissilePrefab(Clone)").Single().transform.position.x < 0);
        Do("wait 0.1");
        var second = Helicopter_Weapon_Script.target.gameObject;
        Assert.NotSame(selected, second);
        Do("wait 6", "tap FireMissile");
        Assert.Empty(Named("HomingMissilePrefab(Clone)"));
        // The second target may already be dismantled or gone altogether by now.
        Assert.True(second.tag == "Finish" || second == null);
    }

    [Fact]
    public void AirStrikeBombsTheCrosshairPointOncePerMission()
    {
        Start(1);
        Do("wait 0.2");
        // The crosshair point is read before the tap because the bombs are checked against it.
        Vector3 aim = Weapons.CrossHairTargetPos;
        Do("tap AlliedAttack");
        Assert.Single(Named("AlliedJet(Clone)"));
        var bombs = Watch("Bomb(Clone)", 9);
        Assert.Equal(10, bombs.Count);
        // All ten bombs land within 20 units before and 40 units beyond the aim along z.
        Assert.All(bombs, b => Assert.InRange(b.transform.position.z, aim.z - 20, aim.z + 40));
        Do("wait 6");
        Assert.Empty(Named("AlliedJet(Clone)"));
        Do("tap AlliedAttack");
        // The jet is gone, and a second tap brings no new one, so the strike works once per
        // mission.
        Assert.Empty(Named("AlliedJet(Clone)"));
    }

    [Fact]
    public void BombsDismantleWhatTheyStrikeAndTheirBlastKillsSoldiers()
    {
        Start(1);
        Do("wait 0.1");
        DropBombOn("ConvoyTank", 2.9f);
        Do("wait 0.1");
        var convoy = Find("ConvoyTank");
        Assert.InRange(convoy.transform.position.y, 2, 3);
        Assert.Equal("Finish", convoy.tag);
        // The red channel must equal 0.165 to three decimals, which is the darkened colour of a
        // dismantled tank.
        Assert.Equal(0.165f, convoy.GetComponent<ConvoyTank>().BaseRenderer.material.GetColor("_Color").r, 3);

        DropBombOn("Marine_Troop_rifle", 3);
        var soldier = Get<SoldiersScript>("Marine_Troop_rifle");
        Do("wait 1");
        Assert.Equal(EnemyStates.DEAD, soldier.enemyState);
        Assert.True(soldier.GetComponent<Animation>().IsPlaying("Die_knocked_backward"));
        Do("wait 5");
        Assert.Null(Find("Marine_Troop_rifle"));
        Assert.NotNull(Find("ConvoyTank"));
        // The tank object stays in the scene and only loses its ConvoyTank script, unlike the
        // soldier, which is removed.
        Assert.Null(convoy.GetComponent<ConvoyTank>());
    }

    [Fact]
    public void RocketsAndBulletsShareOneHitCounter()
    {
        Start(1);
        var apc = Get<Tank_APC_Script>("Tank_APC");
        Do("wait 0.5", "tap fire", "wait 0.3");
        // Two bullets plus two rockets make 4 hits, which still leaves the tag at "target".
        Assert.Equal(4, apc.CollisionsCount);
        Assert.Equal("target", apc.tag);
        Do("tap fire", "wait 0.3");
        Assert.Equal("Finish", apc.tag);
        Assert.True(apc.GetComponent<Animator>().GetBool("Destroy"));
        // Shows is checked for the "Targets (1-6)" text after a dismantle, as at the end of the
        // water tower test.
        Assert.True(Shows("Targets (1-6)"));
        Do("wait 5");
        Assert.Null(Find("Tank_APC"));
    }

    [Fact]
    public void BulletsAloneDismantleAtFourteenHits()
    {
        foreach (int before in new[] { 11, 12 })
        {
            Start(1);
            var apc = Get<Tank_APC_Script>("Tank_APC");
            apc.CollisionsCount = before;
            Do("wait 0.5", "tap fire", "wait 0.04");
            Assert.Equal(before + 2, apc.CollisionsCount);
            // After 0.04 s only the two bullets have landed. From 11 that gives 13, still
            // "target"; from 12 it gives 14, which is "Finish".
            Assert.Equal(before + 2 >= 14 ? "Finish" : "target", apc.tag);
        }
    }

    [Fact]
    public void SelectedTargetIsTheOneNearestTheCrosshairPoint()
    {
        Start(1);
        Do("wait 0.1");
        var camera = Find("main_Camera").GetComponent<Camera>();
        // The crosshair sits at the centre of the 1280 by 720 screen in x, 144 pixels above
        // centre, measured from the top.
        var crosshair = new Vector2(640, 360 - 144);
        float Distance(GameObject t)
        {
            Vector3 s = camera.WorldToScreenPoint(t.transform.position);
            // WorldToScreenPoint counts y up from the bottom, so 720 - s.y puts it in the same
            // top-down frame as the crosshair.
            return Vector2.Distance(crosshair, new Vector2(s.x, 720 - s.y));
        }
        var nearest = GameObject.FindGameObjectsWithTag("target").OrderBy(Distance).First();
        Assert.Same(nearest.transform, Helicopter_Weapon_Script.target);
        nearest.GetComponent<Tank_APC_Script>().Dismantle();
        Do("wait 0.1");
        // Six targets less the dismantled one leave 5.
        Assert.Equal(5, Weapons.TargetObjects.length);
        Assert.NotSame(nearest.transform, Helicopter_Weapon_Script.target);
    }

    [Fact]
    public void CrosshairTurnsRedWhileTheNosePointsAtATargetAndRadarShowsTargets()
    {
        Start(1);
        // One radar blip per target at the start of the mission: six in all.
        Assert.Equal(6, Count("texture", "RadarBlip"));
        Assert.False(Shows("TargetLockedPoint1ert"));
        bool red = false;
        // The callback ORs in each sample, so a single frame showing the red crosshair within 5 s
        // is enough.
        Watch("", 5, () => red |= Shows("TargetLockedPoint1ert"));
        Assert.True(red);
        Get<Tank_APC_Script>("Tank_APC").Dismantle();
        Do("wait 0.1");
        Assert.Equal(5, Count("texture", "RadarBlip"));
    }

    [Fact]
    public void ConvoyAndEnemyHelicopterGoRoundTheirWaypoints()
    {
        Start(1);
        var convoy = Get<ConvoyTank>("ConvoyTank");
        var heli = Get<EnemyHeliAI>("EnemyHeli");
        string convoyRoute = "", heliRoute = "";
        Watch("", 24, () =>
        {
            // A waypoint name is appended only when the route doesn't already end with it, so each
            // change of target is recorded once.
            if (!convoyRoute.EndsWith(convoy.Target.name)) convoyRoute += convoy.Target.name;
            if (!heliRoute.EndsWith(heli.Target.name)) heliRoute += heli.Target.name;
        });
        // The convoy is expected to start toward ConvoyPos2 and come round to it again after
        // ConvoyPos1.
        Assert.StartsWith("ConvoyPos2ConvoyPos3ConvoyPos4ConvoyPos1ConvoyPos2", convoyRoute);
        Assert.StartsWith("HeliPos2HeliPos3HeliPos4HeliPos1", heliRoute);
    }

    [Fact]
    public void TanksFireHomingMissilesOnlyWithinRange()
    {
        Start(1);
        var guided = new System.Collections.Generic.List<GameObject>();
        // Over 10.5 s after the mission start, neither kind of missile may appear.
        Assert.Empty(Watch("MissilePrefab(Clone)", 10.5f, () => guided.AddRange(Named("GuideMissilePrefab(Clone)"))));
        Assert.Empty(guided);

        Start();
        Do("tap ArrowControlFun", "tap play", "click 200 250", "tap forward", "wait 7.5", "tap forwardup");
        // The set compares by reference, so a missile seen in many samples is counted once and two
        // distinct objects count as two.
        var seen = new System.Collections.Generic.HashSet<GameObject>(System.Collections.Generic.ReferenceEqualityComparer.Instance);
        var missiles = Watch("MissilePrefab(Clone)", 3, () => seen.UnionWith(Named("GuideMissilePrefab(Clone)")));
        Assert.Single(missiles);
        Assert.Equal(2, seen.Count);
        Do("wait 2");
        // The missiles must have hurt the craft.
        Assert.True(Weapons.HealthValue < 100);
    }

    [Fact]
    public void TanksKeepTheirBacksToTheCraftAsItFliesPast()
    {
        Start();
        // A slight turn for the first 2.5 s, then 18 s of straight flight, takes the craft past
        // both tanks.
        Do("tap ArrowControlFun", "tap play", "click 200 250", "axis Horizontal 0.1", "tap forward", "wait 2.5", "axis Horizontal 0", "wait 18");
        foreach (string name in new[] { "Tank_ML", "Tank_N1" })
        {
            Transform tank = Find(name).transform;
            Vector3 away = tank.position - Craft.transform.position, forward = tank.forward;
            // Each tank must be more than 100 units behind the craft along z.
            Assert.True(away.z < -100);
            // Clearing y compares only the horizontal heading. A tank facing directly away from
            // the craft gives an angle near 0.
            away.y = forward.y = 0;
            Assert.InRange(Vector3.Angle(forward, away), 0, 1);
        }
    }

    [Fact]
    public void SoldiersRunToTheirSpotsFaceTheCraftAndFire()
    {
        Start(1);
        var gunner = Get<SoldiersScript>("Marine_Troop_RocketGun");
        Do("wait 0.1");
        Assert.Equal(EnemyStates.IDLE, gunner.enemyState);
        Do("wait 0.5");
        Assert.Equal(EnemyStates.RUN, gunner.enemyState);
        var rockets = Watch("RocketPrefab(Clone)", 11);
        var bullets = Watch("Rifle_Bullet(Clone)", 5);
        Assert.Equal(EnemyStates.FIRE, gunner.enemyState);
        Assert.NotEmpty(rockets);
        Assert.NotEmpty(bullets);
        Vector3 toCraft = Craft.transform.position - gunner.transform.position;
        // Atan2(x, z) gives the heading to the craft in degrees, and Repeat(... + 180, 360) - 180
        // wraps the difference into -180 to 180. For example, a yaw of 359 with a bearing of 1
        // gives 358 + 180 = 538, then 178, then -2.
        float facing = Mathf.Repeat(gunner.transform.eulerAngles.y - Mathf.Atan2(toCraft.x, toCraft.z) * Mathf.Rad2Deg + 180, 360) - 180;
        Assert.InRange(facing, -1, 1);
    }

    [Fact]
    public void WaterTowerLosesTwentyAHeavyHitAndFallsAtZero()
    {
        Start(1);
        var health = Get<Enemy>("Water_Tower");
        for (int i = 0; i < 4; i++)
        {
            DropBombOn("Water_Tower", 10.4f);
            Do("wait 0.1");
        }
        // Four heavy hits of 20 leave 20, which matches a starting health of 100.
        Assert.Equal(20, health.currenthealth);
        Assert.NotNull(Find("Water_Tower"));
        DropBombOn("Water_Tower", 10.4f);
        Do("wait 0.1");
        // The fifth hit takes health to zero and the tower is removed.
        Assert.Null(Find("Water_Tower"));
        Assert.True(Shows("Targets (1-6)"));
    }
}
