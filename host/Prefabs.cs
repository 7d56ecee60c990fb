using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Placeholder;

namespace Host;

/// <summary>
/// The placeholder prefab assets of Main's fields and of the scene components, made once per
/// engine reset (prefab assets outlive scene loads). Menus and buttons are in Menus.
/// </summary>
public sealed class Prefabs
{
    // Main's prefab fields.
    public readonly GameObject Map, MainMenuScene, ViewPort, Gui, GuiIphone, Sprites, LoadingScreen, SoundManager;
    public readonly GameObject SkyBox, MapFrame, PluginPrefabs, UtilityContainer, PurchaseManager;

    // Strings' font prefabs (the same for every language).
    public readonly GameObject SmallString, BigString;

    // Small parts that many placeholders share: a sprite image and a nine-part image block.
    public readonly GameObject Image, ImageBlock;

    /// <summary>
    /// The menu placeholders (myGUI.MenuPrefabs) and their buttons.
    /// </summary>
    public readonly Menus Menus;

    public Prefabs()
    {
        SmallString = Font("SmallString");
        BigString = Font("BigString");
        Image = Pooled("Image", typeof(ImageObject)).Set<ImageObject>("spriteSizeOnscreen", new Vector2(64, 64));
        ImageBlock = Pooled("ImageBlock", typeof(global::ImageBlock));

        LoadingScreen = Prefab("LoadingScreen");
        SoundManager = Prefab("SoundManager", typeof(global::SoundManager));
        SkyBox = Prefab("SkyBox");
        MapFrame = Prefab("MapFrame");
        PluginPrefabs = Prefab("PluginPrefabs", typeof(global::PluginPrefabs));
        UtilityContainer = Prefab("UtilityContainer");
        PurchaseManager = Prefab("PurchaseManager", typeof(global::PurchaseManager));
        Sprites = MakeSprites();
        ViewPort = MakeViewPort();
        MainMenuScene = MakeMainMenuScene();
        Map = MakeMap();

        Menus = new Menus(this);
        Gui = MakeGui(Menus.All);
        GuiIphone = MakeGui(Menus.AllIphone);
    }

    /// <summary>
    /// A pooled text of one font: the tk2d text mesh that ToolkitTextComponent drives.
    /// </summary>
    private static GameObject Font(string name)
    {
        return Pooled(name, typeof(tk2dTextMesh), typeof(ToolkitTextComponent));
    }

    /// <summary>
    /// The camera rig. CameraGame (on "CameraHolder") finds its children "Camera" and "Target",
    /// root/"Game"/"Light" and the scene object "CameraSkyBox"; PlanetLocker finds "Camera";
    /// CameraGame.GetExplation finds "Camera"/"showexplation".
    /// </summary>
    private static GameObject MakeViewPort()
    {
        GameObject viewPort = Prefab("ViewPort");
        GameObject holder = Child(viewPort, "CameraHolder", typeof(CameraGame));
        GameObject camera = Child(holder, "Camera", typeof(Camera), typeof(CameraMenuProperties));
        camera.tag = "MainCamera";
        camera.Set<CameraMenuProperties>("m_FieldOfView", CameraGame.DefaultMenuFoV);
        Child(camera, "showexplation", typeof(showexplation));
        Child(holder, "Target");
        GameObject game = Child(viewPort, "Game");
        Child(game, "Light", typeof(Light));
        Child(viewPort, "CameraSkyBox", typeof(Camera));
        return viewPort;
    }

    /// <summary>
    /// The menu scene's 3-D part: the space backdrop that follows the camera and the ring of four
    /// planets. OrbitRotator turns the ring so that the chosen planet faces the camera (which
    /// looks at the origin from z = 25.1); the planets stand at different heights so that none
    /// hides another. Each planet is tappable (ButtonSelectPlanet with a collider) and carries its
    /// lock icon.
    /// </summary>
    private static GameObject MakeMainMenuScene()
    {
        GameObject scene = Prefab("MainMenuScene");
        Child(scene, "SpaceScene", typeof(SpaceScene));
        GameObject orbit = Child(scene, "Orbit", typeof(OrbitRotator));
        PlanetType[] planets = { PlanetType.Planet1Green, PlanetType.Planet2Red, PlanetType.Planet3Brown, PlanetType.Planet4Black };
        float[] heights = { 0f, 3f, 6f, -1f };
        var entries = new List<object>();
        for (int i = 0; i < planets.Length; i++)
        {
            float angle = i * 90f;
            Vector3 position = Quaternion.Euler(0f, -angle, 0f) * new Vector3(0f, heights[i], 8f);
            GameObject planet = Child(orbit, "Planet" + planets[i].ToString().Substring(7), typeof(ButtonSelectPlanet), typeof(BoxCollider), typeof(AnimatePlanet));
            planet.transform.localPosition = position;
            planet.GetComponent<BoxCollider>().size = new Vector3(3f, 3f, 3f);
            planet.GetComponent<ButtonSelectPlanet>().PlanetType = planets[i];
            Child(planet, "Lock", typeof(PlanetLocker));
            entries.Add(Record(typeof(OrbitRotator), "OrbitEntry", ("Angle", angle), ("PlanetType", planets[i])));
        }
        orbit.Set<OrbitRotator>("m_RotateGradations", Records(typeof(OrbitRotator), "OrbitEntry", entries));
        return scene;
    }

    /// <summary>
    /// A mission's map, the same plain layout for every mission (level layouts are scene
    /// content): a road of MapLength cells along z at x = 1 from the units' spawn cell (z =
    /// MapLength - 1) to the base (cell 1, 0), with a buildable plateau on either side (x = 0 and
    /// x = 2) under the base's radar, so that turrets built there shoot the units that pass. Each
    /// cell gets a blank landscape object, which gives it its touch collider. The Map holds the
    /// enemy unit prefabs the settings' waves name. GamePlay lives here: its Start needs
    /// GamePlay.Initialize (Main stage 0) to have run, and the Map comes at stage 4 of mission
    /// scenes only; TutorialPrefab is its tutorial, whose help screen carries (as parts of itself)
    /// the buttons that close it and reset the tutorial.
    /// </summary>
    private static GameObject MakeMap()
    {
        GameObject helpScreen = Pooled("HelpScreen", typeof(ImageObject));
        Child(helpScreen, "ButtonHideHelpScreen", typeof(ButtonHideHelpScreen)).At(150f, -250f)
            .Set<ButtonBase>("ButtonSize", new Vector2(160, 50));
        Child(helpScreen, "ButtonResetTutorial", typeof(ButtonResetTutorial)).At(-150f, -250f)
            .Set<ButtonBase>("ButtonSize", new Vector2(160, 50));
        GameObject tutorial = Pooled("Tutorial", typeof(TutorialController))
            .Set<TutorialController>("HelpScreenPrefab", helpScreen);
        GameObject map = Prefab("Map", typeof(global::Map), typeof(GamePlay));
        map.GetComponent<GamePlay>().TutorialPrefab = tutorial;
        global::Map m = map.GetComponent<global::Map>();
        m.MapWidth = 3;
        m.MapLength = 12;
        TerrainType side = TerrainType.Plato | TerrainType.Buildable;
        m.Terrain = Enumerable.Range(0, m.MapWidth * m.MapLength)
            .Select(i => i % m.MapWidth != 1 ? side : i / m.MapWidth == m.MapLength - 1 ? TerrainType.Spawn : TerrainType.Road).ToArray();
        m.RallyPosition = new Vector3(1.5f, 0f, 0.5f);
        m.BaseRadarRadius = m.MapLength;
        m.LandscapePrefab = Prefab("Landscape");
        m.GridCellPrefab = Pooled("GridCell");
        GameObject techBox = Pooled("TechBox", typeof(BoxCollider), typeof(TechBox));
        m.UnitPrefabs = new[]
        {
            Unit("Trike", XmlTagsUnitType.trike, techBox), Unit("Buggy", XmlTagsUnitType.buggy, techBox),
            Unit("Ifv", XmlTagsUnitType.ifv, techBox), Unit("Transporter", XmlTagsUnitType.transporter, techBox),
            Unit("Tank", XmlTagsUnitType.tank, techBox), Unit("RocketLauncher", XmlTagsUnitType.rocket, techBox),
            Unit("Amphibian", XmlTagsUnitType.amphibian, techBox), Unit("Digger", XmlTagsUnitType.digger, techBox),
        };
        return map;
    }

    /// <summary>
    /// An enemy unit, named as MenuNextWave tells unit icons apart: its movement (iMove) of the
    /// settings' unit type, its controller with the tech pickup it drops, its hit points, and its
    /// weapon (Container.Shoot, whose type the statistics count units by).
    /// </summary>
    private static GameObject Unit(string name, XmlTagsUnitType type, GameObject techBox)
    {
        GameObject unit = Pooled(name, typeof(UnitMove), typeof(UnitController), typeof(HPController), typeof(ShootController));
        unit.GetComponent<UnitMove>().XmlTagUnitType = type;
        unit.GetComponent<ShootController>().UnitType = type;
        unit.GetComponent<UnitController>().TechBoxPrefab = techBox;
        unit.GetComponent<HPController>().isVulnerable = true;
        unit.GetComponent<HPController>().HitPoints = 100f;
        return unit;
    }

    /// <summary>
    /// The GUI of one layout: myGUI and the touch dispatcher sit on the child named "GUI" (the
    /// instance's root is "GUI(Clone)", and myGUI finds its object with GameObject.Find("GUI"));
    /// the orthographic GUI camera is the child "CameraGUI", looking along +z at the 1024x768
    /// reference screen, whose GUI units are pixels.
    /// </summary>
    private static GameObject MakeGui(List<GameObject> menus)
    {
        GameObject gui = Prefab("GUI");
        GameObject root = Child(gui, "GUI", typeof(myGUI), typeof(FingerManager));
        root.Set<myGUI>("_fadingBackgroundPrefab", Pooled("FadingBackground", typeof(ImageObject)));
        root.GetComponent<myGUI>().MenuPrefabs = menus;
        GameObject camera = Child(gui, "CameraGUI", typeof(Camera), typeof(CameraGUI)).At(512f, 384f, -1000f);
        camera.GetComponent<Camera>().orthographic = true;
        camera.GetComponent<Camera>().orthographicSize = 384f;
        camera.GetComponent<Camera>().farClipPlane = 2000f;
        return gui;
    }

    /// <summary>
    /// The sprite managers, one per atlas (SpriteMaterials order), as children of the Sprites
    /// object.
    /// </summary>
    private static GameObject MakeSprites()
    {
        GameObject sprites = Prefab("Sprites", typeof(Simple2DImages.Sprites));
        var materials = (Simple2DImages.SpriteMaterials[])System.Enum.GetValues(typeof(Simple2DImages.SpriteMaterials));
        sprites.GetComponent<Simple2DImages.Sprites>().Managers = materials
            .Select(m => Child(sprites, m.ToString(), typeof(SpriteManager)).GetComponent<SpriteManager>()).ToArray();
        return sprites;
    }
}
