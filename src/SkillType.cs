/// <summary>
/// Effect of a skill.
/// </summary>
public enum SkillType
{
    Damage,
    Combo,
    Radius,
    IgnoreArmor,
    RadiusExplosion,
    Vulnerability,
    BonusMoney,
    BonusTech,
    BuffRadar,
    HealBase,
    BuffBase,
    Frenzy,
}
