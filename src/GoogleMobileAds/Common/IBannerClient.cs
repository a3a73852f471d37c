/*
 * Platform-facing contract for a banner ad, with methods to create the view from a unit id, size
 * and position, load a request, and show, hide or destroy it, plus events that report load results
 * and user interaction.
 */
namespace GoogleMobileAds.Common
{
    using System;
    using UnityEngine;
    using GUnit = GoogleMobileAds.Api;

    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<GUnit.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, GUnit.AdSize adSize, GUnit.AdPosition position);

        void LoadAd(GUnit.AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
