/// <summary>
/// Terrain of a map tile; a flags enum, since Buildable is combined with Plato.
/// </summary>
[System.Flags]
public enum TerrainType
{
    Rock = 1,
    Plato = 2,
    Road = 4,
    Water = 8,
    Shore = 16,
    Bridge = 32,
    Buildable = 64,
    CanyonBottom = 128,
    CanyonShore = 256,
    Filled = 512,
    Spawn = 1024,
}
