using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One mission of the settings: its planet, one-based code, title and hint strings, task, the
/// stars needed to unlock it and its enemy waves.
/// </summary>
public class XmlMission
{
    [XmlAttribute]
    public PlanetType planet;

    [XmlAttribute]
    public int code;

    [XmlAttribute]
    public int title_string_id;

    [XmlAttribute]
    public int hint_string_id;

    [XmlAttribute]
    public XmlMissionTarget task;

    [XmlAttribute]
    public int stars_req;

    /// <summary>
    /// Seconds between two waves.
    /// </summary>
    [XmlAttribute]
    public float wave_interval;

    [XmlArrayItem("wave")]
    public List<XmlWave> waves;
}
