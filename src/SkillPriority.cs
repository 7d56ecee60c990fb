/// <summary>
/// Row of the skill grid; each target has one skill per row.
/// </summary>
public enum SkillPriority
{
    First,
    Second,
    Third,
    Fourth,
}
