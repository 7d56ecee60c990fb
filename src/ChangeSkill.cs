namespace Data
{
    /// <summary>
    /// Whether a skill change raises or lowers the skill.
    /// </summary>
    public enum ChangeSkill
    {
        Increase,
        Decrease,
    }
}
