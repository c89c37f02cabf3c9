// Stand-ins for the ad services: no ad is shown and nothing is paid; each call is only logged and counted.
using UnityEngine;

public static class UnityAdsHelper
{
    public static int shown;

    public static void ShowAd()
    {
        shown++;
        Debug.Log("[ad stand-in] video ad");
    }
}

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();
    public int interstitialsShown;
    public bool bannerHidden;

    public void ShowInterstital()
    {
        interstitialsShown++;
        Debug.Log("[ad stand-in] interstitial");
    }

    public void HideBannerView() => bannerHidden = true;
}

public class AdsController
{
    public static AdsController instance = new AdsController();
    public bool bannerShown;

    public void ShowBannerTL()
    {
        bannerShown = true;
        Debug.Log("[ad stand-in] top banner");
    }
}
