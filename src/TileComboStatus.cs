/// <summary>
/// Number of tower families near a tile for the combo skill; Tile casts the count 0 to 3 to this enum.
/// </summary>
public enum TileComboStatus
{
    None = 0,
}
