/*
 * Opens the Game Center dialog when pressed. On Android the button drops its icon, returns that
 * icon to the pool and stays locked.
 */
using UnityEngine;

public class ButtonLeaderBoards : ButtonBase
{
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        if (Application.platform == RuntimePlatform.Android)
        {
            IconImageObject = null;

            if (buttonIcon != null) { buttonIcon.ReturnToPool(); buttonIcon = null; }

            State = ButtonState.Locked;
        }
    }

    protected override void Action()
    {
        InnerGameCenterManager.ShowGameCenterDialog();
    }
}
