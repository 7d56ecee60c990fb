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
    /// Touches the named object (a button or another object with a collider; the name may carry
    /// "(Clone)" or not, and may be prefixed by a menu name: "OptionsSound/ButtonBackToMainMenu"):
    /// a Began frame and an Ended frame at its screen point, then a few frames.
    /// Returns null when done, else why the tap could not be made.
    /// </summary>
    public static string Tap(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            return "nothing named " + name + " can be tapped";
        }
        Vector3 point = ScreenPoint(target);
        EngineHost.QueueTouch(new Vector2(point.x, point.y), TouchPhase.Began);
        EngineHost.Step(1);
        EngineHost.QueueTouch(new Vector2(point.x, point.y), TouchPhase.Ended);
        EngineHost.Step(1 + FramesAfterInput);
        return null;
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
            if (menu != null && !(menu.parentContainer != null && menu.parentContainer.alive))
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
    /// the GUI camera for layer 8, else the game camera.
    /// </summary>
    public static Vector3 ScreenPoint(GameObject target)
    {
        Camera camera = target.layer == 8 ? CameraGUI.Get() : CameraGame.Get();
        Collider collider = target.GetComponent<Collider>();
        Vector3 centre = collider != null ? collider.bounds.center : target.transform.position;
        return camera.WorldToScreenPoint(centre);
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

    private static bool IsTappable(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        return collider != null && collider.enabled && FingerManager.IsReachable(go);
    }

    private static bool OnScreen(GameObject go)
    {
        try
        {
            Vector3 p = ScreenPoint(go);
            return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
        }
        catch (Exception)
        {
            return false;
        }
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
