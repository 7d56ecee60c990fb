/// <summary>
/// Something that owns a Fader, so callers can fade it in or out.
/// </summary>
public interface IFadeable
{
    Fader Fader { get; }
}
