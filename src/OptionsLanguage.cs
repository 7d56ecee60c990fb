/*
 * Language options menu with the robot hand. It ignores commands and, while active, closes on
 * Escape and shows the main options menu.
 */
using System.Collections;
using UnityEngine;

public class OptionsLanguage : MenuCleanRobotHand
{
//===========================================================================

    public override void Command(System.Collections.Hashtable args)
    {
    }

    private void Update()
    {
        if (myGUI.IsActiveMenu("OptionsLanguage"))
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                myGUI.HideMenu("OptionsLanguage");
                myGUI.ShowMenu("OptionsMain");
            }
        }
    }
}
