/// <summary>
/// Achievements reported to Game Center; Const maps each to its achievement id.
/// </summary>
public enum AchievementType
{
    GreenPlanetCompleted,
    RedPlanetCompleted,
    BrownPlanetCompleted,
    GreenPlanetCompletedGold,
    RedPlanetCompletedGold,
    BrownPlanetCompletedGold,
    BlackPlanetFailed,
    BlackPlanetCompletedGold,
    MaxBaseRadarSkill,
    MaxSkillBranch,
    TrikeKilled,
    BuggyKilled,
    BMPKilled,
    TransporterKilled,
    TankKilled,
    HoverKilled,
    KateKilled,
    MaxRankKilled,
    AllTowers,
    MissionMoney,
    MissionTime,
}
