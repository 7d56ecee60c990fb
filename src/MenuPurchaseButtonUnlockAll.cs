/*
 * A button that offers every planet at once, and it locks itself on wake when all planets are
 * already bought. A press does nothing while the unlocked popup is open or while the AllPlanets
 * flag is stored in PlayerPrefs. Otherwise it starts a store purchase and listens until an answer
 * arrives, or, when iFree_support is set, opens the unlocked popup with clickstate 0.
 */
using UnityEngine;

public class MenuPurchaseButtonUnlockAll : ButtonBase
{
    private bool iFree_support = true;
    #region Public

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        if (PurchaseManager.IsAllPlanetsPurchased())
        {
            State = ButtonState.Locked;
        }
    }

    #endregion

    #region Protected
    protected override void Action()
    {
        if (myGUI.IsActiveMenu("MenuUnlockedPopup"))
        {
            return;
        }

        // The PlayerPrefs key is the enum name AllPlanets, a stored 1 means already unlocked, and
        // a missing key reads as 0.
        if (PlayerPrefs.GetInt(StoreProducts.AllPlanets.ToString(), 0) == 1)
        {
            return;
        }

        if (!iFree_support)
        {
            PurchaseManager.PurchasePlanetSucceeded += OnPurchaseSucceeded;
            PurchaseManager.PurchasePlanetRejected += OnPurchaseRejected;
            PurchaseManager.PurchasePlanet(StoreProducts.AllPlanets);
        }
        else
        {
            myGUI.clickstate = 0;
            myGUI.ShowMenu("MenuUnlockedPopup");
        }
    }
    #endregion

    #region Private

    /// <summary>
    /// Both handlers unsubscribe first so one purchase answer is handled once. On success the
    /// purchase menu closes and the screen it was opened from reappears, and a Preceeder outside
    /// the three cases changes no menu.
    /// </summary>
    private void OnPurchaseSucceeded()
    {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseSucceeded;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;

        switch (MenuPurchase.CurrentPreceeder)
        {
            case MenuPurchase.Preceeder.MainMenu:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMain");
                break;
            case MenuPurchase.Preceeder.MenuMissionSelectionOnFirstSeen:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMissions");
                break;
            case MenuPurchase.Preceeder.MenuMissionSelectionOnTryPlay:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMissions");
                break;
        }
    }

    private void OnPurchaseRejected()
    {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseSucceeded;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
    }
    #endregion
}
