// Stand-in for the Unity engine (UnityEngine): Input, fed by the host for one frame at a time, and its enums.
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    Menu = 319, Mouse0 = 323, Mouse1, Mouse2,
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
        internal readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal readonly bool[] mouseDown = new bool[3], mouseHeld = new bool[3], mouseUp = new bool[3];
        internal readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal Vector3? mousePosition;
    }

    internal static FrameInput queued = new FrameInput();
    static FrameInput current = new FrameInput();
    static Touch[] currentTouches = new Touch[0];

    public static bool multiTouchEnabled { get; set; } = true;
    public static Vector3 mousePosition { get; private set; }
    public static Touch[] touches => (Touch[])currentTouches.Clone();
    public static int touchCount => currentTouches.Length;
    public static Touch GetTouch(int index) => currentTouches[index];
    public static bool anyKey => current.held.Count > 0 || current.mouseHeld[0] || current.mouseHeld[1] || current.mouseHeld[2];
    public static bool anyKeyDown => current.down.Count > 0 || current.mouseDown[0] || current.mouseDown[1] || current.mouseDown[2];

    public static bool GetKeyDown(KeyCode key) => current.down.Contains(key);
    public static bool GetKey(KeyCode key) => current.held.Contains(key);
    public static bool GetKeyUp(KeyCode key) => current.up.Contains(key);
    public static bool GetMouseButtonDown(int button) => button is >= 0 and < 3 && current.mouseDown[button];
    public static bool GetMouseButton(int button) => button is >= 0 and < 3 && current.mouseHeld[button];
    public static bool GetMouseButtonUp(int button) => button is >= 0 and < 3 && current.mouseUp[button];
    public static float GetAxis(string axisName) => current.axes.TryGetValue(axisName, out var v) ? v : 0f;
    public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    public static bool GetButton(string buttonName) => false;
    public static bool GetButtonDown(string buttonName) => false;

    internal static void BeginFrame()
    {
        current = queued;
        queued = new FrameInput();
        currentTouches = current.touches.ToArray();
        if (current.mousePosition.HasValue) mousePosition = current.mousePosition.Value;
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
        mousePosition = Vector3.zero;
    }
}
