/// <summary>
/// Level of a skill; the int value is the number of lit lamps (0 to 3).
/// </summary>
public enum SkillLevel
{
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
}
