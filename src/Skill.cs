using System.Collections.Generic;

/// <summary>
/// Description of one skill of the skill grid, as a skill block asks SkillManager about it.
/// </summary>
public class Skill
{
    public int cost;

    public SkillLevel level;

    public SkillPriority priority;

    public List<SkillTarget> targets;

    public SkillType type;
}
