using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Checks the conditions of Game Center achievements and reports those reached. An achievement
/// is earned once for the player, whatever the save slot: it is kept in PlayerPrefs under
/// "Achievement_" + type and not reported again.
/// </summary>
public class AchievementManager
{
    /// <summary>
    /// Money left at a win that earns MissionMoney.
    /// </summary>
    private const int MissionMoneyLimit = 2000;

    /// <summary>
    /// Game time, in seconds, within which a win earns MissionTime.
    /// </summary>
    private const float MissionTimeLimit = 300f;

    private const int GoldStars = 3;

    private readonly HashSet<AchievementType> _earned = new HashSet<AchievementType>();

    /// <summary>
    /// Reads which achievements were earned before.
    /// </summary>
    public void Enable()
    {
        _earned.Clear();
        foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
        {
            if (PlayerPrefs.GetInt(Key(type), 0) == 1)
            {
                _earned.Add(type);
            }
        }
    }

    /// <summary>
    /// Earns and reports the achievement when its condition holds now and it was not earned yet.
    /// </summary>
    public void Check(AchievementType type)
    {
        if (_earned.Contains(type) || !IsReached(type))
        {
            return;
        }

        _earned.Add(type);
        PlayerPrefs.SetInt(Key(type), 1);
        GameCenterBinding.reportAchievement(Const.IOSAchievements[type], 100f);
    }

    /// <summary>
    /// The condition of each achievement, from the progress, the skills, the statistics and the
    /// mission that just ended. Unit kill achievements need kills counted by unit kind, which the
    /// statistics do not keep, so they are never reached.
    /// </summary>
    private static bool IsReached(AchievementType type)
    {
        bool won = GamePlay.State == GameState.Win;
        switch (type)
        {
            case AchievementType.GreenPlanetCompleted:
                return IsPlanetCompleted(PlanetType.Planet1Green, 1);
            case AchievementType.RedPlanetCompleted:
                return IsPlanetCompleted(PlanetType.Planet2Red, 1);
            case AchievementType.BrownPlanetCompleted:
                return IsPlanetCompleted(PlanetType.Planet3Brown, 1);
            case AchievementType.GreenPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet1Green, GoldStars);
            case AchievementType.RedPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet2Red, GoldStars);
            case AchievementType.BrownPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet3Brown, GoldStars);
            case AchievementType.BlackPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet4Black, GoldStars);
            case AchievementType.BlackPlanetFailed:
                return GamePlay.State == GameState.Loose && GamePlay.PlanetType == PlanetType.Planet4Black;
            case AchievementType.MaxBaseRadarSkill:
                return GamePlay.SkillManager.IsBranchMaxed(SkillTarget.Base) || GamePlay.SkillManager.IsBranchMaxed(SkillTarget.Radar);
            case AchievementType.MaxSkillBranch:
                return GamePlay.SkillManager.IsBranchMaxed(SkillTarget.Kinetic)
                    || GamePlay.SkillManager.IsBranchMaxed(SkillTarget.Explosive)
                    || GamePlay.SkillManager.IsBranchMaxed(SkillTarget.Energy);
            case AchievementType.MissionMoney:
                return won && GamePlay.Money >= MissionMoneyLimit;
            case AchievementType.MissionTime:
                return won && GamePlay.GameTime <= MissionTimeLimit;
            default:
                return false;
        }
    }

    /// <summary>
    /// Every mission of the planet is won with at least the given stars.
    /// </summary>
    private static bool IsPlanetCompleted(PlanetType planet, int stars)
    {
        return Const.PlanetMissionDict[planet].All(x => GamePlay.GameProgress.GetStars(planet, x.Index) >= stars);
    }

    private static string Key(AchievementType type)
    {
        return "Achievement_" + type;
    }
}
