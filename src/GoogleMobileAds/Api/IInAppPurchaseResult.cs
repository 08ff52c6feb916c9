namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for In app purchase results.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishs the purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product identifier for the purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }
    }
}
