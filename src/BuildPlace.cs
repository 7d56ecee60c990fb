using System.Collections.Generic;

/// <summary>
/// Places where the current map asks for turrets (the target of a build mission); no mission in
/// the settings is one, so none are listed.
/// </summary>
public static class BuildPlace
{
    private static readonly List<Tile> _places = new List<Tile>();

    public static void Reset()
    {
        _places.Clear();
    }
}
