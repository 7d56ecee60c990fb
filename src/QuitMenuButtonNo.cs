/*
 * Closes the quit dialog, together with every pause menu and the HUD's pause level info.
 */
using System;
using UnityEngine;

public class QuitMenuButtonNo : ButtonBase
{
    protected override void Action()
    {
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        myGUI.HideMenu("MenuQuit");
    }
}
