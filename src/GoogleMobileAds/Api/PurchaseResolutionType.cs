namespace GoogleMobileAds.Api
{

    /// <summary>
    /// Resolution type for an InAppPurchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase was failed.
        /// </summary>
        Failure,

        /// <summary>
        /// The purchase was successful.
        /// </summary>
        Success,

        /// <summary>
        /// The purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The purchase was invalid.
        /// </summary>
        InvalidProduct,
    }
}
