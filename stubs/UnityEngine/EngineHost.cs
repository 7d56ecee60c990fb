// Stand-in for the Unity engine (UnityEngine): EngineHost exists only for the console start and the tests; it is not Unity API.
// It plays the engine's own part: scenes and prefabs, stepping frames, feeding input, and reading what the game asked for.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class EngineHost
{
    // Destroys everything, forgets the scenes and resets time, input and the recorded requests;
    // the system language is kept (English unless set), so that it can be set before a start;
    // saved values go to <workFolder>/PlayerPrefs.txt (read again from disk), files to <workFolder>/persistent.
    public static void Reset(string workFolder)
    {
        Runtime.Reset();
        Time.Reset();
        Input.Reset();
        GUI.pressed = null;
        GUI.drawnFrame = -1;
        Application.openedUrls.Clear();
        Application.quitRequested = false;
        Screen.width = 1024;
        Screen.height = 768;
        var folder = Path.GetFullPath(workFolder);
        Directory.CreateDirectory(folder);
        PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.txt");
        Application.persistentDataPath = Path.Combine(folder, "persistent");
    }

    // ---- scenes ----

    // Registers a scene; its index is the order of registration. The build action creates the scene's objects.
    public static int RegisterScene(string name, Action build)
    {
        Runtime.scenes.Add((name, build));
        return Runtime.scenes.Count - 1;
    }

    // At once when no frame is running, else at the end of the running frame (as Application.LoadLevel).
    public static void LoadScene(string name) => Application.LoadLevel(name);
    public static void LoadScene(int index) => Application.LoadLevel(index);

    // ---- frames ----

    public static float FrameLength { get; set; } = 1f / 30f;

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++) Runtime.Step(FrameLength);
    }

    // ---- input for the next frame only ----

    public static void QueueTouch(Touch touch) => Input.queued.touches.Add(touch);

    public static void QueueTouch(Vector2 position, TouchPhase phase, int fingerId = 0) =>
        QueueTouch(new Touch { fingerId = fingerId, position = position, phase = phase, tapCount = 1, deltaTime = FrameLength });

    // A key pressed in the next frame: GetKeyDown is true then.
    public static void QueueKeyDown(KeyCode key) => Input.queued.down.Add(key);

    // An OnGUI button pressed: GUI.Button answers true once, for the next button drawn with this label.
    public static void PressGuiButton(string label) => GUI.pressed = label;

    // The labels of the OnGUI buttons drawn in the last frame.
    public static IReadOnlyList<string> GuiButtons => GUI.drawnFrame == Time.frameCount ? GUI.drawn.ToArray() : new string[0];

    // ---- objects ----

    // A prefab asset: outside every scene, never found or sent messages, kept across scene loads; Instantiate it to use it.
    public static GameObject Prefab(string name) => new GameObject(name) { prefabAsset = true };

    // Active and inactive scene objects (roots and children), in creation order.
    public static IReadOnlyList<GameObject> AllSceneObjects => Runtime.objects.FindAll(go => !go.IsPrefab);

    // Sends a message such as OnApplicationPause(true) or OnApplicationFocus(false) to every active scene script that has it.
    public static void SendToAll(string message, object arg = null) => Runtime.SendToAll(message, arg);

    // ---- environment ----

    public static Action<LogType, string> LogSink { get => Runtime.logSink; set => Runtime.logSink = value; }
    public static IReadOnlyList<string> OpenedUrls => Application.openedUrls.ToArray();
    public static bool QuitRequested => Application.quitRequested;
    public static SystemLanguage SystemLanguage { get => Application.language; set => Application.language = value; }

    // The saved key/value pairs (int, float or string values), sorted by key.
    public static IReadOnlyList<KeyValuePair<string, object>> PlayerPrefsEntries() => PlayerPrefs.Entries();
}
