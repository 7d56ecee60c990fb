/// <summary>
/// The skills of the skill grid, named after their effect and the column they belong to; game
/// code checks some by title, and the settings give each its description (parsed_skill_list).
/// </summary>
public enum SkillTitle
{
    DamageKinetic,
    DamageExplosive,
    DamageEnergy,
    BonusMoneyRadar,
    RadiusBase,
    Combothree,
    BonusTechRadar,
    HealBase,
    RadiusKinetic,
    RadiusExplosive,
    RadiusEnergy,
    RadiusRadar,
    BuffBase,
    IgnoreArmorKinetic,
    RadiusExplosionExplosive,
    VulnerabilityEnergy,
    BuffRadar,
    FrenzyBase,
}
