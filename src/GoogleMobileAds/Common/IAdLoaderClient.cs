using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for an AdLoader client.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Loads an ad.
        /// </summary>
        /// <param name="request">A request for an ad.</param>
        void LoadAd(Api.AdRequest request);

        /// <summary>
        /// Occurs when an ad could not be loaded.
        /// </summary>
        event EventHandler<Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when a custom native template ad has finished loading.
        /// </summary>
        event EventHandler<Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
    }
}
