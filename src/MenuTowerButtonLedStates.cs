/// <summary>
/// Frame of the tower-button LED image; the int value is the animation frame.
/// </summary>
public enum MenuTowerButtonLedStates
{
    BlueActive,
}
