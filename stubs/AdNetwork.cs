// Stand-in for the ad services: interstitials print which ad would show, the rewarded video
// reports a watched video to the scene's CurrentCash, and the links give the studio's pages.
using UnityEngine;

public static class AdNetwork
{
    public static bool _is_AlternateAd_pause;

    public static void Chartboost_Interstitial_Show() { Debug.Log("Ad: Chartboost interstitial"); }
    public static void Show_Interstitials_Iron_nd_AdMob() { Debug.Log("Ad: IronSource/AdMob interstitial"); }
    public static void Game_Over_Pause_Ads() { Debug.Log("Ad: pause video"); }
    public static void PreLoad_AdMobInterstitial() { Debug.Log("Ad: AdMob interstitial preloaded"); }

    public static void Show_Rewarded_Ads_All_Option_2()
    {
        Debug.Log("Ad: rewarded video");
        CurrentCash cash = Object.FindObjectOfType<CurrentCash>();
        if (cash) cash.Rewarding_Player(true);
    }

    public static string moreAppsLink() { return "http://studio.example/apps.html"; }
    public static string rateUsLink() { return "http://studio.example/rate.html"; }
}
