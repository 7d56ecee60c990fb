/*
 * A blinking feedback button that opens a prefilled email or, when no email sender is configured,
 * a web page chosen by language. On wake it shows a pooled speech bubble with text until the
 * player has pressed once, a fact remembered in PlayerPrefs, and it may start blinking. Pressing
 * removes the bubble, records that flag, builds the mail subject from build and device info, and
 * logs the event. Hibernate returns the bubble parts to the pool.
 */
using System;
using UnityEngine;

public class BuildMenuButtonMail : BlinkingButton
{
    public int ThankYouTextId;
    public int ThankYouTextIdMailCaptionId;
    public int MailTextId;
    public bool AutoBlink;
    public GameObject BubbleSpritePrefab;
    public GameObject BubbleTextPrefab;

    private Container _bubbleSprite;
    private Container _bubbleText;

    public Vector3 _bubblePosition = Vector3.zero;
    public Vector3 _bubbleTextPosition = Vector3.zero;


    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        // Without an email sender neither the bubble nor auto-blink is set up, though Action still
        // works.
        if (!BuildSettings.NeedEmailSender)
        {
            return;
        }

        // Only the key's presence matters; its stored value is never read.
        if (!PlayerPrefs.HasKey("mail_bubble_pushed"))
        {
            _bubbleSprite = ObjectPool.Get(BubbleSpritePrefab);
            _bubbleSprite.WakeUp(myTransform, _bubblePosition);

            _bubbleText = ObjectPool.Get(BubbleTextPrefab);
            _bubbleText.WakeUp(myTransform, _bubbleTextPosition);
        }

        if (AutoBlink)
        {
            Blinker.Blink(Time.realtimeSinceStartup);
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        HibernateBubble();
        base.Hibernate_DontCallMeManually();
    }

    private void HibernateBubble()
    {
        if (_bubbleSprite != null)
        {
            _bubbleSprite.ReturnToPool();
            _bubbleSprite = null;
        }
        if (_bubbleText != null)
        {
            _bubbleText.ReturnToPool();
            _bubbleText = null;
        }
    }

    protected override void Action()
    {
        HibernateBubble();

        // Saved before the mail opens, so the bubble stays hidden on later wakes even if opening
        // fails.
        PlayerPrefs.SetString("mail_bubble_pushed", "yep!");
        try
        {
            if (BuildSettings.NeedEmailSender)
            {
                // Strings.Get(3127) is used as a format with build version, OS and device model as
                // {0} to {2}.
                String subject = String.Format(Strings.Get(3127), BuildSettings.AndroidBundleVersion, SystemInfo.operatingSystem, SystemInfo.deviceModel);
                String bodyURL = string.Format("mailto:{0}?subject={1}&body={2}", Const.AndroidEmailToSend, Strings.Get(3126), subject);
                // Platforms other than iPhone go through a mailto URL; iPhone uses the plugin's
                // mail composer with an empty callback.
                if (Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    Application.OpenURL(bodyURL);
                }
                else
                {
                    Debug.Log("Etcetera mmail!");
                    EtceteraPluginManager.Instance.ShowMailComposer(Const.AndroidEmailToSend, Strings.Get(3126), subject, false, x => { });
                }
            }
            else
            {
                // The page is chosen by whether the language is Ru.
                if (Strings.Language == Lang.Ru)
                {
                    Application.OpenURL("https://www.facebook.com/ExampleGamePage");
                }
                else
                {
                    Application.OpenURL("http://vk.com/examplegamepage");
                }
            }
            GlobalStats.Log(FlurryEvents.MailFeedback);
        }
        catch
        {
            Debug.Log("Mail exception? o_O");
        }
    }
}
