/// <summary>
/// Store build flavour; decides which purchase wrapper and store-specific menus are used.
/// </summary>
public enum BundleVersion
{
    AppStore,
    Samsung,
    VkVersion,
    SdkMonetizationGoogle,
    SdkMonetizationGoogleWithKongregate,
    SdkMonetizationGoogleWithVk,
    SdkMonetizationAmazon,
    SdkMonetizationAmazonSponsorPay,
    SdkMonetizationAmazonWithKongregate,
    SdkMonetizationAmazonWithVk,
    SdkMonetizationSamsung,
    SdkMonetizationSamsungWithKongregate,
    SdkMonetizationSamsungWithVk,
}
