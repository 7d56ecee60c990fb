/// <summary>
/// Cancels quitting: hides the quit popup and returns to MenuMain.
/// </summary>
public class quitgamePopupButtonNo : ButtonBase 
{
    protected override void Action()
    {
        myGUI.HideMenu("MenuQuitGame");
        myGUI.ShowMenu("MenuMain");
    }
}
