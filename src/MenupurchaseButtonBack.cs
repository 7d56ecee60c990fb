/*
 * Leaves the purchase menu for the screen it was opened from, according to
 * MenuPurchase.CurrentPreceeder. That is the main menu, or the mission menu with a background
 * fade. Any other Preceeder value does nothing.
 */
using UnityEngine;

public class MenupurchaseButtonBack : ButtonBase
{
    protected override void Action()
    {
        switch (MenuPurchase.CurrentPreceeder)
        {
            case MenuPurchase.Preceeder.MainMenu:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMain");
                break;
            case MenuPurchase.Preceeder.MenuMissionSelectionOnFirstSeen:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMissions");
                myGUI.FadeBackground(0f, 0.8f);
                break;
            case MenuPurchase.Preceeder.MenuMissionSelectionOnTryPlay:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMissions");
                myGUI.FadeBackground(0f, 0.8f);
                break;
        }
    }
}
