/// <summary>
/// Purchasable store products; the name is also the PlayerPrefs key of an owned product.
/// </summary>
public enum StoreProducts
{
    Unknown,
    Donate0,
    Donate1,
    Donate2,
    AllPlanets,
    RedPlanet,
    BrownPlanet,
    BlackPlanet,
    GateRestoration,
}
