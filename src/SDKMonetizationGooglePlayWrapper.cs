/*
 * Android backend that maps each product to its store identifier and starts an in-app payment
 * through the monetization plugin. Purchase tracking, ownership checks and the result timeout come
 * from the base wrapper.
 */
using UnityEngine;
using SA.Android.SDK.Monetization;

public class SDKMonetizationGooglePlayWrapper : SDKMonetizationWrapper
{
	public SDKMonetizationGooglePlayWrapper(MonoBehaviour parent) : base(parent)
	{
		MonetizationPlugin.IsPaymentMethodAvailable(PaymentMethod.GOOGLE_PLAY);
	}
	
	
	protected override void SetIdentifiers()
	{
		// Clearing first lets this run again without Dictionary.Add throwing on existing keys.
		ProductIdentifiers.Clear();
		
		ProductIdentifiers.Add(StoreProducts.Donate0, "td.ds.donate_1");
		ProductIdentifiers.Add(StoreProducts.Donate1, "td.ds.donate_2");
		ProductIdentifiers.Add(StoreProducts.Donate2, "td.ds.donate_3");
		ProductIdentifiers.Add(StoreProducts.AllPlanets, "td.ds.all_planets");
		ProductIdentifiers.Add(StoreProducts.RedPlanet, "td.ds.red_planet");
		ProductIdentifiers.Add(StoreProducts.BrownPlanet, "td.ds.brown_planet");
		ProductIdentifiers.Add(StoreProducts.BlackPlanet, "td.ds.black_planet");
		ProductIdentifiers.Add(StoreProducts.GateRestoration, "td.ds.gate_restoration_pack");
	}

	protected override void SetDefaultPrices()
	{
		// These prices stay in effect, because the base wrapper's RestorePrices does nothing.
		Prices.Clear();
		
		Prices.Add(StoreProducts.Donate0, 0.99f);
		Prices.Add(StoreProducts.Donate1, 4.99f);
		Prices.Add(StoreProducts.Donate2, 9.99f);
		Prices.Add(StoreProducts.AllPlanets, 1.99f);
		Prices.Add(StoreProducts.RedPlanet, 0.99f);
		Prices.Add(StoreProducts.BrownPlanet, 0.99f);
		Prices.Add(StoreProducts.BlackPlanet, 0.99f);
		Prices.Add(StoreProducts.GateRestoration, 0.99f);
	}

	public override void ConcretePurchaseProduct(StoreProducts product)
	{
		// The same identifier is passed for all three arguments.
		MonetizationPlugin.GoogleInAppPay(ProductIdentifiers[product], ProductIdentifiers[product], ProductIdentifiers[product]);
	}

	public override bool CanMakePayments
	{
		get { return true;}
	}
}
