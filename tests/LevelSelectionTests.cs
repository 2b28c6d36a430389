/*
 * Each test stores unlockedLevels before loading LevelSelection, then checks the locks and panels,
 * level selection, navigation, and whether a video ad is logged on the way to character selection.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : GameTest
{
    [Fact]
    public void TheLocksOfUnlockedLevelsAreHidden()
    {
        PlayerPrefs.SetInt("unlockedLevels", 3);
        Load("LevelSelection");
        // Locks are numbered by level: with 3 unlocked, Lock3 is hidden and Lock4 is shown.
        Assert.False(Shown("Lock3"));
        Assert.True(Shown("Lock4"));
        Assert.False(Shown("SelectButton"));
        Assert.Contains("Analytics: screen LevelSelection", Log);
    }

    [Fact]
    public void OnlyAnUnlockedLevelCanBeSelected()
    {
        PlayerPrefs.SetInt("unlockedLevels", 2);
        Load("LevelSelection");
        var select = Get<LevelSelection>();
        select.selectLevel(2);
        Assert.Equal(2, GameConstants.activeLevel);
        Assert.True(Shown("SelectButton"));
        // Selecting a locked level keeps the previous activeLevel of 2, shows the locked panel and
        // hides the select button again.
        select.selectLevel(3);
        Assert.Equal(2, GameConstants.activeLevel);
        Assert.True(Shown("LevelLockedPanel"));
        Assert.False(Shown("SelectButton"));
    }

    [Fact]
    public void ButtonsGoOnAndPanelsOpenAndClose()
    {
        Load("LevelSelection");
        var select = Get<LevelSelection>();
        select.toggleStorePanel(true);
        Assert.True(Shown("StorePanel"));
        select.toggleStorePanel(false);
        select.toggleLockPanel(false);
        Assert.False(Shown("StorePanel") || Shown("LevelLockedPanel"));
        select.toCharacterSelection();
        // The video ad is logged at the press, before the frame that changes the scene.
        Assert.Contains("UnityAds: video", Log);
        Frame();
        Assert.Equal("CharacterSelection", Scene);
        Get<LevelSelection>().toVehicleSelection();
        Frame();
        Assert.Equal("VehicleSelection", Scene);
        Get<LevelSelection>().toGamePlay();
        // The Loading object shows before the frame in which GamePlay loads.
        Assert.True(Shown("Loading"));
        Frame();
        Assert.Equal("GamePlay", Scene);
        Load("LevelSelection");
        Get<LevelSelection>().toMainMenu();
        Frame();
        Assert.Equal("MainMenu", Scene);
        PlayerPrefs.SetInt("removeAds", 1);
        Load("LevelSelection");
        Get<LevelSelection>().toCharacterSelection();
        // Splitting on one occurrence gives two parts, so only the earlier video was logged. With
        // removeAds set, no second ad is shown.
        Assert.Equal(2, Log.Split("UnityAds: video").Length);
    }
}
