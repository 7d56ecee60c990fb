using System.Xml.Serialization;

/// <summary>
/// Seconds a unit takes to cross one cell of road, plateau and water; -1 where it cannot go.
/// </summary>
public class XmlSpeed
{
    [XmlAttribute]
    public float road;

    [XmlAttribute]
    public float plato;

    [XmlAttribute]
    public float water;
}
