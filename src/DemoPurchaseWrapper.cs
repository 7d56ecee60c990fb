/*
 * Purchase backend that refuses every sale. It reports that payments cannot be made, answers each
 * purchase request by raising the failure event, and reports no product as owned. The base
 * constructor fills the identifier and default price tables through the overrides here.
 * RestorePrices then starts a service fetch that rebuilds the price table.
 */
using UnityEngine;

public class DemoPurchaseWrapper : PurchaseWrapper
{
    public DemoPurchaseWrapper(MonoBehaviour parent)
        : base(parent)
    {
    }

    public override bool CanMakePayments
    {
        get { return false; }
    }

    public override bool NeedEtceteraNotifications
    {
        get { return true; }
    }

    protected override void ConcreteRestorePurchases()
    {
    }

    protected override void SetIdentifiers()
    {
        // Each product gets one store identifier. Dictionary.Add throws on a repeated key, so each
        // product may appear only once. These calls run once, from the base constructor.
        ProductIdentifiers.Add(StoreProducts.Donate0, "totaldefense3d_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "totaldefense3d_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "totaldefense3d_donate3");
        ProductIdentifiers.Add(StoreProducts.AllPlanets, "totaldefense3d_unlock_all_planets");
        ProductIdentifiers.Add(StoreProducts.RedPlanet, "totaldefense3d_unlock_planet_red");
        ProductIdentifiers.Add(StoreProducts.BrownPlanet, "totaldefense3d_unlock_planet_brown");
        ProductIdentifiers.Add(StoreProducts.BlackPlanet, "totaldefense3d_unlock_planet_black");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "totaldefense3d_reload_base_hp");
    }

    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f);
        Prices.Add(StoreProducts.Donate1, 4.99f);
        Prices.Add(StoreProducts.Donate2, 9.99f);
        Prices.Add(StoreProducts.AllPlanets, 1.99f);
        Prices.Add(StoreProducts.RedPlanet, 0.99f);
        Prices.Add(StoreProducts.BrownPlanet, 0.99f);
        Prices.Add(StoreProducts.BlackPlanet, 0.99f);
        Prices.Add(StoreProducts.GateRestoration, 0.99f);
    }

    protected override void RestorePrices()
    {
        // Starts the base coroutine, which overwrites every price. Any product whose cost was
        // never stored in PlayerPrefs gets 0 rather than the default set above.
        RestorePricesOverService();
    }

    public override void PurchaseProduct(StoreProducts product)
    {
        // Raising the failure event also clears AnyPurchaseInProcess.
        RaisePurchaseFailedEvent("This is demo version and you can't make any purchases");
    }

    public override bool CheckProductPurchased(StoreProducts product)
    {
        return false;
    }
}
