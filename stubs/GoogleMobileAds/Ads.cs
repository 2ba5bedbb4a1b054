// Stand-in for the Google Mobile Ads plugin (not the plugin): its interstitial reaches no network,
// loads at once, and when shown logs it and counts it.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize { }

	public class InterstitialAd
	{
		/// <summary>
		/// A static counter that the real plugin's InterstitialAd does not have; the tests read it.
		/// </summary>
		public static int shown;
		IGoogleMobileAdsInterstitialClient client = new InterstitialClient();

		public InterstitialAd(string adUnitId) { client.CreateInterstitialAd(adUnitId); }
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
		public void Destroy() { client.DestroyInterstitial(); }
	}
}

namespace GoogleMobileAds.Common
{
	// the ad service's side of the stand-in
	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		string adUnitId;
		bool loaded;

		public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(Api.AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void DestroyInterstitial() { loaded = false; }
		public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey) { }

		public void ShowInterstitial()
		{
			loaded = false;
			Api.InterstitialAd.shown++;
			Debug.Log("interstitial shown (" + adUnitId + ")");
		}
	}
}
