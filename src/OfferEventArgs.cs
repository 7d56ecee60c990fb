/*
 * Event data naming which offerwall item was unlocked.
 */
using System;

public class OfferEventArgs : EventArgs
{
    public OfferwallUnlockItems UnlockedItem { get; set; }

    public OfferEventArgs() { }

}
