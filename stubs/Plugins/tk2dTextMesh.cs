// Stand-in for 2D Toolkit's tk2dTextMesh, in the project's customised form (with HorizontalAlign
// and Height): a record of the text settings the game makes. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    private const float LineHeight = 32f;   // height of one line at scale 1, in world units

    public string text = "";
    public Color color = Color.white;
    public Color color2 = Color.white;
    public TextAnchor anchor = TextAnchor.UpperLeft;
    public Vector3 scale = Vector3.one;
    public int maxChars = 16;

    /// <summary>
    /// The project's HorizontalAlign value. That enum lives in the game's assembly, which this one
    /// cannot see, so the value is kept as a System.Enum.
    /// </summary>
    public Enum HorizontalAlign;

    /// <summary>Height of the text: its number of lines times the line height at the current scale.</summary>
    public float Height
    {
        get { return string.IsNullOrEmpty(text) ? 0f : text.Split('\n').Length * LineHeight * scale.y; }
    }

    /// <summary>Applies the settings to the mesh; with no mesh there is nothing to rebuild.</summary>
    public void Commit()
    {
    }

    /// <summary>Sets the mesh up; with no mesh there is nothing to do.</summary>
    public void Init()
    {
    }
}
