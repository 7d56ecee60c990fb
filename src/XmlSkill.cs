using System.Xml.Serialization;

/// <summary>
/// Settings of a skill: its description string.
/// </summary>
public class XmlSkill
{
    /// <summary>
    /// The key of the skill in parsed_skill_list.
    /// </summary>
    [XmlAttribute]
    public SkillTitle title;

    [XmlAttribute]
    public int desc_string_id;
}
