/*
 * Pressing hides the HUD's restoration gate box and jumping arrow.
 */
using UnityEngine;

public class HideGateRestorationBox : ButtonBase
{
	protected override void Action()
	{
		Hud.Instance.HideRestorationGateBox();
	}
}
