/*
 * Returns from the graphics options to the main options menu, either on a press or on Escape while
 * that menu is active.
 */
using System;
using UnityEngine;

public class OptionsGraphicsBack : ButtonBase
{
	//===========================================================================

	protected override void Action()
	{		
		parentMenu.Hide();
        myGUI.ShowMenu("OptionsMain");
	}

    private void Update()
    {
        if (myGUI.IsActiveMenu("OptionsGraphics"))
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                myGUI.HideMenu("OptionsGraphics");
                myGUI.ShowMenu("OptionsMain");
            }
        }
    }
}
