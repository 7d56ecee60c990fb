/// <summary>
/// Visual and input state of a ButtonBase: Up is idle, Down is pressed, Locked ignores touches.
/// </summary>
public enum ButtonState
{
    Up,
    Down,
    Locked,
}
