/// <summary>
/// Movement state of a unit.
/// </summary>
public enum UnitBehave
{
    Idle,
    Move,
}
