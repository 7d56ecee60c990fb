using System.Xml.Serialization;

/// <summary>
/// A difficulty level and its score multiplier.
/// </summary>
public class XmlDifficulty
{
    [XmlAttribute]
    public DifficultyType value;

    /// <summary>
    /// Bonus share of the score: the total is multiplied by 1 plus this.
    /// </summary>
    [XmlAttribute]
    public float score_multiplier;
}
