/*
 * The buy button of a planet status panel. On wake it copies ProductToBuy from the
 * MenuPurchasePlanetStatus on its parent, so it must sit directly under one. A press does nothing
 * while the unlocked popup is open. Otherwise it subscribes to the store purchase results, sets
 * the GUI clickstate for the product and opens MenuUnlockedPopup. Either purchase answer unhooks
 * both handlers, and a success repaints the purchase menu when it was opened from the main menu or
 * otherwise returns to the mission menu.
 */
using UnityEngine;

public class PlanetStatusBuyButton : ButtonBase
{
    /// <summary>
    /// Holds BlackPlanet until WakeUp copies the parent's value.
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
        if (myGUI.IsActiveMenu("MenuUnlockedPopup"))
        {
            return;
        }

        PurchaseManager.PurchasePlanetSucceeded += OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected += OnPurchaseRejected;

        // RedPlanet sets 3, BrownPlanet 2, BlackPlanet 1, and any other product, such as
        // AllPlanets, sets 0.
        switch (_productToBuy)
        {
            case StoreProducts.RedPlanet:
                myGUI.clickstate = 3;
                break;
            case StoreProducts.BrownPlanet:
                myGUI.clickstate = 2;
                break;
            case StoreProducts.BlackPlanet:
                myGUI.clickstate = 1;
                break;
            default:
                myGUI.clickstate = 0;
                break;
        }

        myGUI.ShowMenu("MenuUnlockedPopup");
    }

    private void OnPurchaseCompleted()
    {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;

        switch (_productToBuy)
        {
            case StoreProducts.RedPlanet:
                break;
            case StoreProducts.BrownPlanet:
                break;
            case StoreProducts.BlackPlanet:
                break;
        }

        // From the main menu the purchase menu stays open and is repainted, while the two mission
        // cases close it and show MenuMissions.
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

    private void OnPurchaseRejected()
    {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
    }

    #endregion
}
