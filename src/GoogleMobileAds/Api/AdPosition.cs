namespace GoogleMobileAds.Api
{
    // The position at which to place a BannerView
    public enum AdPosition
    {
        /// <summary>
        /// Placement values passed to IGoogleMobileAdsBannerClient.CreateBannerView.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
