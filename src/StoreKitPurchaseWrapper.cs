using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// An abstract base implementation for all StoreKit purchaswe wrappers.
/// Please implemnet everything that is requested to work on iOS devices.
/// For iPhone use IPhoneStoreKitPurchaseWrapper as a reference.
/// For iPad use IPadStoreKitPurchaseWrapper as a reference.
/// </summary>
public abstract class StoreKitPurchaseWrapper : PurchaseWrapper
{
    /// <summary>
    /// Each subclass supplies its own product identifiers and default prices through SetIdentifiers
    /// and SetDefaultPrices; this base class runs the StoreKit calls shared by all iOS editions.
    /// </summary>
    public StoreKitPurchaseWrapper(MonoBehaviour parent)
        : base(parent)
    {
    }
    #region Properties implementATION
    /// <summary>
    /// if Etcetera notifications are needed
    /// </summary>
    public override bool NeedEtceteraNotifications
    {
        // Always true for every StoreKit edition.
        get { return true; }
    }
/// <summary>
/// Checks if in app purchases enabled
/// </summary>
	public override bool CanMakePayments
	{
		get
		{
			// Asked of StoreKit on every read, so the value follows the device's current purchase
			// setting rather than being cached.
			return StoreKitBinding.canMakePayments();
		}
	}
    #endregion
    #region Restoration ---------------------------------
    /// <summary>
    /// Runs the restoration procedure.
    /// </summary>
    protected override void ConcreteRestorePurchases()
    {
        // The failure and finish handlers must be attached before the restore request starts, so
        // that a quick reply from StoreKit is not missed.
        StoreKitManager.restoreTransactionsFailedEvent += StoreKitManager_restoreTransactionsFailedEvent;
        StoreKitManager.restoreTransactionsFinishedEvent += StoreKitManager_restoreTransactionsFinishedEvent;
        // Restoring only starts the request; the outcome arrives later through the two events
        // attached above.
        StoreKitBinding.restoreCompletedTransactions();
    }
    /// <summary>
    /// Called when store kit decides that transactions restoration is finished.
    /// </summary>
    private void StoreKitManager_restoreTransactionsFinishedEvent()
    {
    }
    /// <summary>
    /// Called when store kit decides that transactions restoration is failed.
    /// </summary>
    /// <param name="obj">Failure reason.</param>
    private void StoreKitManager_restoreTransactionsFailedEvent(string obj)
    {
    }
    private void RestorationButtonClicked(String button)
    {
    }
    #endregion
    #region Prices restoration --------------------------
    /// <summary>
    /// Runs read prices procedure.
    /// </summary>
    protected override void RestorePrices()
    {
        // The handler is attached before the request is sent and removes itself when the list
        // arrives, so each call to RestorePrices takes exactly one product list.
        StoreKitManager.productListReceivedEvent += OnProductsListRecieved;
        // Every identifier this edition registered in SetIdentifiers is requested in one batch.
        StoreKitBinding.requestProductData(ProductIdentifiers.Values.ToArray());
    }
    private void OnProductsListRecieved(List<StoreKitProduct> products)
    {
        // Detach first so that a later product list, from another request, does not update the
        // prices again through this handler.
        StoreKitManager.productListReceivedEvent -= OnProductsListRecieved;
        foreach (var acProduct in products)
        {
            var item = acProduct;
            // The store answers with its own identifier strings, so each one is mapped back to the
            // game's product key by an exact match against the registered values.
            var productKey = ProductIdentifiers.FirstOrDefault(x => x.Value == item.productIdentifier).Key;
            var productPrice = 0.0f;
            // If the price text does not parse, TryParse sets the price to 0.
            float.TryParse(item.price, out productPrice);
            // Store prices replace the defaults from SetDefaultPrices; a key that has no default
            // is added.
            if (!Prices.ContainsKey(productKey))
                Prices.Add(productKey, productPrice);
            else
                Prices[productKey] = productPrice;
        }
    }
    #endregion
    #region Purchase flow -------------------------------
    /// <summary>
    /// Purchase the specified product.
    /// </summary>
    /// <param name='product'>
    /// </param>
    public override void PurchaseProduct(StoreProducts product)
    {
        // Throws KeyNotFoundException for a product this edition never registered; the paid
        // editions register only the donations and GateRestoration.
        string productId = ProductIdentifiers[product];
        // A cancel goes to the same handler as a failure, so callers see one failure path for
        // both.
        StoreKitManager.purchaseFailedEvent += OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseCancelledEvent += OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseSuccessfulEvent += OnStoreKitPurchaseSucceeded;
        // The flag is set before the request and cleared by whichever handler runs first, success
        // or failure.
        AnyPurchaseInProcess = true;
        // Always buys a quantity of one.
        StoreKitBinding.purchaseProduct(productId,1);
    }
    /// <summary>
    /// All three handlers are detached here, so one purchase produces exactly one success or
    /// failure callback.
    /// </summary>
    private void OnStoreKitPurchaseFailed(string something)
    {
        StoreKitManager.purchaseFailedEvent -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseCancelledEvent -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseSuccessfulEvent -= OnStoreKitPurchaseSucceeded;
        AnyPurchaseInProcess = false;
        RaisePurchaseFailedEvent(something);
    }
    /// <summary>
    /// Detaches the same three handlers as the failure path before it reports anything.
    /// </summary>
    private void OnStoreKitPurchaseSucceeded(StoreKitTransaction transaction)
    {
        StoreKitManager.purchaseFailedEvent -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseCancelledEvent -= OnStoreKitPurchaseFailed;
        StoreKitManager.purchaseSuccessfulEvent -= OnStoreKitPurchaseSucceeded;
        AnyPurchaseInProcess = false;
        // The match ignores case and surrounding spaces, because the transaction's identifier
        // string may differ in those from the registered one.
        var productType = ProductIdentifiers.FirstOrDefault(x => x.Value.ToLower().Trim()==transaction.productIdentifier.ToLower().Trim()).Key;
        RaisePurchaseSucceededEvent(productType);
    }
	
	/// <summary>
	/// Ownership is read from the transactions StoreKit has saved on the device, compared without
	/// regard to case or surrounding spaces.
	/// </summary>
	public override bool CheckProductPurchased(StoreProducts product)
	{
        // Throws KeyNotFoundException for a product this edition does not register.
        string productId = ProductIdentifiers[product];
        return StoreKitBinding.getAllSavedTransactions().Any(x => x.productIdentifier.ToLower().Trim() == productId.ToLower().Trim());
	}
    #endregion
}
/// <summary>
/// Additional iPhone-specific setup for IOS monitization.
/// Here distinguishy pieces of all monetization are provided.
/// </summary>
public class IPhoneStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPhoneStoreKitPurchaseWrapper(MonoBehaviour parent)
        : base(parent)
    {
    }
    /// <summary>
    /// Each product may be registered only once; Dictionary.Add throws on a repeated key.
    /// </summary>
    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "totaldefense3diphone_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "totaldefense3diphone_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "totaldefense3diphone_donate3");
        ProductIdentifiers.Add(StoreProducts.AllPlanets, "totaldefense3diphone_unlock_all_planets");
        ProductIdentifiers.Add(StoreProducts.RedPlanet, "totaldefense3diphone_unlock_planet_red");
        ProductIdentifiers.Add(StoreProducts.BrownPlanet, "totaldefense3diphone_unlock_planet_brown");
        ProductIdentifiers.Add(StoreProducts.BlackPlanet, "totaldefense3diphone_unlock_planet_black");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "totaldefense3diphone_reload_base_hp");
    }
    /// <summary>
    /// Sets default prices for iPhone devices
    /// </summary>
    protected override void SetDefaultPrices()
    {
        // These prices are shown until RestorePrices replaces them with the store's answer.
        Prices.Add(StoreProducts.Donate0, 0.99f);
        Prices.Add(StoreProducts.Donate1, 4.99f);
        Prices.Add(StoreProducts.Donate2, 9.99f);
        Prices.Add(StoreProducts.AllPlanets, 4.99f);
        Prices.Add(StoreProducts.RedPlanet, 1.99f);
        Prices.Add(StoreProducts.BrownPlanet, 1.99f);
        Prices.Add(StoreProducts.BlackPlanet, 1.99f);
        Prices.Add(StoreProducts.GateRestoration, 1.99f);
    }
}
/// <summary>
/// Additional iPad-specific setup for IOS monitization.
/// Here distinguishy pieces of all monetization are provided.
/// </summary>
public class IPadStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPadStoreKitPurchaseWrapper(MonoBehaviour parent) : base(parent)
    {
    }
    /// <summary>
    /// Uses a different identifier scheme from the iPhone edition; each must match the products of
    /// its own store listing.
    /// </summary>
    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "td.world.donate_1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "td.world.donate_2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "td.world.donate_3");
        ProductIdentifiers.Add(StoreProducts.AllPlanets, "td.world.all_planets");
        ProductIdentifiers.Add(StoreProducts.RedPlanet, "td.world.red_planet");
        ProductIdentifiers.Add(StoreProducts.BrownPlanet, "td.world.brown_planet");
        ProductIdentifiers.Add(StoreProducts.BlackPlanet, "td.world.black_planet");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "td.world.gate_restoration_pack");
    }
    /// <summary>
    /// Sets default prices for iPad devices
    /// </summary>
    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f);
        Prices.Add(StoreProducts.Donate1, 4.99f);
        Prices.Add(StoreProducts.Donate2, 9.99f);
        Prices.Add(StoreProducts.AllPlanets, 4.99f);
        Prices.Add(StoreProducts.RedPlanet, 1.99f);
        Prices.Add(StoreProducts.BrownPlanet, 1.99f);
        Prices.Add(StoreProducts.BlackPlanet, 1.99f);
        Prices.Add(StoreProducts.GateRestoration, 1.99f);
    }
}
/// <summary>
/// Additional iPhone-specific setup for IOS PAID version monitization.
/// Here distinguishy pieces of all monetization are provided.
/// </summary>
public class IPhonePaidStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPhonePaidStoreKitPurchaseWrapper(MonoBehaviour parent)
        : base(parent)
    {
    }
    /// <summary>
    /// The paid edition sells only donations and gate restoration, so the planet unlock products
    /// have no identifier here.
    /// </summary>
    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "td3diphonepaid_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "td3diphonepaid_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "td3diphonepaid_donate3");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "td3diphonepaid_reload_base_hp");
    }
    /// <summary>
    /// Sets default prices for iPhone PAID devices
    /// </summary>
    protected override void SetDefaultPrices()
    {
        // Keep this key set equal to the one in SetIdentifiers so that every listed product has a
        // price before the store replies.
        Prices.Add(StoreProducts.Donate0, 0.99f);
        Prices.Add(StoreProducts.Donate1, 4.99f);
        Prices.Add(StoreProducts.Donate2, 9.99f);
        Prices.Add(StoreProducts.GateRestoration, 0.99f);
    }
}
/// <summary>
/// Additional iPad-specific setup for IOS PAID version monitization.
/// Here distinguishy pieces of all monetization are provided.
/// </summary>
public class IPadPaidStoreKitPurchaseWrapper : StoreKitPurchaseWrapper
{
    public IPadPaidStoreKitPurchaseWrapper(MonoBehaviour parent)
        : base(parent)
    {
    }
    /// <summary>
    /// Only the products registered here can be bought or checked in this edition.
    /// </summary>
    protected override void SetIdentifiers()
    {
        ProductIdentifiers.Add(StoreProducts.Donate0, "td3dipadpaid_donate1");
        ProductIdentifiers.Add(StoreProducts.Donate1, "td3dipadpaid_donate2");
        ProductIdentifiers.Add(StoreProducts.Donate2, "td3dipadpaid_donate3");
        ProductIdentifiers.Add(StoreProducts.GateRestoration, "td3dipadpaid_reload_base_hp");
    }
    /// <summary>
    /// Sets default prices for iPad PAID devices
    /// </summary>
    protected override void SetDefaultPrices()
    {
        Prices.Add(StoreProducts.Donate0, 0.99f);
        Prices.Add(StoreProducts.Donate1, 4.99f);
        Prices.Add(StoreProducts.Donate2, 9.99f);
        Prices.Add(StoreProducts.GateRestoration, 0.99f);
    }
}
