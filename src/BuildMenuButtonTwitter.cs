/*
 * A share button that posts a localized message to Twitter and logs the share. On wake it drops
 * its icon and starts Locked.
 */
using System;
using UnityEngine;

public class BuildMenuButtonTwitter : ButtonBase
{
	public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        IconImageObject = null;
        if (buttonIcon != null)
        {
            buttonIcon.ReturnToPool();
            buttonIcon = null;
        }
        State = ButtonState.Locked;
    }

    protected override void Action()
	{
        // With no connection the tap does nothing: no post, no subscription and no log.
        if (!Main.ThereIsConnection)
        {
            return;
        }
        SocialNetworkingManager.Instance.TwitterPostMessage(Strings.Get(6000));
        // Removed before it is added, so repeated shares keep a single subscription.
        SocialNetworkingManager.Instance.EventSuccess -= OnTwitterPosted;
        SocialNetworkingManager.Instance.EventSuccess += OnTwitterPosted;
        GlobalStats.Log(FlurryEvents.ShareTwitter);
	}

    private void OnTwitterPosted()
    {
        
    }
}
