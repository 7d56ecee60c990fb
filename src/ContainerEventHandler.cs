/// <summary>
/// Handler of an EventManager event about one pooled object, such as a unit killed or a tower
/// built.
/// </summary>
public delegate void ContainerEventHandler(Container sender);
