using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a new launch: a fresh engine, its own data folder and the game's
/// statics as at start; it fails if the game threw anywhere on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string Truck = "RedPickup(Clone)";
    protected const string HookTip = Truck + "/Crane/Base/PartFirst/PartSecond/HookBase/Hook/HookTip";

    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "towtruck-tests", Guid.NewGuid().ToString("N"));
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Program.Register();
        Host.Reset();
        Host.Log = Log.Add;
        Application.persistentDataPath = DataPath;
        Application.identifier = "com.example.towtruck";
        Debug.isDebugBuild = false;
        PlayerData.missionLevel = 0;
        PlayerData.missionPack = 1;
        GMHZ_Show.IncentivizedComplited = null;
    }

    public void Dispose()
    {
        var errors = new List<Exception>(Host.Errors);
        Host.Reset();
        Directory.Delete(DataPath, true);
        Assert.Empty(errors);
    }

    protected static string Run(string command)
    {
        return Commands.Run(command);
    }

    protected static GameObject Find(string path)
    {
        return Commands.Find(path);
    }

    protected static T Find<T>(string path) where T : Component
    {
        return Commands.Find(path).GetComponent<T>();
    }

    protected static void StartMenu()
    {
        Host.LoadScene("Menu");
        Host.Frame();
    }

    /// <summary>
    /// Starts the Game scene on a mission, as the menu's Start does, and plays its first frame.
    /// </summary>
    protected static void StartMission(int pack, int mission)
    {
        PlayerData.missionPack = pack;
        PlayerData.missionLevel = mission;
        Host.LoadScene("Game");
        Host.Frame();
    }
}
