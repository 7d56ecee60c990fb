/// <summary>
/// Exposes the Blinker of the ImageObjectAnimated on the same GameObject; each wake-up sets the
/// serialized LED state as the frame and makes the image fully transparent.
/// </summary>
public class BlinkingLed : ContainerComponent
{
    public Blinker Blinker { get; private set; }

    [UnityEngine.SerializeField]
    private MenuTowerButtonLedStates _blinkingLedState = MenuTowerButtonLedStates.BlueActive;

    private ImageObjectAnimated _blinkTarget;

    public override void Init_DontCallMeManually() {}

    public override void Hibernate_DontCallMeManually() {}

    public override void WakeUp_DontCallMeManually()
    {
        _blinkTarget = gameObject.GetComponent<ImageObjectAnimated>();
        // The enum value is used directly as the frame index, so the enum's order must match the
        // animation frames.
        _blinkTarget.SetFrame((int)_blinkingLedState);
        _blinkTarget.SetAlpha(0f);
        // Blinker stays null until the first wake-up.
        Blinker = _blinkTarget.Blinker;
    }
}
