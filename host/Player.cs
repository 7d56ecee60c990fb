using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host;

/// <summary>
/// What a player does to the running game: taps, keys, waiting, answering a native dialog; and
/// what the player sees: the scene, the menus and what can be tapped in them. Touches and keys go
/// through the engine's Input, so the game's own FingerManager and Update code handle them.
/// </summary>
public static class Player
{
    /// <summary>
    /// Frames run after a tap, a key or an answer, so the game reacts before the next command.
    /// </summary>
    public const int FramesAfterInput = 5;

    /// <summary>
    /// Runs the given number of frames.
    /// </summary>
    public static void Wait(int frames)
    {
        EngineHost.Step(frames);
    }

    /// <summary>
    /// Frames a finger rests on the screen in a tap, between touching down and lifting.
    /// </summary>
    public const int TapFrames = 3;

    /// <summary>
    /// Touches the named object (a button or another object with a collider; the name may carry
    /// "(Clone)" or not, and may be prefixed by a menu name: "OptionsSound/ButtonBackToMainMenu")
    /// at its screen point. Returns null when done, else why the tap could not be made.
    /// </summary>
    public static string Tap(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            return "nothing named " + name + " can be tapped";
        }
        return TapAt(ScreenPoint(target)) ? null : name + " is off screen";
    }

    /// <summary>
    /// Touches cell (x, z) of the mission's map where its touch collider lies. Returns null when
    /// done, else why not.
    /// </summary>
    public static string TapCell(int x, int z)
    {
        if (global::Map.Instance == null || !global::Map.Tiles.Contains(x, z))
        {
            return "no map cell " + x + " " + z;
        }
        Vector3 centre = global::Map.Tiles[x, z].Center;
        return TapAt(CameraGame.Get().WorldToScreenPoint(new Vector3(centre.x, Tile.HEIGHT_PLATO, centre.z))) ? null : "the cell is off screen";
    }

    /// <summary>
    /// A finger's tap at a screen point: down, resting TapFrames frames, up; then a few frames.
    /// False, with nothing done, for a point off the screen.
    /// </summary>
    private static bool TapAt(Vector3 point)
    {
        if (!OnScreen(point))
        {
            return false;
        }
        Vector2 position = new Vector2(point.x, point.y);
        EngineHost.QueueTouch(position, TouchPhase.Began);
        EngineHost.Step(1);
        for (int i = 0; i < TapFrames; i++)
        {
            EngineHost.QueueTouch(position, TouchPhase.Stationary);
            EngineHost.Step(1);
        }
        EngineHost.QueueTouch(position, TouchPhase.Ended);
        EngineHost.Step(1 + FramesAfterInput);
        return true;
    }

    /// <summary>
    /// The mission's map, a row of cells per z from the units' side down to the base (z = 0),
    /// x from 0: B a cell a turret can be built on now, T a tower, U a unit, R road, S spawn,
    /// H the base, . any other cell. Empty outside a mission.
    /// </summary>
    public static IReadOnlyList<string> MapRows()
    {
        var rows = new List<string>();
        if (global::Map.Instance == null)
        {
            return rows;
        }
        for (int z = global::Map.Length - 1; z >= 0; z--)
        {
            var row = new System.Text.StringBuilder();
            for (int x = 0; x < global::Map.Width; x++)
            {
                Tile tile = global::Map.Tiles[x, z];
                Container holder = tile.Unit;
                row.Append(holder != null && holder.Tower != null ? 'T' : holder != null && holder.Unit != null ? 'U'
                    : x == global::Map.RallyCell.x && z == global::Map.RallyCell.z ? 'H' : tile.Buildable ? 'B'
                    : tile.TerrType == TerrainType.Road ? 'R' : tile.TerrType == TerrainType.Spawn ? 'S' : '.');
            }
            rows.Add("z " + z.ToString().PadLeft(2) + "  " + row);
        }
        return rows;
    }

    /// <summary>
    /// A one-finger swipe from the screen's centre by dx pixels (positive: to the right) over a
    /// few frames of moving touch, as OrbitRotator reads a swipe of the planet ring; then a few
    /// frames.
    /// </summary>
    public static void Swipe(float dx)
    {
        const int steps = 6;
        Vector2 point = new Vector2(Screen.width / 2f, Screen.height / 2f);
        EngineHost.QueueTouch(point, TouchPhase.Began);
        EngineHost.Step(1);
        for (int i = 0; i < steps; i++)
        {
            point.x += dx / steps;
            EngineHost.QueueTouch(new Touch { position = point, deltaPosition = new Vector2(dx / steps, 0f), phase = TouchPhase.Moved, tapCount = 1, deltaTime = EngineHost.FrameLength });
            EngineHost.Step(1);
        }
        EngineHost.QueueTouch(point, TouchPhase.Ended);
        EngineHost.Step(1 + FramesAfterInput);
    }

    /// <summary>
    /// Presses a key (a KeyCode name such as Escape or Menu) for one frame, then runs a few frames.
    /// Returns null when done, else why not.
    /// </summary>
    public static string Key(string keyName)
    {
        if (!Enum.TryParse(keyName, true, out KeyCode key) || key == KeyCode.None)
        {
            return "no key named " + keyName;
        }
        EngineHost.QueueKeyDown(key);
        EngineHost.Step(1 + FramesAfterInput);
        return null;
    }

    /// <summary>
    /// Answers the open native dialog with a button label (null: the back key), then runs a few
    /// frames. Returns null when done, else why not.
    /// </summary>
    public static string Answer(string button)
    {
        if (EtceteraAndroid.OpenDialog == null)
        {
            return "no native dialog is open";
        }
        if (!EtceteraAndroid.Answer(button))
        {
            return "\"" + button + "\" is not an answer to " + EtceteraAndroid.OpenDialog;
        }
        EngineHost.Step(FramesAfterInput);
        return null;
    }

    /// <summary>
    /// Presses the OnGUI button with that label (one drawn in the last frame), then runs a few
    /// frames. Returns null when done, else why not.
    /// </summary>
    public static string Press(string label)
    {
        if (!EngineHost.GuiButtons.Contains(label))
        {
            return "no OnGUI button \"" + label + "\" is shown";
        }
        EngineHost.PressGuiButton(label);
        EngineHost.Step(1 + FramesAfterInput);
        return null;
    }

    /// <summary>
    /// The loaded scene's name.
    /// </summary>
    public static string Scene
    {
        get { return Application.loadedLevelName; }
    }

    /// <summary>
    /// The menus that are shown (Menu.IsActive), by prefab name.
    /// </summary>
    public static IReadOnlyList<string> ActiveMenus()
    {
        return LiveMenus().Where(m => m.IsActive).Select(MenuName).ToList();
    }

    /// <summary>
    /// The menus that are awake (taken from the pool and alive) but not shown, e.g. the HUD.
    /// </summary>
    public static IReadOnlyList<string> AwakeMenus()
    {
        return LiveMenus().Where(m => !m.IsActive).Select(MenuName).ToList();
    }

    /// <summary>
    /// Whether the named menu is shown.
    /// </summary>
    public static bool IsMenuActive(string name)
    {
        return ActiveMenus().Contains(name);
    }

    /// <summary>
    /// What can be tapped in each live menu (shown ones first, then awake ones): the names of its
    /// alive buttons that have a collider, as Tap takes them; several of one name are listed once
    /// with their count (tap NAME#2 for the second). Locked buttons and buttons off the screen are
    /// marked so. The last entry, "world", lists the other tappable objects (planets, towers,
    /// pickups, the help screen's buttons).
    /// </summary>
    public static IReadOnlyList<KeyValuePair<string, IReadOnlyList<string>>> Tappables()
    {
        var groups = new List<KeyValuePair<string, IReadOnlyList<string>>>();
        foreach (var group in Candidates(null).GroupBy(c => c.menu).OrderBy(g => Rank(g.Key)))
        {
            var names = new List<string>();
            foreach (var same in group.GroupBy(c => RealName(c.go.name)))
            {
                int count = same.Count();
                names.Add(count == 1 ? Describe(same.First().go) : same.Key + " (" + count + ": #1..#" + count + ")");
            }
            string title = group.Key == null ? "world" : MenuName(group.Key) + (group.Key.IsActive ? "" : " (awake)");
            groups.Add(new KeyValuePair<string, IReadOnlyList<string>>(title, names));
        }
        if (groups.Count == 0 || groups[groups.Count - 1].Key != "world")
        {
            groups.Add(new KeyValuePair<string, IReadOnlyList<string>>("world", new string[0]));
        }
        return groups;
    }

    /// <summary>
    /// The texts on screen in each live menu (shown menus first, then awake ones).
    /// </summary>
    public static IReadOnlyList<KeyValuePair<string, IReadOnlyList<string>>> Texts()
    {
        return EngineHost.AllSceneObjects
            .Select(go => go.GetComponent<tk2dTextMesh>())
            .Where(mesh => mesh != null && !string.IsNullOrWhiteSpace(mesh.text) && FingerManager.IsReachable(mesh.gameObject) && OnScreen(mesh.transform.position))
            .Select(mesh => (menu: NearestMenu(mesh.gameObject), text: mesh.text))
            .Where(t => t.menu != null && t.menu.parentContainer != null && t.menu.parentContainer.alive)
            .GroupBy(t => t.menu).OrderBy(g => Rank(g.Key))
            .Select(g => new KeyValuePair<string, IReadOnlyList<string>>(MenuName(g.Key), g.Select(t => t.text).ToList()))
            .ToList();
    }

    /// <summary>
    /// The live scene object a tap on this name would touch, or null. The name may be prefixed by
    /// a menu ("MenuName/Name") and suffixed by a count ("Name#2": the second of that name, in the
    /// order of the menus list); without a count, one on the screen is preferred.
    /// </summary>
    public static GameObject Find(string name)
    {
        string menuName = null;
        int slash = name.IndexOf('/');
        if (slash > 0)
        {
            menuName = name.Substring(0, slash);
            name = name.Substring(slash + 1);
        }
        int index = 0;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
        {
            name = name.Substring(0, hash);
        }
        var found = Candidates(RealName(name))
            .Where(c => menuName == null || (c.menu != null && MenuName(c.menu) == menuName))
            .OrderBy(c => Rank(c.menu))
            .Select(c => c.go)
            .ToList();
        if (index > 0)
        {
            return index <= found.Count ? found[index - 1] : null;
        }
        return found.FirstOrDefault(OnScreen) ?? found.FirstOrDefault();
    }

    /// <summary>
    /// The tappable buttons and world objects (with the name, if given), each with its nearest
    /// menu, in scene order.
    /// </summary>
    private static IEnumerable<(GameObject go, MenuBase menu)> Candidates(string name)
    {
        foreach (GameObject go in EngineHost.AllSceneObjects)
        {
            if ((name != null && RealName(go.name) != name) || !IsTappable(go) || go.GetComponent<MenuBase>() != null)
            {
                continue;
            }
            if (go.GetComponent<ButtonBase>() == null && go.GetComponent<IColliderController>() == null)
            {
                continue;
            }
            MenuBase menu = NearestMenu(go);
            if ((menu != null && !(menu.parentContainer != null && menu.parentContainer.alive)) || IsCovered(go))
            {
                continue;
            }
            yield return (go, menu);
        }
    }

    /// <summary>
    /// Shown menus first, then awake ones, then what is in no menu.
    /// </summary>
    private static int Rank(MenuBase menu)
    {
        return menu == null ? 2 : menu.IsActive ? 0 : 1;
    }

    /// <summary>
    /// The screen point of an object's collider centre, seen by the camera that renders its layer:
    /// the GUI camera for layer 8, else the game camera. A world object whose centre a touch does
    /// not reach first (a pickup on the road, whose centre lies behind the tower beside it) is seen
    /// from above: the point is the centre of its collider's top.
    /// </summary>
    public static Vector3 ScreenPoint(GameObject target)
    {
        Camera camera = target.layer == 8 ? CameraGUI.Get() : CameraGame.Get();
        Collider collider = target.GetComponent<Collider>();
        Vector3 centre = collider != null ? collider.bounds.center : target.transform.position;
        Vector3 point = camera.WorldToScreenPoint(centre);
        if (collider != null && target.layer != 8
            && FingerManager.ControllersAt(new Vector2(point.x, point.y), out _).FirstOrDefault() != target.GetComponent<IColliderController>())
        {
            centre.y = collider.bounds.max.y;
            point = camera.WorldToScreenPoint(centre);
        }
        return point;
    }

    /// <summary>
    /// The name without the "(Clone)" that instantiation appends.
    /// </summary>
    public static string RealName(string name)
    {
        return name.Replace("(Clone)", "");
    }

    private static IEnumerable<MenuBase> LiveMenus()
    {
        return EngineHost.AllSceneObjects
            .Where(go => go.activeInHierarchy)
            .Select(go => go.GetComponent<MenuBase>())
            .Where(m => m != null && m.parentContainer != null && m.parentContainer.alive);
    }

    private static string MenuName(MenuBase menu)
    {
        return RealName(menu.gameObject.name);
    }

    private static MenuBase NearestMenu(GameObject go)
    {
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            MenuBase menu = t.GetComponent<MenuBase>();
            if (menu != null)
            {
                return menu;
            }
        }
        return null;
    }

    /// <summary>
    /// Whether a touch at the object's screen point would go to something else in front of it
    /// (a button over a world object, say), so that the object cannot be tapped.
    /// </summary>
    private static bool IsCovered(GameObject go)
    {
        Vector3 point = ScreenPoint(go);
        return OnScreen(point) && !FingerManager.ControllersAt(new Vector2(point.x, point.y), out _).Contains(go.GetComponent<IColliderController>());
    }

    private static bool IsTappable(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        return collider != null && collider.enabled && FingerManager.IsReachable(go);
    }

    public static bool OnScreen(GameObject go)
    {
        try
        {
            return OnScreen(ScreenPoint(go));
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool OnScreen(Vector3 p)
    {
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    private static string Describe(GameObject go)
    {
        string text = RealName(go.name);
        ButtonBase button = go.GetComponent<ButtonBase>();
        if (button != null && button.State == ButtonState.Locked)
        {
            text += " (locked)";
        }
        if (!OnScreen(go))
        {
            text += " (off screen)";
        }
        return text;
    }
}
