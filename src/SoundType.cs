/// <summary>
/// Which volume a sound option block controls.
/// </summary>
public enum SoundType
{
    Music,
    FX,
}
