/// <summary>
/// Hides the parent menu and returns to MenuPlanets when that was MenuDonate's precursor, else
/// MenuMissions.
/// </summary>
public class ButtonDonateBack : ButtonBase 
{
    protected override void Action()
    {
        parentMenu.Hide();
        if (MenuDonate.Precursor == MenuDonate.PrecursorType.MenuPlanets)
        {
            myGUI.ShowMenu("MenuPlanets");
        }
        else
        {
            myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", GamePlay.LastSelectedPlanet));
        }
    }
}
