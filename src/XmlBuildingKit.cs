using System.Xml.Serialization;

/// <summary>
/// One kit (rank) of a tower: its value, promotion cost, range, weapon and promotion text.
/// </summary>
public class XmlBuildingKit
{
    /// <summary>
    /// Worth of a tower at this kit: the build price at the first kit, and the base of the sell
    /// price.
    /// </summary>
    [XmlAttribute]
    public float cost;

    /// <summary>
    /// Price of promoting a tower to this kit from the one before.
    /// </summary>
    [XmlAttribute]
    public float cost_promote;

    [XmlAttribute]
    public float radius;

    /// <summary>
    /// Text telling what promoting to this kit gives.
    /// </summary>
    [XmlAttribute]
    public int promote_string_id;

    /// <summary>
    /// Damage of one shot.
    /// </summary>
    [XmlAttribute]
    public float damage;

    /// <summary>
    /// Seconds between two shots.
    /// </summary>
    [XmlAttribute]
    public float reload;

    /// <summary>
    /// Experience needed before this kit can be promoted to the next; 0 at the last kit.
    /// </summary>
    [XmlAttribute]
    public float experience;
}
