/// <summary>
/// Something that owns a Blinker, so callers can make it blink.
/// </summary>
public interface IBlinkable
{
    Blinker Blinker { get; }
}
