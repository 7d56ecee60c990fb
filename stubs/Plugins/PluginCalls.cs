// Stand-in only: the shared record of calls made to the plugin stand-ins in this assembly
// (Prime31 bindings, Etcetera, StoreKit, SponsorPay, SA Monetization). Nothing here exists in
// the real plugins.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PluginCalls
{
    /// <summary>Every recorded call, oldest first, e.g. "FlurryBinding.startSession(KEY)".</summary>
    public static readonly List<string> Log = new List<string>();

    internal static void Record(string type, string method, params object[] args)
    {
        string call = type + "." + method + "(" + string.Join(", ", args.Select(Format)) + ")";
        Log.Add(call);
        Debug.Log("[plugin stand-in] " + call);
    }

    private static string Format(object value)
    {
        if (value == null) return "null";
        if (value is string) return "\"" + value + "\"";
        if (value is byte[]) return "byte[" + ((byte[])value).Length + "]";
        if (value is IDictionary)
        {
            var pairs = new List<string>();
            foreach (DictionaryEntry e in (IDictionary)value) pairs.Add(e.Key + "=" + Format(e.Value));
            return "{" + string.Join(", ", pairs) + "}";
        }
        if (value is IEnumerable)
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        return value.ToString();
    }
}
