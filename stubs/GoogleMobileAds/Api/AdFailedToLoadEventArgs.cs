// Stand-in for the ads plugin's load failure event (the ad network can't be had here).
namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
    }
}
