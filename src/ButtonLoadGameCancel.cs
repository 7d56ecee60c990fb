/// <summary>
/// Hides the menu, fades the background and shows MenuPlanets; openorclose, reset on wake-up,
/// blocks repeat presses.
/// </summary>
public class ButtonLoadGameCancel : ButtonBase 
{
    public bool openorclose = true;
    
    protected override void PostWakeUp()
    {
        openorclose = true;
    }

    protected override void Action()
    {
        if(openorclose == true)
        {
            openorclose = false;
            parentMenu.Hide();
            myGUI.FadeBackground(0, 1.5f);
            myGUI.ShowMenu("MenuPlanets");
        }
    }
}
