/// <summary>
/// ButtonBase subclass whose Action override does nothing when pressed.
/// </summary>
public class MenuDiamondShopButtonOk : ButtonBase 
{
    protected override void Action()
    {
    }
}
