/// <summary>
/// Two-state button that toggles between down and up on each press, like a lamp switch.
/// </summary>
public class ButtonTriggerBase : ButtonBase
{
    /// <summary>
    /// Flips the state and calls PressedDown or PressedUp.
    /// </summary>
    protected override void Action()
    {
        if (State == ButtonState.Down)
        {
            SetUpState();
            PressedUp();
        }
        else
        {
            SetDownState();
            PressedDown();
        }
    }

    public void SetDownState()
    {
        State = ButtonState.Down;
    }

    public void SetUpState()
    {
        State = ButtonState.Up;
    }

    protected virtual void PressedDown()
    {
    }

    protected virtual void PressedUp()
    {
    }
}
