using System.Collections.Generic;

/// <summary>
/// Places where the current map asks for turrets (cells whose terrain the Map declares with the
/// Buildable flag); a build mission is won when a tower stands on each.
/// </summary>
public static class BuildPlace
{
    private static readonly List<Tile> _places = new List<Tile>();

    /// <summary>
    /// True once the map has build places and a tower stands on every one.
    /// </summary>
    public static bool AllBuilt
    {
        get { return _places.Count > 0 && _places.TrueForAll(tile => tile.Unit != null && tile.Unit.Tower != null); }
    }

    public static void Add(Tile tile)
    {
        _places.Add(tile);
    }

    public static void Reset()
    {
        _places.Clear();
    }
}
