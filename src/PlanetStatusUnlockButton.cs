/*
 * The free-unlock button of a planet status panel, which takes its product from the parent
 * MenuPurchasePlanetStatus on wake. Pressing it starts the offerwall unlock for the red, brown or
 * black planet and listens for OfferSucceeded and OfferFailed. Any other product starts nothing
 * and subscribes nothing. Either answer removes both handlers, and a success repaints the purchase
 * menu or returns to the mission menu, depending on where the purchase menu was opened from.
 */
using UnityEngine;

public class PlanetStatusUnlockButton : ButtonBase
{
    /// <summary>
    /// Holds BlackPlanet until WakeUp copies the parent's ProductToBuy.
    /// </summary>
    private StoreProducts _productToBuy = StoreProducts.BlackPlanet;
    #region Public

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        MenuPurchasePlanetStatus planetStatus =
            myTransform.parent.gameObject.GetComponent<MenuPurchasePlanetStatus>();
        _productToBuy = planetStatus.ProductToBuy;
    }
    #endregion

    #region Protected

    protected override void Action()
    {
        // Each planet maps to its own offerwall item, and the handlers are attached before
        // StartPlanetOffer so an answer raised during that call is still received.
        switch (_productToBuy)
        {
            case StoreProducts.RedPlanet:
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.RED_PLANET);
                break;
            case StoreProducts.BrownPlanet:
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BROWN_PLANET);
                break;
            case StoreProducts.BlackPlanet:
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BLACK_PLANET);
                break;
        }
    }

    private void OnFreeUnlockCompleted()
    {
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;

        switch (_productToBuy)
        {
            case StoreProducts.RedPlanet:
                break;
            case StoreProducts.BrownPlanet:
                break;
            case StoreProducts.BlackPlanet:
                break;
        }

        // MainMenu repaints in place because the purchase menu stays open there, and the two
        // mission cases close it and show MenuMissions.
        switch (MenuPurchase.CurrentPreceeder)
        {
            case MenuPurchase.Preceeder.MainMenu:
                MenuPurchase.Repaint();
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

    /// <summary>
    /// A failed offer only unhooks the handlers and leaves the panel as it was, so the button can
    /// be pressed again.
    /// </summary>
    private void OnFreeUnlockRejected()
    {
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;
    }

    #endregion
}
