// Stand-in for the Unity engine (UnityEngine): Debug (logging through the host's sink) and the script attributes.
using System;

namespace UnityEngine;

public static class Debug
{
    public static bool isDebugBuild => false;

    public static void Log(object message) => Write(LogType.Log, message);
    public static void Log(object message, Object context) => Write(LogType.Log, message);
    public static void LogWarning(object message) => Write(LogType.Warning, message);
    public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
    public static void LogError(object message) => Write(LogType.Error, message);
    public static void LogError(object message, Object context) => Write(LogType.Error, message);
    public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);
    public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
    public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
    public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));

    public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
    public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }

    public static void DrawLine(Vector3 start, Vector3 end) { }
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    public static void DrawRay(Vector3 start, Vector3 dir) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    public static void Break() { }

    static void Write(LogType type, object message) => Runtime.Log(type, message?.ToString() ?? "Null");
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }

// Declared without an AttributeUsage, as in Unity: src puts it on a method, where it does nothing.
public sealed class ExecuteInEditMode : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1, m_Type2;

    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
}
