using System.Xml.Serialization;

/// <summary>
/// One kit (rank) of an enemy unit: its speeds, hit points and bounty.
/// </summary>
public class XmlUnitKit
{
    public XmlSpeed speed;

    [XmlAttribute]
    public float hp;

    /// <summary>
    /// Money paid when the unit is killed.
    /// </summary>
    [XmlAttribute]
    public float cost;
}
