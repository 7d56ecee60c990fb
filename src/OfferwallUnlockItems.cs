/// <summary>
/// Items the offerwall can unlock; the names are the offerwall item ids.
/// </summary>
public enum OfferwallUnlockItems
{
    RED_PLANET,
    BROWN_PLANET,
    BLACK_PLANET,
    GATE_RESTORATION_PACK,
}
