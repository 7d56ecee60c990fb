using System.Globalization;

/// <summary>
/// Shows a number, such as the skill point counter, in the TextBox on its object or below it.
/// </summary>
public class CounterController : ContainerComponent
{
    private TextBox _textBox;

    public override void Init_DontCallMeManually()
    {
        _textBox = GetComponentInChildren<TextBox>();
    }

    /// <summary>
    /// Sets the box's text; it is redrawn at once while the counter is alive, else on wake-up.
    /// </summary>
    public void SetNumber(float number)
    {
        _textBox.StringID = -1;
        _textBox.Text = number.ToString(CultureInfo.InvariantCulture);
        if (parentContainer.alive)
        {
            _textBox.UpdateText();
        }
    }
}
