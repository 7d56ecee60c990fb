using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root of the game settings (GameSettings.settings): economy and missions, difficulties, hints,
/// and the building, unit and skill tables keyed by type.
/// </summary>
[XmlRoot("settings")]
public class XmlSettings
{
    public XmlSystem system;

    [XmlArrayItem("hint")]
    public List<XmlHint> hints_list;

    [XmlArrayItem("difficulty")]
    public List<XmlDifficulty> difficulty_list;

    /// <summary>
    /// The buildings as the file lists them; GameSettings keys them by type into
    /// parsed_building_list.
    /// </summary>
    [XmlArrayItem("building")]
    public List<XmlBuilding> building_list;

    /// <summary>
    /// The enemy units as the file lists them; GameSettings keys them by type into
    /// parsed_unit_list.
    /// </summary>
    [XmlArrayItem("unit")]
    public List<XmlUnit> unit_list;

    /// <summary>
    /// The skills as the file lists them; GameSettings keys them by title into
    /// parsed_skill_list.
    /// </summary>
    [XmlArrayItem("skill")]
    public List<XmlSkill> skill_list;

    [XmlIgnore]
    public Dictionary<XmlTagsUnitType, XmlBuilding> parsed_building_list;

    [XmlIgnore]
    public Dictionary<XmlTagsUnitType, XmlUnit> parsed_unit_list;

    [XmlIgnore]
    public Dictionary<SkillTitle, XmlSkill> parsed_skill_list;
}
