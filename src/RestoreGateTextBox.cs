/*
 * Fadeable container whose first static content shows GamePlay.GateRestorationCount. On each
 * wake-up it places itself at _localPosition, shifted right by the screen-width delta times the
 * GUI scale.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class RestoreGateTextBox : FadeableContainerComponent
{
    /// <summary>
    /// Unscaled position.
    /// </summary>
    [SerializeField] 
    private Vector2 _localPosition = new Vector2(0,-300);

	public override void WakeUp_DontCallMeManually ()
	{
        base.WakeUp_DontCallMeManually();

        var ct = StaticContent[0];

        // A new list each wake-up keeps the count from being appended twice; invariant culture
        // keeps the digits plain.
        ct.TextBox.TextParamList = new List<string>(){GamePlay.GateRestorationCount.ToString(CultureInfo.InvariantCulture)};
        ct.TextBox.UpdateText();

        myTransform.localPosition = _localPosition + Vector2.right * Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
	}
}
