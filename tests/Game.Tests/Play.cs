using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests;

/// <summary>
/// Drives the game for a test as the start does: the start's scene setup on a fresh save,
/// touches and keys through Input, frames. A tap waits (a few seconds of frames at most) until
/// its target can be tapped, since menus slide in.
/// </summary>
public static class Play
{
    /// <summary>
    /// Errors and exceptions the game logged since the last start.
    /// </summary>
    public static readonly List<string> Errors = new List<string>();

    /// <summary>
    /// Everything the game logged since the last start.
    /// </summary>
    public static readonly List<string> Log = new List<string>();

    /// <summary>
    /// Starts the game on the save in folder (a new empty one if null) and returns the folder:
    /// the main menu (or the named scene of the start) is up.
    /// </summary>
    public static string Start(string folder = null, string scene = null)
    {
        folder = folder ?? Directory.CreateTempSubdirectory("game-tests-").FullName;
        Errors.Clear();
        Log.Clear();
        EngineHost.LogSink = (type, message) =>
        {
            Log.Add(message);
            if (type == LogType.Error || type == LogType.Exception)
            {
                Errors.Add(message);
            }
        };
        EtceteraAndroid.Answer(null);
        AndroidJavaObject.CallLog.Clear();
        PluginCalls.Log.Clear();
        GameStart.Start(folder, scene);
        return folder;
    }

    public static void Wait(int frames)
    {
        Player.Wait(frames);
    }

    /// <summary>
    /// Runs frames until the condition holds; fails after maxFrames.
    /// </summary>
    public static void Until(Func<bool> condition, string what, int maxFrames = 900)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
        {
            Player.Wait(1);
        }
        Assert.True(condition(), "never happened: " + what);
    }

    public static void UntilMenu(string menu, int maxFrames = 900)
    {
        Until(() => Player.IsMenuActive(menu), "menu " + menu + " shown", maxFrames);
    }

    /// <summary>
    /// Taps the named object once it can be tapped on the screen (see Player.Find for the name
    /// forms).
    /// </summary>
    public static void Tap(string name)
    {
        Until(() => Player.Find(name) is GameObject target && Player.OnScreen(target), name + " tappable", 300);
        Assert.Null(Player.Tap(name));
    }

    public static void Key(string key)
    {
        Assert.Null(Player.Key(key));
    }

    /// <summary>
    /// Answers the open native dialog with a button label.
    /// </summary>
    public static void Answer(string button)
    {
        Assert.Null(Player.Answer(button));
    }

    /// <summary>
    /// Starts a green mission from the main menu as a player does (new game, select, the
    /// mission's button) and waits for its briefing.
    /// </summary>
    public static void StartGreenMission(int mission = 1)
    {
        Tap("ButtonNewGame");
        Tap("ButtonSelect");
        Tap("TriggerButtonMission" + mission);
        UntilMenu("LevelInfoMenu");
    }

    /// <summary>
    /// Starts a green mission and closes its briefing with a tap; the mission is being played.
    /// </summary>
    public static void PlayGreenMission(int mission = 1)
    {
        PlayerPrefs.SetInt("TutorialSeen", 1);
        StartGreenMission(mission);
        Tap("HUD_DummyButton");
        Until(() => GamePlay.State == GameState.Playing, "the mission is played");
    }

    /// <summary>
    /// The minigun button, a tap on map cell (x, z), OK; then the digger's second.
    /// </summary>
    public static void BuildMinigun(int x, int z)
    {
        int towers = TowerController.towerList.Count;
        Tap("BuildMenuButtonItem1");
        Assert.Null(Player.TapCell(x, z));
        Tap("BuildMenuButtonOk");
        Until(() => TowerController.towerList.Count == towers + 1, "the turret stands", 90);
    }

    /// <summary>
    /// The calls the game made to the Android bridge stand-in.
    /// </summary>
    public static IEnumerable<string> BridgeCalls(string method)
    {
        return AndroidJavaObject.CallLog.Where(c => c.Contains("." + method + "("));
    }
}
