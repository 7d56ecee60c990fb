/// <summary>
/// Where the skills menu was opened from, so Done/Cancel return there.
/// </summary>
public enum MenuSkillsPreceeder
{
    Nothing,
    Game,
    Mission,
    Planet,
}
