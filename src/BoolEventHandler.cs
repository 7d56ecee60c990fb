/// <summary>
/// Handler of an EventManager event that carries a flag.
/// </summary>
public delegate void BoolEventHandler(bool value);
