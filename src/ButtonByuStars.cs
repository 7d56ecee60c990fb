/*
 * Blinking button that starts blinking when it wakes. When pressed, it records whether planets or
 * mission selection was open, then replaces all menus with the donate menu.
 */
using UnityEngine;

public class ButtonByuStars : BlinkingButton
{
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        Blinker.Blink(Time.realtimeSinceStartup);
    }

    protected override void Action()
    {
        MenuDonate.Precursor = myGUI.IsActiveMenu("MenuPlanets") ? MenuDonate.PrecursorType.MenuPlanets : MenuDonate.PrecursorType.MenuMissionSelection;

        myGUI.HideAllMenus();

        myGUI.ShowMenu("MenuDonate");
    }
}
