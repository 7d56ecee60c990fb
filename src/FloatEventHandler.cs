/// <summary>
/// Handler of an EventManager event that carries an amount, such as a money or tech change.
/// </summary>
public delegate void FloatEventHandler(float value);
