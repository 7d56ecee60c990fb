// Stand-in for the Prime31 GameCenter, Flurry and MediaPlayer bindings: no player is signed in to
// Game Center, no music is playing, and analytics calls are only recorded in PluginCalls.
using System.Collections.Generic;

public static class GameCenterBinding
{
    /// <summary>
    /// Always false in this stub, unlike the plugin, which reports whether the device supports Game
    /// Center.
    /// </summary>
    public static bool isGameCenterAvailable() { return false; }

    public static bool isPlayerAuthenticated() { return false; }

    public static void authenticateLocalPlayer() { PluginCalls.Record("GameCenterBinding", "authenticateLocalPlayer"); }

    public static void reportAchievement(string achievementId, float percentComplete)
    {
        PluginCalls.Record("GameCenterBinding", "reportAchievement", achievementId, percentComplete);
    }

    public static void showLeaderboards() { PluginCalls.Record("GameCenterBinding", "showLeaderboards"); }
}

public static class FlurryBinding
{
    public static void startSession(string apiKey) { PluginCalls.Record("FlurryBinding", "startSession", apiKey); }

    public static void endSession() { PluginCalls.Record("FlurryBinding", "endSession"); }

    public static void setVersionName(string version) { PluginCalls.Record("FlurryBinding", "setVersionName", version); }

    public static void enableAppCircle(string urlScheme) { PluginCalls.Record("FlurryBinding", "enableAppCircle", urlScheme); }

    public static void logEvent(string eventName) { PluginCalls.Record("FlurryBinding", "logEvent", eventName); }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        PluginCalls.Record("FlurryBinding", "logEvent", eventName, parameters);
    }
}

public static class MediaPlayerBinding
{
    public static bool isPlaying() { return false; }

    /// <summary>
    /// Only records the call; the plugin opens the device's media picker.
    /// </summary>
    public static void showMediaPicker() { PluginCalls.Record("MediaPlayerBinding", "showMediaPicker"); }
}
