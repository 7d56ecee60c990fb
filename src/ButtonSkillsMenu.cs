/*
 * Hides the parent menu and opens the skills menu, unless any of the three shop menus is open.
 */
using UnityEngine;

public class ButtonSkillsMenu : BlinkingButton
{
    protected override void Action()
    {
        if (myGUI.IsActiveMenu("MenuDiamondShop") || myGUI.IsActiveMenu("MenuBigGiftShop") || myGUI.IsActiveMenu("MenulittleGiftShop"))
            return;

        parentMenu.Hide();
        myGUI.ShowMenu("MenuSkills");
    }
}
