using System;
using UnityEngine;

/// <summary>
/// Data of a touch that FingerManager passes to IColliderController.OnTouchDrag.
/// </summary>
public class TouchEventArgs : EventArgs
{
    public TouchEventArgs(Vector2 deltaPosition)
    {
        DeltaPosition = deltaPosition;
    }

    /// <summary>
    /// How far the finger moved since the last frame, in screen pixels.
    /// </summary>
    public Vector2 DeltaPosition { get; private set; }
}
