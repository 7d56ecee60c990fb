/*
 * Opens the big gift shop menu, unless the diamond or little gift shop is open.
 */
using UnityEngine;

public class ButtonGiftMenu : BlinkingButton
{
    protected override void Action()
    {
        if (myGUI.IsActiveMenu("MenuDiamondShop") || myGUI.IsActiveMenu("MenulittleGiftShop") )
            return;
    
        myGUI.ShowMenu("MenuBigGiftShop");
    }
}
