using UnityEngine;

public sealed class MenuGameSlots : MenuCleanRobotHand
{
    public override void Command(global::System.Collections.Hashtable args)
    {
        // ignore, it's just so options can look consistent and enable back button
    }

    /// <summary>
    /// Escape returns to the options main menu.
    /// </summary>
    private void Update()
    {
        if (myGUI.IsActiveMenu("MenuGameSlots")
            && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuGameSlots");
            myGUI.ShowMenu("OptionsMain");
        }
    }
}
