using UnityEngine;

/// <summary>
/// Collider that Tile adds to a map cell so touches on the map can be found: the point a touch
/// hits is sent to the menus (MenuBuildTurret places its build cursor there).
/// </summary>
public class BuildCellCollider : MonoBehaviour, IColliderController
{
    public void OnTouchDown()
    {
    }

    public void OnTouchUp()
    {
    }

    public void OnTouchDrag(TouchEventArgs eventArgs)
    {
    }

    public void OnTouchCancel()
    {
    }

    /// <summary>
    /// The world point a touch hit on this cell.
    /// </summary>
    public void WorldPointOfHit(Vector3 worldPoint)
    {
        myGUI.Command(iTween.Hash("WorldHitPoint", worldPoint));
    }
}
