using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs and the example's menu scene freshly loaded, with the log captured. A script
/// exception logged by the stand-in fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(Log);
        Engine.Reset();
        Advertisement.Ready = false;
        IntegrationManager.Instance.RewardedVideoReady = false;
        Scenes.Register();
        Load(0);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    protected static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Frames(2);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(0.02f);
    }

    protected static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / 0.02f)); }

    /// <summary>Play on the menu, then a mission: the level screen, as a player reaches it.</summary>
    protected static void ShowLevels(int mission)
    {
        Get<MainMenuUIController>("MainMenu").ButtonClick("Play");
        Get<MissionSelectionUI>("MissionSelection").MissionClicked(mission);
        Frames(1);
    }

    protected static GameObject Obj(string name) { return Engine.Objects.Last(o => o.name == name); }

    protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }

    protected static bool Active(string name) { return Obj(name).activeInHierarchy; }
}
