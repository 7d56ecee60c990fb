using UnityEngine;

/// <summary>
/// Bridge on the map; tells the tiles under it when it is destroyed.
/// </summary>
public class Bridge : MonoBehaviour
{
    public event VoidEventHandler BridgeDestroyed;

    /// <summary>
    /// Called by the bridge's HPController when its hit points run out.
    /// </summary>
    public void Collapse()
    {
        if (BridgeDestroyed != null)
        {
            BridgeDestroyed();
        }
    }
}
