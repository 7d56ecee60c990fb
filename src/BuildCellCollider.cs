using UnityEngine;

/// <summary>
/// Marks the collider that Tile adds to a map cell, so a touch on the map hits the cell (the touch
/// dispatcher then tells the menus the world point hit).
/// </summary>
public class BuildCellCollider : MonoBehaviour
{
}
