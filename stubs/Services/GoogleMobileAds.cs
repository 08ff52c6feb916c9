// Stand-in for the Google Mobile Ads plug-in: not rebuilt. A requested ad loads at once and raises
// OnAdLoaded; showing one prints that it shows; a shown interstitial is used up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }

	public class BannerView
	{
		readonly string adUnitId;
		public event EventHandler<EventArgs> OnAdLoaded;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);
		public void Show() => Debug.Log("Ads: banner " + adUnitId + " shows");
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("Ads: interstitial " + adUnitId + " shows");
		}
	}
}
