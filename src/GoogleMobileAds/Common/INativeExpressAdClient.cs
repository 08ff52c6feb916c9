using GoogleMobileAds.Api;

using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for a NativeExpressAdClient.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        /// <summary>
        /// Creates a NativeExpressAdView instance.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID of the ad container.</param>
        /// <param name="adSize">The ad size for the ad container.</param>
        /// <param name="position">The screen position to overlay the ad at.</param>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an ad.
        /// </summary>
        /// <param name="request">A request for an ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Displays a NativeExpressAdView.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides a NativeExpressAdView.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Destroys a NativeExpressAdView.
        /// </summary>
        void DestroyNativeExpressAdView();

        /// <summary>
        /// Occurs when an ad has finished loading.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Occurs when an ad could not be loaded.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when the ad opens an overlay that covers the screen.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Occurs when the user is about to return to the application after tapping on an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Occurs when the user has clicked on an ad that will launch another application (such as
        /// the App Store), leaving the current application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;
    }
}
