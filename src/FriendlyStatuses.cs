/// <summary>
/// Side a unit or tower belongs to.
/// </summary>
public enum FriendlyStatuses
{
    Player,
    Enemy,
}
