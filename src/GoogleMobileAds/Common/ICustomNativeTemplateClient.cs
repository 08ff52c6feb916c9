using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for a CustomNativeTemplateClient.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template identifier for a CustomNativeTemplateAd.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the bytes for an image asset.
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">The name of the asset.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets a list of available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the string value of an asset.
        /// </summary>
        /// <returns>The asset as a string.</returns>
        /// <param name="key">The name of the asset.</param>
        string GetText(string key);

        /// <summary>
        /// Indicates to the native ad instance that an asset was clicked.
        /// </summary>
        /// <param name="assetName">The name of the asset that was clicked.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Record an impression.
        /// </summary>
        void RecordImpression();
    }
}
