// Stand-in for the Unity engine (UnityEngine): Debug (logging through the host's sink) and the script attributes.
using System;

namespace UnityEngine;

public static class Debug
{
    public static bool isDebugBuild => false;

    public static void Log(object message) => Write(LogType.Log, message);
    public static void LogWarning(object message) => Write(LogType.Warning, message);
    public static void LogError(object message) => Write(LogType.Error, message);
    public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);

    static void Write(LogType type, object message) => Runtime.Log(type, message?.ToString() ?? "Null");
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

// Declared without an AttributeUsage, as in Unity: src puts it on a method, where it does nothing.
public sealed class ExecuteInEditMode : Attribute { }
