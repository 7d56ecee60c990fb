// Stand-in for the Unity engine (UnityEngine): Application (levels, paths, platform, URLs, quit), Time and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public enum RuntimePlatform
{
    OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17,
}

public enum SystemLanguage
{
    Arabic = 1, Chinese = 6, Czech = 7, Dutch = 9, English = 10, Finnish = 13, French = 14, German = 15, Italian = 21,
    Japanese = 22, Korean = 23, Polish = 27, Portuguese = 28, Russian = 30, Spanish = 34, Swedish = 35, Turkish = 37,
    Ukrainian = 38, Unknown = 42,
}

public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

public static class Application
{
    static string persistentPath = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
    internal static readonly List<string> openedUrls = new List<string>();
    internal static bool quitRequested;
    internal static SystemLanguage language = SystemLanguage.English;

    public static int loadedLevel => Runtime.loadedLevel;
    public static string loadedLevelName => Runtime.loadedLevelName;
    public static int levelCount => Runtime.scenes.Count;
    public static bool isLoadingLevel => false;
    public static bool isEditor => false;
    public static bool isPlaying => true;
    public static bool isMobilePlatform => true;
    public static RuntimePlatform platform => RuntimePlatform.Android;
    public static SystemLanguage systemLanguage => language;
    public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
    public static string dataPath => AppContext.BaseDirectory;
    public static string version => "1.0";
    public static string unityVersion => "5.6.0f3";
    public static int targetFrameRate { get; set; } = -1;
    public static bool runInBackground { get; set; }

    public static string persistentDataPath
    {
        get { Directory.CreateDirectory(persistentPath); return persistentPath; }
        internal set => persistentPath = value;
    }

    public static string temporaryCachePath
    {
        get { var p = Path.Combine(persistentPath, "cache"); Directory.CreateDirectory(p); return p; }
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
        openedUrls.Add(url);
        Debug.Log($"Application.OpenURL: {url}");
    }

    public static void Quit()
    {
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
    public static float smoothDeltaTime => deltaTime;
    public static float time { get; private set; }
    public static float unscaledTime { get; private set; }
    public static float realtimeSinceStartup { get; private set; }
    public static int frameCount { get; private set; }
    public static float timeSinceLevelLoad => time - Runtime.levelLoadTime;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float maximumDeltaTime { get; set; } = 1f / 3f;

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
        fixedDeltaTime = 0.02f;
    }
}

public static class SystemInfo
{
    public static string deviceModel => "Android stand-in device";
    public static string deviceName => "stand-in";
    public static string deviceUniqueIdentifier => "00000000-0000-0000-0000-standin000001";
    public static string operatingSystem => "Android OS (stand-in)";
    public static int processorCount => Environment.ProcessorCount;
    public static int systemMemorySize => 2048;
    public static int graphicsMemorySize => 512;
    public static string graphicsDeviceName => "stand-in (no rendering)";
}
