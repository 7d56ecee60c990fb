/// <summary>
/// Step of the turret build menu: hidden, choosing a turret, dragging it, approving the place.
/// </summary>
public enum MenuState
{
    Hidden,
    TurretSelect,
    TurretDrag,
    TurretApprove,
}
