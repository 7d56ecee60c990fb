/*
 * Opens the diamond shop menu unless the big or little gift shop is open.
 */
using UnityEngine;

public class ButtonShopMenu : BlinkingButton
{
    protected override void Action()
    {
        if (myGUI.IsActiveMenu("MenuBigGiftShop") || myGUI.IsActiveMenu("MenulittleGiftShop"))
            return;
    
        myGUI.ShowMenu("MenuDiamondShop");
    }
}
