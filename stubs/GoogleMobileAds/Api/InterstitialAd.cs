// Stand-in for the ads plugin's full-screen interstitial (the ad network can't be had here):
// showing one prints a line.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void Show() => System.Console.WriteLine("[ads] interstitial shown: " + adUnitId);
    }
}
