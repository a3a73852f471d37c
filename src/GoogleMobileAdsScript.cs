using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class GoogleMobileAdsScript : MonoBehaviour {

	public static bool BannerActive;
	public static int InterstitialNum;
	private IBannerClient bannerClient;

	// Update is called once per frame
	void Update () {
		// The banner is made once, the first time BannerActive is seen, at the top of the screen,
		// where the link panel leaves 135 pixels free.
		if (BannerActive && bannerClient == null) {
			bannerClient = new BannerClient();
			bannerClient.CreateBannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
			bannerClient.LoadAd(new AdRequest());
			bannerClient.ShowBannerView();
		}
		// Every third stage cleared or menu closed shows one interstitial.
		if (InterstitialNum >= 3) {
			InterstitialNum = 0;
			new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID").Show();
		}
	}
}
