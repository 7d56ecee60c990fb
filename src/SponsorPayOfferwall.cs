using System;
using System.Linq;
using SponsorPay;
using UnityEngine;

/// <summary>
/// Offerwall built on the SponsorPay plugin; raises events for unlock status results.
/// </summary>
public class SponsorPayOfferwall : IOfferwall
{
    private string _appId = "YOUR_APP_ID";
    private string _securityToken = "YOUR_SECURITY_TOKEN";
    private OfferwallUnlockItems _unlockItemId = OfferwallUnlockItems.RED_PLANET;
    private bool _sponsorPayInitialized;

    #region Events

    public event EventHandler<OfferEventArgs> OfferSucceeded;
    public event EventHandler<EventArgs> OfferFailed;
    public event EventHandler<OfferListEventArgs> GotOfferList;

    #endregion        

    #region Methods

    /// <summary>
    /// Implementations for Setup / Offering / Item Fetching in details
    /// </summary>

    //The SponsorPay documentation states that any method call done to their SDK should be done via the
    //SponsorPayMonoBehaviour, as it's their public interface.
    private SponsorPayPlugin _instance
    {
        get
        {
            // The plugin may not exist yet, so callers must handle a null instance.
            var instance = SponsorPayPluginMonoBehaviour.PluginInstance;
            if (instance != null && !_sponsorPayInitialized)
            {
                //A unique user ID per user is needed, as the SponsorPay reward system is
                //based on that value to track who received the correct amount of rewards.
                //User IDs are generated as random values and stored in the player prefs.
                var storedUserId = PlayerPrefs.GetString("SponsorPayUserId", string.Empty);
                if (string.IsNullOrEmpty(storedUserId))
                {
                    // Generated once and kept in PlayerPrefs so the same id is sent on every
                    // launch.
                    storedUserId = Guid.NewGuid().ToString();
                    PlayerPrefs.SetString("SponsorPayUserId", storedUserId);
                }

                instance.Start(_appId, storedUserId, _securityToken);
                _sponsorPayInitialized = true;
            }
            return instance;
        }
    }

    /// <summary>
    /// The item enum name is passed as both the unlock id and its display name.
    /// </summary>
    public void OfferItem(OfferwallUnlockItems item)
    {
        _unlockItemId = item;

        if (_instance != null)
            _instance.LaunchSPUnlockOfferWall(_unlockItemId.ToString(), _unlockItemId.ToString());
        else
            Debug.Log("SponsorPay is null!");
    }

    public void OfferRequestItemStatus()
    {
        if (_instance == null)
            return;

        //Setup our event delegates for receiving callbacks from the Unlock Item call
        //We're doing the setup here, because SponsorPaySDK may not be instantiated as soon as this Scene is.
        _instance.OnUnlockItemsStatusReceived += OnUnlockItemsStatusReceived;
        _instance.OnUnlockItemsStatusRequestFailed += OnUnlockItemsStatusRequestFailed;
        _instance.RequestSPUnlockItemsStatus();
    }

    private void OnUnlockItemsStatusRequestFailed(RequestError error)
    {
        if (OfferFailed != null)
            OfferFailed(this, EventArgs.Empty);

    }

    private void OnUnlockItemsStatusReceived(UnlockItem[] unlockItems)
    {
        var unlockedProductList = unlockItems.Where(x => x.IsUnlocked).Select(x => x.Id).ToList();

        foreach (UnlockItem item in unlockItems)
        {
            // Matches either id or name against the requested item; raises success only once, for
            // the first unlocked match.
            if (item.Id == _unlockItemId.ToString() || item.Name == _unlockItemId.ToString())
            {
                if (item.IsUnlocked)
                {
                    if (OfferSucceeded != null)
                        OfferSucceeded(this, new OfferEventArgs() { UnlockedItem = _unlockItemId });

                    break;
                }
            }
        }

        // Raised even when the requested item was absent or still locked.
        if (GotOfferList != null)
            GotOfferList(this, new OfferListEventArgs() { UnlockedProducts = unlockedProductList });
    }

    #endregion
}
