/// <summary>
/// Where the skills menu was opened from, so Done/Cancel return there. Planet comes first: it is
/// the value MenuSkills.Preceeder holds until myGUI sets Game, and the planets menu is where its
/// skills button sits.
/// </summary>
public enum MenuSkillsPreceeder
{
    Planet,
    Game,
    Mission,
    Nothing,
}
