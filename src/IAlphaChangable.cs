/// <summary>
/// Something whose transparency can be read and set, so a Fader or Blinker can animate it.
/// </summary>
public interface IAlphaChangable
{
    float CurrentAlpha { get; }

    void SetAlpha(float alpha);
}
