/*
 * Main options menu with the robot hand; on each frame while it is active, Escape closes it and
 * shows the main menu.
 */
using UnityEngine;

public class MainMenuOptions : MenuCleanRobotHand
{
    private void Update()
    {
        if (myGUI.IsActiveMenu("OptionsMain"))
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                myGUI.HideMenu("OptionsMain");
                myGUI.ShowMenu("MenuMain");
            }
        }
    }
}
