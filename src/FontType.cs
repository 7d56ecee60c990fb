/// <summary>
/// Which pooled string prefab Strings uses: the small or the big font.
/// </summary>
public enum FontType
{
    Small,
    Big,
}
