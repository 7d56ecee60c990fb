using System.Xml.Serialization;

/// <summary>
/// An upgrade branch of a tower: the tower it becomes and its money and tech cost.
/// </summary>
public class XmlBuildingUpgrade
{
    [XmlAttribute]
    public XmlTagsUnitType tower;

    [XmlAttribute]
    public float cost;

    [XmlAttribute]
    public float tech;

    [XmlAttribute]
    public int upgrade_string_id;
}
