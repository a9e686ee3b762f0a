/*
 * Tests health, failure, completion, saved progress, pause and scene loading within missions. The
 * helpers trigger game events directly. HitCraftWith spawns an enemy projectile in front of the
 * craft, and ShootTheWaterTower spawns the craft's bullet inside the tower; both then wait 0.04
 * seconds. DismantleVehicles calls Dismantle on five named enemies, and DismantleAllTargets adds
 * the water tower's SetTag. Ads counts "ad shown" lines in the output, so a test can check that
 * exactly one ad followed a failure or a win.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MissionFlowTests
{
    /// <summary>
    /// Evaluated on every access, so it always follows the craft spawned by the latest Start.
    /// </summary>
    static Helicopter_Weapon_Script Weapons => Craft.GetComponent<Helicopter_Weapon_Script>();

    // An enemy projectile made from the prefab its shooter holds, touching the craft's nose.
    static void HitCraftWith(GameObject prefab)
    {
        // The 0.04 second wait lets the hit be handled before the test reads health.
        UnityEngine.Object.Instantiate(prefab, Craft.transform.position + new Vector3(0, 0, 5.2f), Quaternion.identity);
        Do("wait 0.04");
    }

    static void DismantleVehicles()
    {
        // These are five of the mission's six targets; the water tower is left to
        // DismantleAllTargets or to bullets.
        Get<Tank_APC_Script>("Tank_APC").Dismantle();
        Get<Tank_ML_Script>("Tank_ML").Dismantle();
        Get<Tank_N1_Script>("Tank_N1").Dismantle();
        Get<ConvoyTank>("ConvoyTank").Dismantle();
        Get<EnemyHeliAI>("EnemyHeli").Dismantle();
    }

    static void DismantleAllTargets()
    {
        DismantleVehicles();
        Get<DestroyObjects_Script>("Water_Tower").SetTag();
    }

    // One of the craft's bullets fired from inside the water tower.
    static void ShootTheWaterTower()
    {
        // Spawning at the tower's own position makes the bullet hit it at once.
        UnityEngine.Object.Instantiate(Weapons.BulletPrefab, Find("Water_Tower").transform.position, Quaternion.identity);
        Do("wait 0.04");
    }

    [Fact]
    public void EachEnemyProjectileTakesItsShareOfHealth()
    {
        Start(1);
        Do("wait 0.1");
        // Traced damage: Tank_N1's missile 100 to 90, Tank_ML's 90 to 85, the rocket 85 to 80, the
        // rifle bullet 80 to 77. The HUD shows nine dots at 90 and eight at 77.
        HitCraftWith(Get<Tank_N1_Script>("Tank_N1").MissilePrefab);
        Assert.Equal(90, Weapons.HealthValue);
        Assert.Equal(9, Count("texture", "GamePlay/HealthDot"));
        HitCraftWith(Get<Tank_ML_Script>("Tank_ML").MissilePrefab);
        Assert.Equal(85, Weapons.HealthValue);
        HitCraftWith(Get<SoldierWeapon>("Marine_Troop_RocketGun").RocketPrefab);
        Assert.Equal(80, Weapons.HealthValue);
        HitCraftWith(Get<SoldierWeapon>("Marine_Troop_rifle").BulletPrefab);
        Assert.Equal(77, Weapons.HealthValue);
        Assert.Equal(8, Count("texture", "GamePlay/HealthDot"));
    }

    [Fact]
    public void AtNoHealthTheCraftExplodesAndTheMissionFailsWithOneAd()
    {
        Start(1);
        Do("wait 0.1");
        // At 10 health one 10-point missile kills the craft. The body and cockpit are removed, and
        // the failed dialog appears 2.5 to 3.5 seconds later with weapons off. One ad then follows
        // within three seconds.
        Weapons.HealthValue = 10;
        HitCraftWith(Get<Tank_N1_Script>("Tank_N1").MissilePrefab);
        Assert.Null(Find("Body"));
        Assert.Null(Find("Cockpit"));
        Assert.NotEmpty(Named("Explosion(Clone)"));
        Do("wait 2.5");
        Assert.Null(Find("FailedDialog"));
        Do("wait 1");
        Assert.Equal(GameStates.FAILED, GamePlayGUI.gameState);
        Assert.NotNull(Find("FailedDialog"));
        Assert.Null(Find("GameButtons"));
        Assert.False(Weapons.enabled);
        Do("wait 3");
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void TouchingTheObstacleCrashesTheCraft()
    {
        Start(1);
        // Flying backward for 3.5 seconds reaches an obstacle beyond z -60. It disables the
        // helicopter script and leads to the failed dialog and one ad.
        Do("tap backward", "wait 3.5");
        Assert.False(Craft.GetComponent<Helicopter_Script>().enabled);
        Assert.Null(Find("Body"));
        Assert.Contains(Named("Explosion(Clone)"), e => e.transform.position.z < -60);
        Do("wait 3.1");
        Assert.NotNull(Find("FailedDialog"));
        Do("wait 1");
        Assert.Equal(1, Ads);
    }

    [Fact]
    public void CompletingMissionThreeRaisesTheLevelAndUnlocksTheMi24()
    {
        // One frame after the last target falls, the complete banner shows; 0.1 seconds later the
        // accomplished dialog replaces it. Finishing mission 3 at saved level 3 stores Level 4 and
        // unlocks Mi24, so the selection screen then has four buttons.
        Start(3, "FirstStart false", "Level 3", "Mi24Locked 1");
        Do("wait 0.1");
        DismantleAllTargets();
        HeadlessPlayer.Frame();
        Assert.NotNull(Find("MissionComplete"));
        Assert.NotNull(Find("TapToFinish"));
        Assert.Null(Find("GameButtons"));
        Do("wait 0.1");
        Assert.NotNull(Find("AccomplishedDialog"));
        Assert.Null(Find("MissionComplete"));
        Assert.False(Weapons.enabled);
        Assert.Contains("Level\t4", Saved);
        Assert.Contains("Mi24Locked\t0", Saved);
        Do("wait 2");
        Assert.Equal(1, Ads);

        Do("tap menu", "tap play");
        Assert.Equal(4, HeadlessPlayer.LastScreen.Count(d => d.Kind == "button"));
    }

    [Fact]
    public void BulletsWearTheWaterTowerDownAndItsFallCountsEvenAsTheLastTarget()
    {
        Start(1);
        // With the tower at 10 health, one bullet destroys it and the counter reads one of six.
        Get<Enemy>("Water_Tower").currenthealth = 10;
        ShootTheWaterTower();
        Assert.Null(Find("Water_Tower"));
        Do("wait 0.1");
        Assert.True(Shows("Targets (1-6)"));

        Start(1);
        Do("wait 0.1");
        DismantleVehicles();
        var tower = Get<Enemy>("Water_Tower");
        // One bullet takes the tower to 90 and makes one explosion; with the five vehicles already
        // down, its fall completes the mission.
        ShootTheWaterTower();
        Assert.Equal(90, tower.currenthealth);
        Assert.Single(Named("Explosion(Clone)"));
        tower.currenthealth = 10;
        ShootTheWaterTower();
        Do("wait 0.1");
        Assert.NotNull(Find("AccomplishedDialog"));
    }

    [Fact]
    public void CompletingAnEarlierMissionKeepsTheLevelAndTheLock()
    {
        // Finishing mission 1 with level 3 saved leaves Level and the Mi24 lock unchanged.
        Start(1, "FirstStart false", "Level 3", "Mi24Locked 1");
        Do("wait 0.1");
        DismantleAllTargets();
        Do("wait 0.1");
        Assert.NotNull(Find("AccomplishedDialog"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt(AppLevelData.MI24_LOCKED_KEY));
    }

    [Fact]
    public void NextMissionNeverLowersTheSavedLevel()
    {
        // Next level from mission 1 loads Level2 but keeps the saved level 4, so four mission
        // buttons remain.
        Start(1, "FirstStart false", "Level 4");
        Do("tap nextlevel");
        Assert.Equal("Level2", Application.loadedLevelName);
        Do("tap menu", "tap play");
        Assert.Equal(4, HeadlessPlayer.LastScreen.Count(d => d.Kind == "button"));
    }

    [Fact]
    public void PauseStopsTheMissionAndResumeBringsItBack()
    {
        Start(1);
        var camera = Find("main_Camera");
        // Pausing hides the game buttons and Tank_APC, disables weapons, radar and TestCross, and
        // mutes the craft. The V key then spawns no bullets, and the radar draws no blips.
        Do("tap pause");
        Assert.NotNull(Find("PausePanel"));
        Assert.Null(Find("GameButtons"));
        Assert.Null(Find("Tank_APC"));
        Assert.False(Weapons.enabled);
        Assert.False(camera.GetComponent<Radar>().enabled);
        Assert.False(Craft.GetComponent<TestCross>().enabled);
        Assert.True(Craft.GetComponent<AudioSource>().mute);
        Do("key V");
        Assert.Empty(Named("Bullet(Clone)"));
        Assert.Equal(0, Count("texture", "RadarBlip"));

        // Resume restores each of these and shows no ad.
        Do("tap resume");
        Assert.Null(Find("PausePanel"));
        Assert.NotNull(Find("GameButtons"));
        Assert.NotNull(Find("Tank_APC"));
        Assert.True(Weapons.enabled && camera.GetComponent<Radar>().enabled && Craft.GetComponent<TestCross>().enabled);
        Assert.False(Craft.GetComponent<AudioSource>().mute);
        Assert.Equal(0, Ads);

        // Choosing Mi24 before restarting scene 1 spawns that craft, and its TestCross follows
        // pause and resume too.
        AppLevelData.PlayerHelicopter = AppLevelData.MI24_HELI_KEY;
        HeadlessPlayer.Start(1);
        Do("tap pause");
        Assert.Equal("Mi24", Craft.name);
        Assert.False(Craft.GetComponent<TestCross>().enabled);
        Do("tap resume");
        Assert.True(Craft.GetComponent<TestCross>().enabled);
    }

    [Fact]
    public void RestartMenuAndNextLevelLoadTheirScenes()
    {
        Start(2);
        // Restart reloads Level2 with the craft back at height 30. Next level from mission 2 saves
        // Level 3, next level from mission 4 wraps to Level1, and menu loads MainMenu.
        Do("tap forward", "wait 1", "tap forwardup", "tap restart");
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Equal(30, Craft.transform.position.y);
        Do("tap nextlevel");
        Assert.Equal("Level3", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        HeadlessPlayer.Start(4);
        Do("tap nextlevel");
        Assert.Equal("Level1", Application.loadedLevelName);
        Do("tap menu");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
