/// <summary>
/// Hides the parent menu on press; Action does nothing.
/// </summary>
public class ButtonHide : ButtonBase
{
    protected override void Pressed()
    {
        parentMenu.Hide();
    }

    protected override void Action()
    {
    }
}
