using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Sends analytics events and revenue to the statistics service (Flurry).
/// </summary>
public static class GlobalStats
{
    private const string RevenueEvent = "Revenue";

    /// <summary>
    /// Logs an event with parameters given as alternating names and values.
    /// </summary>
    public static void Log(FlurryEvents e, params string[] parameters)
    {
        if (parameters.Length == 0)
        {
            FlurryBinding.logEvent(e.ToString());
            return;
        }

        Dictionary<string, string> values = new Dictionary<string, string>();
        for (int i = 0; i + 1 < parameters.Length; i += 2)
        {
            values[parameters[i]] = parameters[i + 1];
        }

        FlurryBinding.logEvent(e.ToString(), values);
    }

    /// <summary>
    /// Logs a purchase of the store product with its price.
    /// </summary>
    public static void SendRevenue(float amount, string productId)
    {
        FlurryBinding.logEvent(RevenueEvent, new Dictionary<string, string>
        {
            { "ProductId", productId },
            { "Amount", amount.ToString(CultureInfo.InvariantCulture) }
        });
    }
}
