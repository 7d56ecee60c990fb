/// <summary>
/// Direction of a skill button: Up raises the skill, the other value lowers it.
/// </summary>
public enum ButtonSkillType
{
    Up,
    Down,
}
