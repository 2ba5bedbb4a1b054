namespace GoogleMobileAds.Api
{
    // Gender of the user for demographic targeting.
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first member, so it is the default value.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
