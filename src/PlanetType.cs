/// <summary>
/// The four planets in play order; Enum.GetValues order is the campaign order.
/// </summary>
public enum PlanetType
{
    Planet1Green,
    Planet2Red,
    Planet3Brown,
    Planet4Black,
}
