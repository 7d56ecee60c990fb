using System.Collections.Generic;
using UnityEngine;

namespace Host;

/// <summary>
/// The scenes' own objects. Every game scene (the menu scene and each mission scene) holds the same
/// two objects; Main then instantiates the prefabs of its fields in its ten stages, and the Map
/// prefab (mission scenes) or the main-menu scene prefab (menu scene) makes the difference.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The menu scene or a mission scene: the "Main" object with its prefab fields, then the
    /// "Strings" object with the font prefabs of each language (it wakes after Main, which loads
    /// the save slot that Strings reads the language from).
    /// </summary>
    public static void BuildGameScene(Prefabs prefabs)
    {
        Main main = new GameObject("Main").AddComponent<Main>();
        main.MapPrefab = prefabs.Map;
        main.MainMenuScenePrefab = prefabs.MainMenuScene;
        main.ViewPortPrefab = prefabs.ViewPort;
        main.GuiPrefab = prefabs.Gui;
        main.GuiIphonePrefab = prefabs.GuiIphone;
        main.SpritesPrefab = prefabs.Sprites;
        main.LoadingScreenPrefab = prefabs.LoadingScreen;
        main.SoundManagerPrefab = prefabs.SoundManager;
        main.SoundManagerLitePrefab = prefabs.SoundManager;
        main.SkyBoxPrefab = prefabs.SkyBox;
        main.MapFramePrefab = prefabs.MapFrame;
        main.PluginPrefabs = prefabs.PluginPrefabs;
        main.UtilityContainerPrefab = prefabs.UtilityContainer;
        main.PurchaseManagerPrefab = prefabs.PurchaseManager;

        Strings strings = new GameObject("Strings").AddComponent<Strings>();
        Placeholder.SetField(strings, "_availableLanguages", new List<LangFonts>
        {
            new LangFonts { Language = Lang.En, SmallStringPrefab = prefabs.SmallString, BigFontPrefab = prefabs.BigString },
            new LangFonts { Language = Lang.Ru, SmallStringPrefab = prefabs.SmallString, BigFontPrefab = prefabs.BigString },
        });
    }

    /// <summary>
    /// The start's plugin test scene (--plugin-tests): the plugins' two developer pages, each an
    /// OnGUI page of buttons.
    /// </summary>
    public static void BuildPluginTests()
    {
        new GameObject("EtceteraTest").AddComponent<EtceteraTest>();
        new GameObject("SocialNetworkingTest").AddComponent<SocialNetworkingTest>();
    }

    /// <summary>
    /// The scene Main.LoadLevel passes through: the loader script that loads Main.LevelToLoad.
    /// </summary>
    public static void BuildLoader(Prefabs prefabs)
    {
        new GameObject("Loader").AddComponent<LevelLoader>();
    }
}
