/*
 * Implements IColliderController with empty handlers, so touches and hit points reaching this
 * component are ignored.
 */
using UnityEngine;

public class DebugUnitCollider : MonoBehaviour, IColliderController
{
private void Start()
{
}

public void OnTouchUp()
{
}

public void OnTouchDown()
{
}

public void OnTouchDrag(TouchEventArgs eventArgs)
{
}

public void OnTouchCancel()
{
}

public void WorldPointOfHit(Vector3 worldPoint)
{
}

}
