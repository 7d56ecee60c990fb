using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Settings of a tower type: names, the kit (rank) list and the upgrade branches.
/// </summary>
public class XmlBuilding
{
    /// <summary>
    /// The key of the building in parsed_building_list.
    /// </summary>
    [XmlAttribute]
    public XmlTagsUnitType type;

    [XmlAttribute]
    public int title_string_id;

    [XmlAttribute]
    public int desc_string_id;

    /// <summary>
    /// The kit a newly built tower starts with.
    /// </summary>
    [XmlAttribute]
    public int minKit;

    /// <summary>
    /// The kits as the file lists them, indexed by kit.
    /// </summary>
    [XmlArrayItem("kit")]
    public List<XmlBuildingKit> kit_list;

    /// <summary>
    /// The kits after loading, indexed by kit; the same list as kit_list.
    /// </summary>
    [XmlIgnore]
    public List<XmlBuildingKit> parsed_kit_list;

    /// <summary>
    /// The upgrade branches, indexed by branch.
    /// </summary>
    [XmlArrayItem("upgrade")]
    public List<XmlBuildingUpgrade> upgrade_list;
}
