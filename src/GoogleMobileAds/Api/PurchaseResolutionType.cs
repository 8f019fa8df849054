/*
 * Four purchase outcomes for ICustomInAppPurchase.RecordResolution; Failure is zero, so the
 * default.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
