namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A custom template-based native ad.
        /// </summary>
        CustomTemplate
    };
}
