/// <summary>
/// Opens MenuCredits with congratulations recorded as its precursor, then pools the parent menu.
/// </summary>
public class ButtonCongratulationsOk : ButtonBase 
{
    protected override void Action()
    {
        MenuCredits.Preceeder = CreditsPreceeder.MenuCongratulations;
        myGUI.ShowMenu("MenuCredits");
        parentMenu.ReturnToPool();
    }
}
