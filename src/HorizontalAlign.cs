/// <summary>
/// Horizontal alignment of text relative to its anchor.
/// </summary>
public enum HorizontalAlign
{
    Left,
    Center,
    Right,
}
