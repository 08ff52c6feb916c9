/*
 * Loads Google Mobile Ads banner and interstitial ads, and copies each new ad object into a static
 * field so other scripts can reach it without this component. The banner is created at the bottom
 * of the screen and shows itself from its OnAdLoaded handler once loading finishes. The
 * interstitial is requested separately, and ShowInterstitial displays it only if it has loaded.
 */
using UnityEngine;
using System;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour
{

	static public BannerView bannerView;	
	public InterstitialAd _interstitial;
	public BannerView _bannerView;

	static public InterstitialAd interstitial = null;

	public void RequestBanner()
	{

		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		_bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView = _bannerView;

		AdRequest request = new AdRequest.Builder().Build();

		_bannerView.OnAdLoaded += OnBannerLoaded;
		_bannerView.LoadAd(request);
	}

	public void RequestInterstitial()
	{
		// Returns early while the current interstitial is already loaded, so a ready ad is not
		// replaced by a new request.
		if (_interstitial != null && _interstitial.IsLoaded()) {
			return;
		}

		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		_interstitial = new InterstitialAd(adUnitId);
		interstitial = _interstitial;

		AdRequest request = new AdRequest.Builder().Build();
		_interstitial.OnAdLoaded += OnIntLoaded;
		_interstitial.LoadAd(request);

	}

	public void OnBannerLoaded(object s, EventArgs args)
	{
		_bannerView.Show();
	}

	public void OnIntLoaded(object s, EventArgs args)
	{
	}

	public void ShowInterstitial()
	{
		if (_interstitial.IsLoaded())
			_interstitial.Show();
	}

}
