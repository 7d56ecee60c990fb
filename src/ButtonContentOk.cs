/// <summary>
/// Closes its parent menu by hiding it when pressed.
/// </summary>
public class ButtonContentOk : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();
    }
}
