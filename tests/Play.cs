using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game in the headless player with a fresh saved-prefs file.</summary>
static class Play
{
    public static StringWriter Output;
    static string prefsFile;

    /// <summary>Saved prefs as "key value" lines; null for no file (a first start).</summary>
    public static void Start(int scene = 0, params string[] prefs)
    {
        prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        if (prefs.Length > 0) File.WriteAllLines(prefsFile, prefs.Select(p => p.Replace(' ', '\t')));
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        AppLevelData.PlayerHelicopter = AppLevelData.GUNSHIP_HELI_KEY;
        AppLevelData.EnemyCount = 0;
        Helicopter_Script.moveForward = Helicopter_Script.moveBackward = false;
        Helicopter_Weapon_Script.target = null;
        Output = new StringWriter();
        Console.SetOut(Output);
        Scenes.Register();
        HeadlessPlayer.Start(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Assert.True(HeadlessPlayer.Execute(c, Output), c);
        Assert.Empty(HeadlessPlayer.Errors);
    }

    public static string Saved => File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : "";

    public static bool Shows(string content) => HeadlessPlayer.LastScreen.Any(d => d.Content == content);
    public static int Count(string kind, string content) => HeadlessPlayer.LastScreen.Count(d => d.Kind == kind && d.Content == content);

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static GameObject Craft => GameObject.FindWithTag("Player");
    public static IEnumerable<GameObject> Named(string name) => HeadlessPlayer.Objects.Where(o => o.name == name);

    /// <summary>Runs frames for that long and gathers every object of that name seen meanwhile.</summary>
    /// <summary>Each frame is one command's, where one is given (such as a held key).</summary>
    public static HashSet<GameObject> Watch(string name, float seconds, Action each = null, string command = null)
    {
        var seen = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        for (int i = 0; i < Math.Round(seconds / 0.02); i++)
        {
            if (command is null) HeadlessPlayer.Frame(); else Do(command);
            seen.UnionWith(Named(name));
            each?.Invoke();
        }
        return seen;
    }

    public static int Ads => Output.ToString().Split('\n').Count(l => l.Trim() == "ad shown");
}
