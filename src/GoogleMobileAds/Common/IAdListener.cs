/*
 * Each Fire method reports one stage of an ad, from loading or failing through opening, closing
 * and leaving the app.
 */
namespace GoogleMobileAds.Common
{
    // Interface for receiving ad events.
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
