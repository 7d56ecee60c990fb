/*
 * Donation button for one store product. Pressing it starts that purchase, and its label shows the
 * product's multiplier, tinted with _donatedColor once PlayerPrefs records a purchase count above
 * zero. It subscribes to DonationSucceed on wake-up and unsubscribes on hibernate, so the label
 * refreshes after a purchase without leaving a handler attached to a sleeping button.
 */
using UnityEngine;

public class ButtonDonate : ButtonBase 
{
    [SerializeField]
    private StoreProducts _donateQuality;

    protected override void PostWakeUp()
    {
        base.PostWakeUp();
        EventManager.DonationSucceed += UpdateDonationText;
        UpdateDonationText();
    }

    public override void Hibernate_DontCallMeManually()
    {
        EventManager.DonationSucceed -= UpdateDonationText;
        base.Hibernate_DontCallMeManually();
    }

    private static readonly Color _donatedColor = new Color(0.98039216f, 0.8627451f, 0.3529412f, 1f);
    private void UpdateDonationText()
    {
        string key = Const.DonateKey + _donateQuality.ToString();
        int donationPurchaseCount = 0;
        if(PlayerPrefs.HasKey(key))
        {
            donationPurchaseCount = PlayerPrefs.GetInt(key);
        }

        string donationMultiplier = "X1";
        // Donate1 maps to X5, Donate2 to X10, and any other product keeps X1.
        if (_donateQuality == StoreProducts.Donate1)
        {
            donationMultiplier = "X5";
        }
        else if (_donateQuality == StoreProducts.Donate2)
        {
            donationMultiplier = "X10";
        }
        string countText = string.Format(Strings.Get(3104), donationMultiplier);

        SetButtonName(countText, FontType.Big, donationPurchaseCount > 0 ? _donatedColor : Color.white);
    }

    protected override void Action()
    {
        PurchaseManager.Donate(_donateQuality);
    }
}
