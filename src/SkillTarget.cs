/// <summary>
/// Column of the skill grid: the tower family or the base a skill affects; the first three are the weapon families.
/// </summary>
public enum SkillTarget
{
    Kinetic,
    Explosive,
    Energy,
    Radar,
    Base,
}
