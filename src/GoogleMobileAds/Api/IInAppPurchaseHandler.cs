/*
 * Lets an app supply its Android public key, judge SKUs and receive finished purchases.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        string AndroidPublicKey { get; }

        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
    }
}
