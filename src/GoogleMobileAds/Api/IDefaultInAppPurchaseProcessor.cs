using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for processing in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in-app purchase.
        /// </summary>
        /// <param name="result">In-app purchase result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the purchase is valid.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid purchase otherwise, <c>false</c>.</returns>
        /// <param name="sku">A product identifier.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key to verify the in-app purchase signature.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
