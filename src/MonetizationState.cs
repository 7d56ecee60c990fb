/// <summary>
/// How the build sells content: Paid and HalfHalf unlock every planet at start, PaymentDisabled
/// hides purchases, FreeWithPurchases is a free game whose planets and extras are bought in the
/// store.
/// </summary>
public enum MonetizationState
{
    Paid,
    HalfHalf,
    PaymentDisabled,
    FreeWithPurchases,
}
