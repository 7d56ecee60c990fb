/*
 * Event data carrying the IDs of the unlocked products.
 */
using System;
using System.Collections.Generic;

public class OfferListEventArgs : EventArgs
{

    public List<string> UnlockedProducts;

    public OfferListEventArgs() { }

}
