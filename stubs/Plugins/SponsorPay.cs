// Stand-in for the SponsorPay Unity plugin (unlock offerwall). Nothing is unlocked here: the wall
// is never shown, and a status request answers with every item the wall was launched for, all
// still locked. Answers are raised at once; calls are recorded in PluginCalls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 0067 // OnUnlockItemsStatusRequestFailed: a status request never fails here

namespace SponsorPay
{
    public delegate void ErrorHandler(RequestError error);

    public delegate void UnlockItemsStatusReceivedHandler(UnlockItem[] unlockItems);

    public class RequestError
    {
    }

    public class UnlockItem
    {
        internal UnlockItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public bool IsUnlocked { get; private set; }
    }

    public class SponsorPayPlugin
    {
        private readonly List<UnlockItem> knownItems = new List<UnlockItem>();

        public event UnlockItemsStatusReceivedHandler OnUnlockItemsStatusReceived;
        public event ErrorHandler OnUnlockItemsStatusRequestFailed;

        public void Start(string appId, string userId, string securityToken)
        {
            PluginCalls.Record("SponsorPayPlugin", "Start", appId, userId, securityToken);
        }

        public void LaunchSPUnlockOfferWall(string unlockItemId, string unlockItemName)
        {
            PluginCalls.Record("SponsorPayPlugin", "LaunchSPUnlockOfferWall", unlockItemId, unlockItemName);
            if (!knownItems.Any(item => item.Id == unlockItemId))
                knownItems.Add(new UnlockItem(unlockItemId, unlockItemName));
        }

        public void RequestSPUnlockItemsStatus()
        {
            PluginCalls.Record("SponsorPayPlugin", "RequestSPUnlockItemsStatus");
            if (OnUnlockItemsStatusReceived != null)
                OnUnlockItemsStatusReceived(knownItems.ToArray());
        }
    }

    public class SponsorPayPluginMonoBehaviour : MonoBehaviour
    {
        private static readonly SponsorPayPlugin shared = new SponsorPayPlugin();

        public static SponsorPayPlugin PluginInstance { get { return shared; } }
    }
}
