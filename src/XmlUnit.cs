using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Settings of an enemy unit type: its kit (rank) list.
/// </summary>
public class XmlUnit
{
    /// <summary>
    /// The key of the unit in parsed_unit_list.
    /// </summary>
    [XmlAttribute]
    public XmlTagsUnitType type;

    /// <summary>
    /// The kits, indexed by kit (the file's kit_list).
    /// </summary>
    [XmlArray("kit_list")]
    [XmlArrayItem("kit")]
    public List<XmlUnitKit> parsed_kit_list;
}
