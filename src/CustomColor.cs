namespace DifferentMethods
{
    /// <summary>
    /// Named colours that Const.SelectCustomColor turns into Colors.
    /// </summary>
    public enum CustomColor
    {
        Red,
        Blue,
        Yellow,
        Green,
        Meadow,
    }
}
