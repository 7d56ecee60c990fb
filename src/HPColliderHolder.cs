/// <summary>
/// Flag for the world touch FingerManager is dispatching: a collider that handles the touch (a
/// tech pickup) sets ActionHandled, so the touch goes to nothing behind it and sends no world hit
/// point to the build menu.
/// </summary>
public static class HPColliderHolder
{
    /// <summary>
    /// Cleared by FingerManager when a touch begins.
    /// </summary>
    public static bool ActionHandled { get; set; }
}
