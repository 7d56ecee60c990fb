using System;

/// <summary>
/// Offerwall service that PurchaseManager uses to unlock items for free; SponsorPayOfferwall
/// implements it.
/// </summary>
public interface IOfferwall
{
    event EventHandler<OfferEventArgs> OfferSucceeded;

    event EventHandler<EventArgs> OfferFailed;

    event EventHandler<OfferListEventArgs> GotOfferList;

    void OfferItem(OfferwallUnlockItems item);

    void OfferRequestItemStatus();
}
