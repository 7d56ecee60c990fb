// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI as a no-op (nothing is drawn), and Gizmos.
// A button is pressed only by the start (EngineHost.PressGuiButton): it answers true once for that label.
using System.Collections.Generic;

namespace UnityEngine;

public class GUIContent
{
    public static GUIContent none => new GUIContent();
}

public sealed class GUIStyle
{
    public GUIStyle() { }

    public GUIStyle(GUIStyle other)
    {
        font = other.font;
    }

    public Font font { get; set; }
}

public sealed class GUISkin : Object
{
    public GUIStyle textArea { get; set; } = new GUIStyle();
}

public class GUI
{
    public static GUISkin skin { get; set; } = new GUISkin();

    public static void Box(Rect position, GUIContent content) { }

    public static bool Button(Rect position, string text)
    {
        if (drawnFrame != Time.frameCount)
        {
            drawn.Clear();
            drawnFrame = Time.frameCount;
        }
        drawn.Add(text);
        if (text != pressed)
            return false;
        pressed = null;
        return true;
    }

    // The label the start pressed, and the button labels drawn in frame drawnFrame (EngineHost).
    internal static string pressed;
    internal static readonly List<string> drawn = new List<string>();
    internal static int drawnFrame = -1;
    public static void SetNextControlName(string name) { }
    public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) => text;
}

public static class Gizmos
{
    public static Color color { get; set; } = Color.white;
    public static void DrawCube(Vector3 center, Vector3 size) { }
}
