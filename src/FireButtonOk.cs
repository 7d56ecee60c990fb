/// <summary>
/// Closes the gift popup and opens the planets menu.
/// </summary>
public class FireButtonOk : ButtonBase 
{	
    protected override void Action()
    {
        myGUI.HideMenu("MenuGiftPopup");
        myGUI.ShowMenu("MenuPlanets");
    }
}
