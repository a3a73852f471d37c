// Stand-in for the ads plugin's ad request (the ad network can't be had here).
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
