/// <summary>
/// Ids of strings shown on the statistics screen.
/// </summary>
public static class StringTable
{
    /// <summary>
    /// String ids; the int value is the id in the GameText files.
    /// </summary>
    public enum eStringID
    {
        STATISTICS_SCREEN_UNITS_KILLED = 2600,
        STATISTICS_SCREEN_UNITS_MISSED = 2601,
        STATISTICS_SCREEN_MONEY_EARNED = 2602,
        STATISTICS_SCREEN_FAVORITE_TOWER = 2603,
    }
}
