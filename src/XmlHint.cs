using System.Xml.Serialization;

/// <summary>
/// A game hint shown while a level loads.
/// </summary>
public class XmlHint
{
    [XmlAttribute]
    public int hint_string_id;
}
