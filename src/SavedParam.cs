/// <summary>
/// Keys of saved values; the name is the storage key.
/// </summary>
public enum SavedParam
{
    Slot,
    Lang,
    MusicVolume,
    FxVolume,
    IsLightVersion,
    IsIPadLayout,
    LastVisitedPlanet,
    LastPlayedMission,
    LastGameState,
    MapName,
    Difficult,
    Money,
    Lives,
    Tech,
    SkillPoints,
    BoughtHammers,
    RestoreGateCounter,
}
