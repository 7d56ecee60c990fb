/*
 * Declining a restart only closes the restart dialog and changes nothing else.
 */
using System;
using UnityEngine;

public class RestartMenuButtonNo : ButtonBase
{
    protected override void Action()
    {
        myGUI.HideMenu("MenuRestart");
    }
}
