// Stand-in for the SA.Android.SDK.Monetization plugin (Google Play in-app billing). Nothing is
// owned: the transaction checks answer false, and a purchase answers USER_CANCELED at once through
// MonetizationListener.PurchaseReceived. Only a test may mark a product as owned
// (MarkOwnedForTest); then the checks answer true and a purchase answers ALREADY_OWNED.
// Calls are recorded in PluginCalls.
using System;
using System.Collections.Generic;

namespace SA.Android.SDK.Monetization
{
    public enum PaymentMethod { GOOGLE_PLAY }

    public enum PaymentState { OK, USER_CANCELED, ALREADY_OWNED }

    public class PurchaseEventArgs : EventArgs
    {
        public PurchaseEventArgs(PaymentState code)
        {
            Code = code;
        }

        public PaymentState Code { get; private set; }
    }

    public class LogEventArgs : EventArgs { }

    public static class MonetizationListener
    {
        public static event EventHandler<LogEventArgs> LogReceived;
        public static event EventHandler<PurchaseEventArgs> PurchaseReceived;

        internal static void RaiseLog() { if (LogReceived != null) LogReceived(null, new LogEventArgs()); }
        internal static void RaisePurchase(PaymentState code) { if (PurchaseReceived != null) PurchaseReceived(null, new PurchaseEventArgs(code)); }
    }

    public static class MonetizationPlugin
    {
        private static readonly HashSet<string> owned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Stand-in only, for tests: marks productId as owned (or, with owned false, no longer
        /// owned), as if it had been bought. Nothing in the game or the start calls it.
        /// </summary>
        public static void MarkOwnedForTest(string productId, bool isOwned = true)
        {
            if (isOwned) owned.Add(productId.Trim());
            else owned.Remove(productId.Trim());
        }

        public static bool IsPaymentMethodAvailable(PaymentMethod method)
        {
            PluginCalls.Record("MonetizationPlugin", "IsPaymentMethodAvailable", method);
            return false;   // no store account on these machines
        }

        public static bool CheckTransaction(string productId) { return IsOwned(productId); }

        public static bool CheckTransactionByMetaInfo(string productId) { return IsOwned(productId); }

        public static bool CheckTransactionLocallyByMetaInfo(string productId) { return IsOwned(productId); }

        public static void GoogleInAppPay(string productId, string productName, string productDescription)
        {
            PluginCalls.Record("MonetizationPlugin", "GoogleInAppPay", productId, productName, productDescription);
            PaymentState answer = IsOwned(productId) ? PaymentState.ALREADY_OWNED : PaymentState.USER_CANCELED;
            MonetizationListener.RaiseLog();
            MonetizationListener.RaisePurchase(answer);
        }

        private static bool IsOwned(string productId)
        {
            return productId != null && owned.Contains(productId.Trim());
        }
    }
}
