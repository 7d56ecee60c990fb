// Stand-in for the Prime31 StoreKit plugin (iOS in-app purchases), answering as a store with no
// signed-in account: payments cannot be made, no product data or saved transactions come back, a
// purchase fails and a restore fails. Answers are raised at once; calls are recorded in PluginCalls.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067 // events that a store with no account never raises

public static class StoreKitBinding
{
    private const string NoAccount = "no App Store account is signed in";

    public static bool canMakePayments() { return false; }

    public static List<StoreKitTransaction> getAllSavedTransactions() { return new List<StoreKitTransaction>(); }

    public static void requestProductData(string[] productIdentifiers)
    {
        PluginCalls.Record("StoreKitBinding", "requestProductData", productIdentifiers);
        // The list event fires inside this call, before it returns, so a handler added only after
        // the request never hears it; the real plugin answers later, once the App Store replies.
        StoreKitManager.RaiseProductListReceived(new List<StoreKitProduct>());
    }

    public static void purchaseProduct(string productIdentifier, int quantity)
    {
        PluginCalls.Record("StoreKitBinding", "purchaseProduct", productIdentifier, quantity);
        StoreKitManager.RaisePurchaseFailed(NoAccount);
    }

    public static void restoreCompletedTransactions()
    {
        PluginCalls.Record("StoreKitBinding", "restoreCompletedTransactions");
        StoreKitManager.RaiseRestoreTransactionsFailed(NoAccount);
    }
}

public class StoreKitManager : MonoBehaviour
{
    public static event Action<List<StoreKitProduct>> productListReceivedEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<string> purchaseCancelledEvent;
    public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
    public static event Action<string> restoreTransactionsFailedEvent;
    public static event Action restoreTransactionsFinishedEvent;

    internal static void RaiseProductListReceived(List<StoreKitProduct> products) { if (productListReceivedEvent != null) productListReceivedEvent(products); }
    internal static void RaisePurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
    internal static void RaiseRestoreTransactionsFailed(string error) { if (restoreTransactionsFailedEvent != null) restoreTransactionsFailedEvent(error); }
}

public class StoreKitProduct
{
    public string productIdentifier { get; private set; }
    public string price { get; private set; }
}

public class StoreKitTransaction
{
    public string productIdentifier { get; private set; }
}
