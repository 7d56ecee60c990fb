/// <summary>
/// Sounds and music tracks played through SoundManager channels.
/// </summary>
public enum SoundTrack
{
    BackgroundMainMenu,
    BackgroundMission,
    build_turret,
    large_explosion,
    Gameplay_NotEnoughMoney,
    Gameplay_NotEnoughTech,
    GameState_MissionBegin,
    GameState_FinalMission,
    GameState_Win,
    GameState_Lose,
    Menu_Congratulations,
    Menu_ContentUnlocked,
    Menu_SkillsImproved,
    Waves_NewWave,
}
