// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI as a no-op (nothing is drawn), and Gizmos.
// A button is pressed only by the start (EngineHost.PressGuiButton): it answers true once for that label.
using System.Collections.Generic;

namespace UnityEngine;

public class GUIContent
{
    public GUIContent() { }
    public GUIContent(string text) { this.text = text; }
    public GUIContent(string text, Texture image) { this.text = text; this.image = image; }

    public static GUIContent none => new GUIContent("");
    public string text { get; set; } = "";
    public Texture image { get; set; }
    public string tooltip { get; set; } = "";
}

public sealed class GUIStyle
{
    public GUIStyle() { }

    public GUIStyle(GUIStyle other)
    {
        name = other.name;
        font = other.font;
        fontSize = other.fontSize;
        alignment = other.alignment;
        wordWrap = other.wordWrap;
        richText = other.richText;
    }

    public string name { get; set; } = "";
    public Font font { get; set; }
    public int fontSize { get; set; }
    public TextAnchor alignment { get; set; }
    public bool wordWrap { get; set; }
    public bool richText { get; set; }
    public static GUIStyle none => new GUIStyle();
}

public sealed class GUISkin : Object
{
    public Font font { get; set; }
    public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
    public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
    public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
    public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
    public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
}

public class GUI
{
    public static GUISkin skin { get; set; } = new GUISkin();
    public static Color color { get; set; } = Color.white;
    public static Color backgroundColor { get; set; } = Color.white;
    public static bool enabled { get; set; } = true;
    public static int depth { get; set; }

    public static void Box(Rect position, string text) { }
    public static void Box(Rect position, GUIContent content) { }
    public static void Box(Rect position, GUIContent content, GUIStyle style) { }
    public static void Label(Rect position, string text) { }
    public static void Label(Rect position, string text, GUIStyle style) { }
    public static void Label(Rect position, GUIContent content) { }
    public static void DrawTexture(Rect position, Texture image) { }
    public static bool Button(Rect position, GUIContent content) => Button(position, content.text);
    public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);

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
    public static void FocusControl(string name) { }
    public static string GetNameOfFocusedControl() => "";
    public static string TextField(Rect position, string text) => text;
    public static string TextArea(Rect position, string text) => text;
    public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) => text;
}

public static class Gizmos
{
    public static Color color { get; set; } = Color.white;
    public static void DrawCube(Vector3 center, Vector3 size) { }
    public static void DrawWireCube(Vector3 center, Vector3 size) { }
    public static void DrawLine(Vector3 from, Vector3 to) { }
    public static void DrawSphere(Vector3 center, float radius) { }
    public static void DrawWireSphere(Vector3 center, float radius) { }
}
