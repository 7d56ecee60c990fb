using System.Xml.Serialization;

/// <summary>
/// One enemy wave of a mission: how many units of which type.
/// </summary>
public class XmlWave
{
    [XmlAttribute]
    public XmlTagsUnitType unit;

    [XmlAttribute]
    public int count;
}
