using System.Xml.Serialization;

/// <summary>
/// Bonus content of a planet, shown when it is unlocked.
/// </summary>
public class XmlPlanetBonus
{
    [XmlAttribute]
    public PlanetType planet;

    [XmlAttribute]
    public int title_string_id;
}
