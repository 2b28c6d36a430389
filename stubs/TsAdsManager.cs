// Stand-in for the ad manager (AdMob and Chartboost interstitials, banners, Unity ads): shows nothing, logs each call.
using UnityEngine;

public static class TsAdsManager
{
    public static void ShowAdmobInterstitial() => Debug.Log("Ads: ShowAdmobInterstitial");
    public static void InitializeAdmobInterstitial() => Debug.Log("Ads: InitializeAdmobInterstitial");
    public static void ShowUnityAd() => Debug.Log("Ads: ShowUnityAd");
    public static void ShowChartboost() => Debug.Log("Ads: ShowChartboost");
    public static void HideAdmob() => Debug.Log("Ads: HideAdmob");
    public static void VisibleAdmob() => Debug.Log("Ads: VisibleAdmob");
}
