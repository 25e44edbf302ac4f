namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Values for specifying a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Value for unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Value for male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Value for female gender.
        /// </summary>
        Female
    };
}
