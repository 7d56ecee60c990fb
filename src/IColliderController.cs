/// <summary>
/// Receives the touch events that FingerManager dispatches to the collider a touch hits.
/// </summary>
public interface IColliderController
{
    void OnTouchDown();

    void OnTouchUp();

    void OnTouchDrag(TouchEventArgs eventArgs);

    void OnTouchCancel();
}
