using UnityEngine;

/// <summary>
/// The point enemy units head for: the player's base on the current map.
/// </summary>
public static class RallyPoint
{
    public static Vector3 RallyPointPosition
    {
        get { return Map.Instance.RallyPosition; }
    }
}
