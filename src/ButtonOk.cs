/*
 * Pressing this button opens the menu named MenuSkillsHelp through the shared GUI.
 */
using System;

public class ButtonOk : ButtonBase
{
    protected override void Action()
    {
        myGUI.ShowMenu("MenuSkillsHelp");
    }
}
