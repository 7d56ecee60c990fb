/// <summary>
/// Priority of a tile.
/// </summary>
public enum TilePriority
{
    Low,
    Normal,
    High,
}
