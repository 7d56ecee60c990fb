using System.Collections.Generic;
using System.Linq;
using Data;

/// <summary>
/// Skill points and skill levels of the player: upgrades and downgrades skills of the skill grid
/// and gives their effects to the game. The grid has a column per SkillTarget and a row per
/// SkillPriority; in the Second row the three weapon columns share the Combothree skill. A skill
/// costs Const.skillCost points a level, up to SkillLevel.Level3, and a skill can be learned only
/// when the skills of the row above in its columns are learned. Levels are kept in the save slot
/// under "Skill_" + title.
/// </summary>
public class SkillManager
{
    /// <summary>
    /// Range added to a tower for each level of the Radius skill of its column.
    /// </summary>
    private const float RadiusBonusPerLevel = 0.5f;

    private const int MaxLevel = (int)SkillLevel.Level3;

    private class SkillInfo
    {
        public SkillInfo(SkillTitle title, SkillType type, SkillPriority priority, params SkillTarget[] targets)
        {
            Title = title;
            Type = type;
            Priority = priority;
            Targets = targets;
        }

        public SkillTitle Title { get; private set; }
        public SkillType Type { get; private set; }
        public SkillPriority Priority { get; private set; }
        public SkillTarget[] Targets { get; private set; }
    }

    private static readonly List<SkillInfo> _skills = new List<SkillInfo>()
    {
        new SkillInfo(SkillTitle.DamageKinetic, SkillType.Damage, SkillPriority.First, SkillTarget.Kinetic),
        new SkillInfo(SkillTitle.DamageExplosive, SkillType.Damage, SkillPriority.First, SkillTarget.Explosive),
        new SkillInfo(SkillTitle.DamageEnergy, SkillType.Damage, SkillPriority.First, SkillTarget.Energy),
        new SkillInfo(SkillTitle.BonusMoneyRadar, SkillType.BonusMoney, SkillPriority.First, SkillTarget.Radar),
        new SkillInfo(SkillTitle.RadiusBase, SkillType.Radius, SkillPriority.First, SkillTarget.Base),

        new SkillInfo(SkillTitle.Combothree, SkillType.Combo, SkillPriority.Second, SkillTarget.Kinetic, SkillTarget.Explosive, SkillTarget.Energy),
        new SkillInfo(SkillTitle.BonusTechRadar, SkillType.BonusTech, SkillPriority.Second, SkillTarget.Radar),
        new SkillInfo(SkillTitle.HealBase, SkillType.HealBase, SkillPriority.Second, SkillTarget.Base),

        new SkillInfo(SkillTitle.RadiusKinetic, SkillType.Radius, SkillPriority.Third, SkillTarget.Kinetic),
        new SkillInfo(SkillTitle.RadiusExplosive, SkillType.Radius, SkillPriority.Third, SkillTarget.Explosive),
        new SkillInfo(SkillTitle.RadiusEnergy, SkillType.Radius, SkillPriority.Third, SkillTarget.Energy),
        new SkillInfo(SkillTitle.RadiusRadar, SkillType.Radius, SkillPriority.Third, SkillTarget.Radar),
        new SkillInfo(SkillTitle.BuffBase, SkillType.BuffBase, SkillPriority.Third, SkillTarget.Base),

        new SkillInfo(SkillTitle.IgnoreArmorKinetic, SkillType.IgnoreArmor, SkillPriority.Fourth, SkillTarget.Kinetic),
        new SkillInfo(SkillTitle.RadiusExplosionExplosive, SkillType.RadiusExplosion, SkillPriority.Fourth, SkillTarget.Explosive),
        new SkillInfo(SkillTitle.VulnerabilityEnergy, SkillType.Vulnerability, SkillPriority.Fourth, SkillTarget.Energy),
        new SkillInfo(SkillTitle.BuffRadar, SkillType.BuffRadar, SkillPriority.Fourth, SkillTarget.Radar),
        new SkillInfo(SkillTitle.FrenzyBase, SkillType.Frenzy, SkillPriority.Fourth, SkillTarget.Base),
    };

    /// <summary>
    /// The column of each tower: a basic tower and the two towers it upgrades to.
    /// </summary>
    private static readonly Dictionary<XmlTagsUnitType, SkillTarget> _towerTargets = new Dictionary<XmlTagsUnitType, SkillTarget>()
    {
        { XmlTagsUnitType.minigun, SkillTarget.Kinetic },
        { XmlTagsUnitType.spark, SkillTarget.Kinetic },
        { XmlTagsUnitType.mortar, SkillTarget.Kinetic },
        { XmlTagsUnitType.rlauncher, SkillTarget.Explosive },
        { XmlTagsUnitType.grad, SkillTarget.Explosive },
        { XmlTagsUnitType.topol, SkillTarget.Explosive },
        { XmlTagsUnitType.diz, SkillTarget.Energy },
        { XmlTagsUnitType.dizplus, SkillTarget.Energy },
        { XmlTagsUnitType.panic, SkillTarget.Energy },
        { XmlTagsUnitType.radar, SkillTarget.Radar },
        { XmlTagsUnitType.amplifier, SkillTarget.Radar },
        { XmlTagsUnitType.coordinator, SkillTarget.Radar },
    };

    private readonly Dictionary<SkillTitle, int> _levels = _skills.ToDictionary(x => x.Title, x => 0);
    private int _skillPoints;

    /// <summary>
    /// Points not spent yet; a change raises onSkillPointsChange with the new number.
    /// </summary>
    public int SkillPoints
    {
        get { return _skillPoints; }
        set
        {
            _skillPoints = value;

            if (EventManager.onSkillPointsChange != null)
            {
                EventManager.onSkillPointsChange(value);
            }
        }
    }

    /// <summary>
    /// Points spent on the current skill levels.
    /// </summary>
    public int UsedSkillPoints { get; private set; }

    /// <summary>
    /// Loads the skill levels of the current save slot and saves them with every save.
    /// </summary>
    public void Enable()
    {
        UsedSkillPoints = 0;
        foreach (SkillInfo info in _skills)
        {
            _levels[info.Title] = Persist.GetValue("Skill_" + info.Title, 0);
            UsedSkillPoints += _levels[info.Title] * Const.skillCost;
        }

        EventManager.onBeforeSave -= SaveLevels;
        EventManager.onBeforeSave += SaveLevels;
    }

    public bool HasSkillPoints(int count)
    {
        return SkillPoints >= count;
    }

    public bool AreAllSkillsMaxed()
    {
        return _skills.All(x => _levels[x.Title] == MaxLevel);
    }

    /// <summary>
    /// True when every skill of the column is at the top level.
    /// </summary>
    public bool IsBranchMaxed(SkillTarget target)
    {
        return _skills.Where(x => x.Targets.Contains(target)).All(x => _levels[x.Title] == MaxLevel);
    }

    /// <summary>
    /// A skill can rise below the top level when the skills of the row above in its columns are
    /// learned; it can fall above 0, and to 0 only when no skill of the row below in its columns is
    /// learned. Skill points are not checked here.
    /// </summary>
    public bool IsAllowed(Skill skill, ChangeSkill change)
    {
        return CanChange(Find(skill.priority, skill.targets), change);
    }

    private bool CanChange(SkillInfo info, ChangeSkill change)
    {
        int level = _levels[info.Title];

        if (change == ChangeSkill.Increase)
        {
            return level < MaxLevel && Neighbours(info, (int)info.Priority - 1).All(x => _levels[x.Title] > 0);
        }

        return level > 1 || (level == 1 && Neighbours(info, (int)info.Priority + 1).All(x => _levels[x.Title] == 0));
    }

    public bool UpgradeSkill(SkillPriority priority, List<SkillTarget> targets)
    {
        SkillInfo info = Find(priority, targets);
        if (!CanChange(info, ChangeSkill.Increase) || !HasSkillPoints(Const.skillCost))
        {
            return false;
        }

        _levels[info.Title]++;
        UsedSkillPoints += Const.skillCost;
        SkillPoints -= Const.skillCost;
        return true;
    }

    public bool DegradeSkill(SkillPriority priority, List<SkillTarget> targets)
    {
        SkillInfo info = Find(priority, targets);
        if (!CanChange(info, ChangeSkill.Decrease))
        {
            return false;
        }

        _levels[info.Title]--;
        UsedSkillPoints -= Const.skillCost;
        SkillPoints += Const.skillCost;
        return true;
    }

    public SkillLevel GetSkillLevel(SkillPriority priority, List<SkillTarget> targets)
    {
        return (SkillLevel)_levels[Find(priority, targets).Title];
    }

    public SkillLevel GetSkillLevel(SkillTitle title)
    {
        int level;
        _levels.TryGetValue(title, out level);
        return (SkillLevel)level;
    }

    public SkillType GetSkillType(SkillPriority priority, List<SkillTarget> targets)
    {
        return Find(priority, targets).Type;
    }

    public SkillTitle GetSkillTitle(SkillPriority priority, List<SkillTarget> targets)
    {
        return Find(priority, targets).Title;
    }

    /// <summary>
    /// Range the Radius skill of the tower's column adds to the tower; 0 for a unit with no column.
    /// </summary>
    public float GetSkillBonusRadiusFactor(XmlTagsUnitType type)
    {
        SkillTarget target;
        if (!_towerTargets.TryGetValue(type, out target))
        {
            return 0f;
        }

        SkillInfo radius = _skills.First(x => x.Type == SkillType.Radius && x.Targets.Contains(target));
        return _levels[radius.Title] * RadiusBonusPerLevel;
    }

    private void SaveLevels()
    {
        foreach (KeyValuePair<SkillTitle, int> pair in _levels)
        {
            Persist.SetValue("Skill_" + pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// The skill of a grid cell: the one in that row whose columns hold the cell's first target.
    /// </summary>
    private static SkillInfo Find(SkillPriority priority, List<SkillTarget> targets)
    {
        return _skills.First(x => x.Priority == priority && x.Targets.Contains(targets[0]));
    }

    /// <summary>
    /// The skills of the given row that share a column with the skill; none outside the grid.
    /// </summary>
    private static IEnumerable<SkillInfo> Neighbours(SkillInfo info, int priority)
    {
        return _skills.Where(x => (int)x.Priority == priority && x.Targets.Intersect(info.Targets).Any());
    }
}
