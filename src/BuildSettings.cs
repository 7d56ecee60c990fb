/// <summary>
/// Settings of this build: the Google Play build with purchases, and the debug switches, all off.
/// </summary>
public static class BuildSettings
{
    public static BundleVersion PublishVersion
    {
        get { return BundleVersion.SdkMonetizationGoogle; }
    }

    /// <summary>
    /// A free game that sells planets and extras in the store.
    /// </summary>
    public static MonetizationState Monetization
    {
        get { return MonetizationState.FreeWithPurchases; }
    }

    public static bool IsAmazonBuild
    {
        get { return false; }
    }

    public static bool DebugDisableSaveOnApplicationFocusLost
    {
        get { return false; }
    }

    public static bool DebugIPhoneVersion
    {
        get { return false; }
    }

    public static bool DebugLiteVersion
    {
        get { return false; }
    }

    public static bool DebugPaidVersion
    {
        get { return false; }
    }

    public static bool DebugPurchased
    {
        get { return false; }
    }

    public static bool DebugUnlimitedStars
    {
        get { return false; }
    }

    public static string AndroidBundleVersion
    {
        get { return "1.0"; }
    }

    public static string FlurryId
    {
        get { return "FLURRY_API_KEY"; }
    }

    public static string FlurryVersion
    {
        get { return "1"; }
    }

    /// <summary>
    /// Store page asked for a review; an empty link turns the review prompt off.
    /// </summary>
    public static string LinkToReview
    {
        get { return "market://details?id=com.example.game"; }
    }

    /// <summary>
    /// An empty link turns the more-games button off; this build keeps it, and the Android bridge
    /// handles the button (Main.ctexit).
    /// </summary>
    public static string MoreGamesLink
    {
        get { return "https://play.google.com/store/apps/developer?id=EXAMPLE_PUBLISHER"; }
    }

    /// <summary>
    /// The feedback button writes a mail to Const.AndroidEmailToSend.
    /// </summary>
    public static bool NeedEmailSender
    {
        get { return true; }
    }
}
