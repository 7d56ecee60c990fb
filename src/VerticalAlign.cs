/// <summary>
/// Vertical alignment of text relative to its anchor.
/// </summary>
public enum VerticalAlign
{
    Center,
    Bottom,
}
