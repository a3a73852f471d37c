// Stand-in for the ads plugin's platform banner (the ad network can't be had here): it keeps the
// ad unit, size and position, loads nothing, and prints a line when the banner is shown or hidden.
namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    internal class BannerClient : IBannerClient
    {
#pragma warning disable 67 // no ad network answers, so no event is raised
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67

        string adUnitId;
        AdSize adSize;
        AdPosition position;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void ShowBannerView() => Console.WriteLine("[ads] banner shown: " + adUnitId + ", " + adSize.Width + "x" + adSize.Height + " at " + position);

        public void HideBannerView() => Console.WriteLine("[ads] banner hidden: " + adUnitId);

        public void DestroyBannerView()
        {
        }
    }
}
