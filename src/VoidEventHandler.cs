/// <summary>
/// Handler of an EventManager event that carries no data.
/// </summary>
public delegate void VoidEventHandler();
