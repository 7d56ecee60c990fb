using UnityEngine;

public class BuildMenuButtonQuit : ButtonBase
{
    protected override void Action()
    {
        // Closes pause panels before showing the quit confirmation.
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        myGUI.ShowMenu("MenuQuit");
    }
}
