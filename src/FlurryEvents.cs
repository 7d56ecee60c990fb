/// <summary>
/// Analytics events logged through GlobalStats.Log.
/// </summary>
public enum FlurryEvents
{
    /// <summary>
    /// The members take their int values by position, starting at zero, so inserting a member
    /// renumbers every member after it.
    /// </summary>
    Game_Retry,
    Game_Unpause,
    Game_Tower_BuildTower,
    MailFeedback,
    ShareTwitter,
    MenuOptions_SelectSlot,
    /// <summary>
    /// Each purchase group from here on has the same five steps in the same order: Shown, Try2Buy,
    /// Purchased, Try2Offer, OfferSucceeded.
    /// </summary>
    AllPlanetsShown,
    AllPlanetsTry2Buy,
    AllPlanetsPurchased,
    AllPlanetsTry2Offer,
    AllPlanetsOfferSucceeded,
    RedPlanetShown,
    RedPlanetTry2Buy,
    RedPlanetPurchased,
    RedPlanetTry2Offer,
    RedPlanetOfferSucceeded,
    BrownPlanetShown,
    BrownPlanetTry2Buy,
    BrownPlanetPurchased,
    BrownPlanetTry2Offer,
    BrownPlanetOfferSucceeded,
    BlackPlanetShown,
    BlackPlanetTry2Buy,
    BlackPlanetPurchased,
    BlackPlanetTry2Offer,
    BlackPlanetOfferSucceeded,
}
