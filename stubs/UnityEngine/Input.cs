// Stand-in for the Unity engine (UnityEngine): Input, fed by the host for one frame at a time, and its enums.
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode
{
    None = 0, Escape = 27, Menu = 319,
}

public struct Touch
{
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public Vector2 deltaPosition { get; set; }
    public float deltaTime { get; set; }
    public int tapCount { get; set; }
    public TouchPhase phase { get; set; }
}

public static class Input
{
    // What the host queued for the next frame, and what this frame sees.
    internal sealed class FrameInput
    {
        internal readonly List<Touch> touches = new List<Touch>();
        internal readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
    }

    internal static FrameInput queued = new FrameInput();
    static FrameInput current = new FrameInput();
    static Touch[] currentTouches = new Touch[0];

    public static Touch[] touches => (Touch[])currentTouches.Clone();

    public static bool GetKeyDown(KeyCode key) => current.down.Contains(key);
    // The host feeds no mouse and no axes.
    public static bool GetMouseButton(int button) => false;
    public static float GetAxis(string axisName) => 0f;

    internal static void BeginFrame()
    {
        current = queued;
        queued = new FrameInput();
        currentTouches = current.touches.ToArray();
    }

    internal static void EndFrame()
    {
        current = new FrameInput();
        currentTouches = new Touch[0];
    }

    internal static void Reset()
    {
        queued = new FrameInput();
        EndFrame();
    }
}
