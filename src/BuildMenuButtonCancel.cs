/*
 * Unlocks camera scrolling and sends the parent menu back to turret selection.
 */
using UnityEngine;

public sealed class BuildMenuButtonCancel : ButtonBase
{
    protected override void Action()
    {
        CameraGame.ScrollLock = false;
        parentMenu.Command(iTween.Hash("MenuState", MenuState.TurretSelect));
    }
}
