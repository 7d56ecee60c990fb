namespace DifferentMethods
{
    /// <summary>
    /// Leaderboards; Const maps each to its leaderboard id.
    /// </summary>
    public enum LeaderBoardType
    {
        green,
        red,
        brown,
        black,
        total,
    }
}
