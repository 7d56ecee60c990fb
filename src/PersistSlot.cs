/// <summary>
/// Save slots; the int value is the slot number shown and stored under SavedParam.Slot.
/// </summary>
public enum PersistSlot
{
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
}
