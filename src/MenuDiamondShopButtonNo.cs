public class MenuDiamondShopButtonNo : ButtonBase 
{
    protected override void Action()
    {
        // Closes the restart menu.
        myGUI.HideMenu("MenuRestart");
    }
}
