/// <summary>
/// Gate restoration offered in a mission; counts the restorations that succeeded.
/// </summary>
public static class ButtonRestoreGate
{
    public static int SucceededGateRestorationCounter { get; set; }
}
