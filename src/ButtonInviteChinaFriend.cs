/*
 * Button whose click action is empty, so pressing it has no effect.
 */
using UnityEngine;

public class ButtonInviteChinaFriend : ButtonBase
{
    protected override void Action()
    {
        
    }
}
