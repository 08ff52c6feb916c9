namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Record the resolution.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);

        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }
    }
}
