using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Economy settings and the mission and planet bonus lists of the game settings.
/// </summary>
public class XmlSystem
{
    /// <summary>
    /// Part of a tower's kit cost paid back when it is sold.
    /// </summary>
    [XmlAttribute]
    public float sellrate;

    /// <summary>
    /// Number of towers already built beyond which the build price stops growing.
    /// </summary>
    [XmlAttribute]
    public float price_limit;

    /// <summary>
    /// Share of the build cost added to the price for each tower already built.
    /// </summary>
    [XmlAttribute]
    public float price_growth;

    [XmlAttribute]
    public float starting_money;

    [XmlAttribute]
    public int starting_lives;

    /// <summary>
    /// Seconds a dropped tech box stays on the map.
    /// </summary>
    [XmlAttribute]
    public float tech_lifetime;

    [XmlArrayItem("mission")]
    public List<XmlMission> mission_list;

    [XmlArrayItem("bonus")]
    public List<XmlPlanetBonus> planetbonus_list;
}
