/// <summary>
/// Dismisses the diamond shop by hiding MenuDiamondShop.
/// </summary>
public class MenuDiamondShopButtonNo : ButtonBase 
{
    protected override void Action()
    {
        myGUI.HideMenu("MenuDiamondShop");
    }
}
