/*
 * Back button that chooses its target from whichever menu is active. It does nothing while a shop,
 * the content-unlocked screen or the load-game screen is open. Otherwise the first match among
 * missions, planets, credits, game slots and sound options decides what closes and what opens.
 */
using System;

public class ButtonBackToMainMenu : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{		  
		if (myGUI.IsActiveMenu("MenuDiamondShop") || myGUI.IsActiveMenu("MenuBigGiftShop") || myGUI.IsActiveMenu("MenulittleGiftShop"))
        {
            return;
        }
        if (myGUI.IsActiveMenu("MenuContentUnlocked"))
        {
            return;
        }
        if (myGUI.IsActiveMenu("MenuLoadGame"))
        {
            return;
        }
        // Missions is tested first, so when missions is open over planets only missions closes and
        // planets comes back.
        if (myGUI.IsActiveMenu("MenuMissions"))
        {
            myGUI.HideMenu("MenuMissions");
            myGUI.ShowMenu("MenuPlanets");
        }
        else if (myGUI.IsActiveMenu("MenuPlanets") && !myGUI.IsActiveMenu("MenuMissions"))
        {
            parentMenu.Hide();
            myGUI.ShowMenu("MenuMain");
            // Returning to the main menu restores the 0.7 background fade that MenuMain also
            // applies.
            myGUI.FadeBackground(0.7f);
        }
        else if (myGUI.IsActiveMenu("MenuCredits"))
        {
            parentMenu.Hide();
            myGUI.ShowMenu("MenuMain");
            myGUI.FadeBackground(0.7f);
        }
        else if (myGUI.IsActiveMenu("MenuGameSlots"))
        {
            myGUI.HideMenu("MenuGameSlots");
            myGUI.ShowMenu("OptionsMain");
        }
        else if (myGUI.IsActiveMenu("OptionsSound"))
        {
            myGUI.HideMenu("OptionsSound");
            // The main options menu returns only in a scene whose name contains "menu"; in other
            // scenes the sound menu simply closes.
            if (Main.GetCurrentLevel().ToLower().Contains("menu"))
            {
                myGUI.ShowMenu("OptionsMain");
            }
        }
	}
	//===========================================================================
}
