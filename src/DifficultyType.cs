/// <summary>
/// Mission difficulty; saved as an int under SavedParam.Difficult, Undefined means not chosen yet.
/// </summary>
public enum DifficultyType
{
    Undefined,
    Normal,
}
