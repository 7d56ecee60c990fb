/*
 * Uses the planet OrbitRotator currently has, unless a diamond, big gift or little gift shop is
 * open.
 */
using UnityEngine;

public class ButtonSelect : BlinkingButton
{
    protected override void Action()
    {
        if (myGUI.IsActiveMenu("MenuDiamondShop") || myGUI.IsActiveMenu("MenuBigGiftShop") || myGUI.IsActiveMenu("MenulittleGiftShop"))
            return;

        OrbitRotator.Instance.UseCurrentPlanet();
    }

   
}
