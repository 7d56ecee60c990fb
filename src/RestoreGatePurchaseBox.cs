/*
 * Fadeable container that, on each wake-up, sits at _localPosition shifted right by the
 * screen-width delta times the GUI scale, e.g. delta 64 at scale 1 gives (64, -300).
 */
using UnityEngine;

public class RestoreGatePurchaseBox : FadeableContainerComponent
{
    /// <summary>
    /// Unscaled position.
    /// </summary>
    [SerializeField]
    private Vector2 _localPosition = new Vector2(0, -300);

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        myTransform.localPosition = _localPosition + Vector2.right * Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
    }
}
