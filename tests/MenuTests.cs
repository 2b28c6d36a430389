/*
 * The tests start from the MainMenu that GameTest has already loaded, so the first asserts check
 * what opening the menu does. They cover the menu's buttons, the privacy panel, the Escape exit
 * panel, purchases (simulated by passing a Product to onSuccess), and the single RewardedVideo
 * that outlives scene loads.
 */
using System;
using Sdkbox;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensStoringTheFirstLevelAndHidesRemoveAdsOnceBought()
    {
        // With nothing stored yet, opening the menu stores 1 unlocked level.
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.True(Shown("RemoveAdsButton"));
        Assert.Contains("Analytics: screen MainMenu", Log);
        PlayerPrefs.SetInt("removeAds", 1);
        Load("MainMenu");
        Assert.False(Shown("RemoveAdsButton"));
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesWithAnAdAndOpenStoreLinks()
    {
        // Each menu button loads its scene after a frame.
        foreach (var (press, scene) in new (Action<MainMenu>, string)[] {
            (m => m.toLevelSelection(), "LevelSelection"), (m => m.toCharacterSelection(), "CharacterSelection"), (m => m.toVehicleSelection(), "VehicleSelection") })
        {
            Load("MainMenu");
            press(Get<MainMenu>());
            Frame();
            Assert.Equal(scene, Scene);
        }
        // This only shows that at least one of the three presses logged the interstitial.
        Assert.Contains("Ads: ShowAdmobInterstitial", Log);
        Load("MainMenu");
        Get<MainMenu>().RateUs();
        Get<MainMenu>().Marketing();
        Get<MainMenu>().MoreApps();
        Assert.Contains("OpenURL: " + GameConstants.rateUsLink, Log);
        Assert.Contains("OpenURL: " + GameConstants.marketingLink, Log);
        Assert.Contains("OpenURL: " + GameConstants.moreAppsLink, Log);
    }

    [Fact]
    public void EscapeShowsTheExitPanelOnlyOnceThePolicyIsAccepted()
    {
        // Escape is ignored until the policy is accepted. After that it opens the exit panel and
        // logs an ad.
        Input.keysUp.Add(KeyCode.Escape);
        Frame();
        Assert.False(Shown("ExitPanel"));
        Get<PrivacyPolicy>().acceptPolicy();
        Input.keysUp.Add(KeyCode.Escape);
        Frame();
        Assert.True(Shown("ExitPanel"));
        Assert.Contains("Ads: ShowChartboost", Log);
        Get<MainMenu>().NoResumePlay();
        Assert.False(Shown("ExitPanel"));
        Get<MainMenu>().YesExit();
        // YesExit makes the application quit.
        Assert.True(Application.isQuit);
    }

    [Fact]
    public void PrivacyPolicyShowsUntilAccepted()
    {
        Assert.True(Shown("PrivacyPanel"));
        Get<PrivacyPolicy>().visitWebsite();
        Assert.Contains("OpenURL: https://www.example.com/privacy-policy", Log);
        // Declining hides the panel only until the next load, because nothing is stored. Accepting
        // stores privacy as 1, shows the banner, and keeps the panel hidden on later loads.
        Get<PrivacyPolicy>().declinePolicy();
        Assert.False(Shown("PrivacyPanel"));
        Load("MainMenu");
        Assert.True(Shown("PrivacyPanel"));
        Get<PrivacyPolicy>().acceptPolicy();
        Assert.False(Shown("PrivacyPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("privacy"));
        Assert.Contains("Ads: VisibleAdmob", Log);
        Load("MainMenu");
        Assert.False(Shown("PrivacyPanel"));
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndAPaidProductRemovesAdsInTheMenu()
    {
        // A purchase request on its own stores nothing; only onSuccess applies the product. Here
        // that sets removeAds, leaves unlockedLevels at 1, hides the button and hides the banner.
        Get<IAP>().purchase("removeads");
        Assert.False(PlayerPrefs.HasKey("removeAds"));
        Get<MainMenu>().onSuccess(new Product { name = "removeads", id = "smg.gtt.removeads" });
        Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.False(Shown("RemoveAdsButton"));
        Assert.Contains("Ads: HideAdmob", Log);
    }

    [Theory]
    [InlineData("smg.gtt.removeads", 1, 1)]
    [InlineData("smg.gtt.unlocklevels", 0, 10)]
    [InlineData("smg.gtt.unlockall", 1, 10)]
    [InlineData("android.test.purchased", 1, 10)]
    public void APaidProductInLevelSelectionRemovesAdsOrUnlocksLevels(string id, int removeAds, int levels)
    {
        // Both panels are opened before the purchase, so the test can show that onSuccess closes
        // them.
        Load("LevelSelection");
        var select = Get<LevelSelection>();
        select.toggleStorePanel(true);
        select.toggleLockPanel(true);
        // The unlocklevels product unlocks all 10 levels without removing ads, which hides Lock10.
        // Unlockall and the Android test id do both.
        select.onSuccess(new Product { name = id, id = id });
        Assert.Equal(removeAds, PlayerPrefs.GetInt("removeAds"));
        Assert.Equal(levels, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.Equal(levels < 10, Shown("Lock10"));
        Assert.False(Shown("StorePanel"));
        Assert.False(Shown("LevelLockedPanel"));
    }

    [Fact]
    public void OneRewardedVideoLivesAcrossScenes()
    {
        // The instance comes from the first MainMenu load. After two more loads, that same object
        // is the only one holding a RewardedVideo.
        var first = RewardedVideo.instance;
        Load("LevelSelection");
        Load("MainMenu");
        Assert.Same(first, Get<RewardedVideo>());
        Assert.Single(EngineHost.objects, o => o.GetComponent<RewardedVideo>());
    }
}
