namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Specifies male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Specifies female gender.
        /// </summary>
        Female
    };
}
