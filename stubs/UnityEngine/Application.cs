// Stand-in for the Unity engine (UnityEngine): Application (levels, paths, platform, URLs, quit), Time and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public enum RuntimePlatform
{
    WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
}

public enum SystemLanguage
{
    English = 10, Russian = 30,
}

public static class Application
{
    static string persistentPath = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
    internal static readonly List<string> openedUrls = new List<string>();
    internal static bool quitRequested;
    internal static SystemLanguage language = SystemLanguage.English;

    public static int loadedLevel => Runtime.loadedLevel;
    public static string loadedLevelName => Runtime.loadedLevelName;
    /// <summary>
    /// Always Android here, unlike Unity, which reports the platform it runs on.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.Android;
    public static SystemLanguage systemLanguage => language;

    public static string persistentDataPath
    {
        get { Directory.CreateDirectory(persistentPath); return persistentPath; }
        internal set => persistentPath = value;
    }

    public static void LoadLevel(int index) => Runtime.RequestLoad(index, index.ToString());
    public static void LoadLevel(string name) => Runtime.RequestLoad(Runtime.SceneIndex(name), name);

    // No rendering here: the file is a blank PNG of the screen's size.
    public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);

    public static void CaptureScreenshot(string filename, int superSize)
    {
        var path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        int factor = Math.Max(1, superSize);
        File.WriteAllBytes(path, Png.Blank(Screen.width * factor, Screen.height * factor));
    }

    public static void OpenURL(string url)
    {
        // Only recorded and logged; Unity would open the URL.
        openedUrls.Add(url);
        Debug.Log($"Application.OpenURL: {url}");
    }

    public static void Quit()
    {
        // Only the first call does anything: it sends OnApplicationQuit and leaves the program
        // running, unlike a built Unity player, which exits.
        if (quitRequested) return;
        quitRequested = true;
        Runtime.SendToAll("OnApplicationQuit", null);
    }
}

public static class Time
{
    static float scale = 1f;

    public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float time { get; private set; }
    public static float unscaledTime { get; private set; }
    public static float realtimeSinceStartup { get; private set; }
    public static int frameCount { get; private set; }

    internal static void Advance(float frameLength)
    {
        unscaledDeltaTime = frameLength;
        deltaTime = frameLength * scale;
        time += deltaTime;
        unscaledTime += frameLength;
        realtimeSinceStartup += frameLength;
        frameCount++;
    }

    internal static void Reset()
    {
        scale = 1f;
        deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
        frameCount = 0;
    }
}

public static class SystemInfo
{
    /// <summary>
    /// Fixed values here, except the processor count; Unity reports the real device.
    /// </summary>
    public static string deviceModel => "Android stand-in device";
    public static string deviceName => "stand-in";
    public static string operatingSystem => "Android OS (stand-in)";
    public static int processorCount => Environment.ProcessorCount;
    public static int systemMemorySize => 2048;
}
