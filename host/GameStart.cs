using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host;

/// <summary>
/// Starts the game as the device would: a fresh engine with its saved values in a work folder,
/// the scenes the code loads registered in build order ("Loader" 0, "MainMenu" 1, then every
/// mission scene of Const.PlanetMissionDict in planet order), and the menu scene loaded.
/// </summary>
public static class GameStart
{
    public const string LoaderScene = "Loader";

    /// <summary>
    /// The scene of the plugins' test pages, registered after the mission scenes.
    /// </summary>
    public const string PluginTestsScene = "PluginTests";

    /// <summary>
    /// Frames the start runs after loading the menu scene: Main's ten stages and the menu's
    /// slide-in.
    /// </summary>
    public const int StartFrames = 90;

    /// <summary>
    /// The placeholder prefabs of the running game.
    /// </summary>
    public static Prefabs Prefabs { get; private set; }

    /// <summary>
    /// The mission scenes, in planet order and mission order.
    /// </summary>
    public static IReadOnlyList<string> MissionScenes
    {
        get
        {
            return Const.PlanetMissionDict.OrderBy(p => p.Key).SelectMany(p => p.Value).Select(m => m.SceneName).ToList();
        }
    }

    /// <summary>
    /// Resets the engine (saved values in workFolder) and the game's static state, makes the
    /// placeholder prefabs, registers the scenes and loads the menu scene (or the named one); runs
    /// no frame.
    /// </summary>
    public static void Reset(string workFolder, string scene = null)
    {
        EngineHost.Reset(workFolder);
        GameStatics.Reset();
        Prefabs = new Prefabs();
        EngineHost.RegisterScene(LoaderScene, () => Scenes.BuildLoader(Prefabs));
        EngineHost.RegisterScene(Const.menuSceneName, () => Scenes.BuildGameScene(Prefabs));
        foreach (string mission in MissionScenes)
        {
            EngineHost.RegisterScene(mission, () => Scenes.BuildGameScene(Prefabs));
        }
        EngineHost.RegisterScene(PluginTestsScene, Scenes.BuildPluginTests);
        if (scene == null)
            EngineHost.LoadScene((int)global::Scenes.Menu);
        else
            EngineHost.LoadScene(scene);
    }

    /// <summary>
    /// Reset, then runs StartFrames frames: the main menu (or the named scene) is up.
    /// </summary>
    public static void Start(string workFolder, string scene = null)
    {
        Reset(workFolder, scene);
        EngineHost.Step(StartFrames);
    }
}
