/*
 * Each test drives the GamePlay scene through GameTest's Play, which sets the level and loads the
 * scene. It then calls GamePlayManager's handlers directly and moves simulated time forward with
 * Wait and Frame. Results are read from object visibility, the static GameConstants flags,
 * PlayerPrefs, Time.timeScale and the captured console Log, which holds the ad, analytics and URL
 * lines. Calling Play again reloads GamePlay, so a manager fetched earlier is replaced and must be
 * taken from the new return value.
 */
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void ALevelStartsWithItsRobotOrTruckOnItsStartPoint()
    {
        // The three flags are set to true before loading, so the assertion after Play shows that
        // starting a level clears them, not that they were already false.
        GameConstants.isLevelFail = GameConstants.levelEnd = GameConstants.secondObjectiveCleared = true;
        var gpm = Play(1);
        Assert.False(GameConstants.isLevelFail || GameConstants.levelEnd || GameConstants.secondObjectiveCleared);
        Assert.True(Shown("Level1") && Shown("Robot") && Shown("Dialog"));
        Assert.False(Shown("Level2") || Shown("MainCanvas"));
        // In level 1 the robot is placed on the start point that carries the level's number.
        Assert.Equal(Find("StartPoint1").transform.position, gpm.robot.transform.position);
        Assert.Equal(0.3f, Find("Music").GetComponent<AudioSource>().volume);
        Assert.True(gpm.nextBtn.activeSelf);
        Assert.True(Advertisement.ready);
        Assert.Contains("Analytics: screen GamePlay:1", Log);
        Assert.Contains("Analytics: level start 1", Log);
        // The rewarded video is not loaded when the scene starts; it only reports loaded after a
        // simulated second has passed.
        Wait(1);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());

        // Level 9 has no robot, so the player object itself is placed on StartPoint9.
        gpm = Play(9);
        Assert.True(Shown("Level9"));
        Assert.False(Shown("Robot"));
        Assert.Equal(Find("StartPoint9").transform.position, gpm.player.transform.position);
        // Unlike level 1, level 8 starts with its next button hidden.
        Assert.False(Play(8).nextBtn.activeSelf);
    }

    [Fact]
    public void TestModePlaysItsOwnLevel()
    {
        // The handler runs when GamePlay loads and sets the LevelManager's test mode and level.
        // The asserts then show that activeLevel follows that level (4), not the 1 passed to Play.
        SceneManager.sceneLoaded += (scene, mode) => { if (Get<LevelManager>()) (Get<LevelManager>().testMode, Get<LevelManager>().level) = (true, 4); };
        Play(1);
        Assert.Equal(4, GameConstants.activeLevel);
        Assert.True(Shown("Level4"));
    }

    [Fact]
    public void ClosingTheDialogGivesTheCanvasBackAndObjectivesShow()
    {
        var gpm = Play(2);
        // Closing the dialog returns the main canvas, and showObjBox writes its argument into
        // objText.
        gpm.dialogScript.closeDialog();
        Assert.False(Shown("Dialog"));
        Assert.True(Shown("MainCanvas"));
        gpm.dialogScript.showObjBox("Find the truck");
        Assert.True(Shown("ObjectiveBox"));
        Assert.Equal("Find the truck", gpm.dialogScript.objText.text);
    }

    [Fact]
    public void TheRobotTransformsIntoTheTruckAndBack()
    {
        var gpm = Play(1);
        // startTransforming sets the robot Animator's "boa" flag, fades the camera to 1 and hides
        // the canvas. After 1.4 s the truck, its camera and its controls are shown, and the truck
        // stands where the robot stood.
        gpm.startTransforming();
        Assert.True(gpm.robot.GetComponent<Animator>().GetBool("boa"));
        Assert.Equal(1, iTween.fadeAmount);
        Assert.False(Shown("MainCanvas"));
        Wait(1.4f);
        Assert.True(Shown("Truck") && Shown("CarCamera") && Shown("CarControls") && Shown("MainCanvas"));
        Assert.False(Shown("Robot") || Shown("RobotCamera") || Shown("RobotControls"));
        Assert.Equal(Find("StartPoint1").transform.position, gpm.player.transform.position);
        // Moving the truck to (5, 0, 5) before transforming back shows that the robot takes the
        // truck's position in this direction too.
        gpm.player.transform.position = new Vector3(5, 0, 5);
        gpm.startTransforming();
        Wait(1.4f);
        Assert.True(Shown("Robot") && Shown("RobotCamera") && Shown("RobotControls"));
        Assert.False(Shown("Truck") || Shown("CarCamera"));
        Assert.Equal(new Vector3(5, 0, 5), gpm.robot.transform.position);
        // One more second after the swap back, the fade has returned to 0.
        Wait(1);
        Assert.Equal(0, iTween.fadeAmount);
    }

    [Fact]
    public void ControlsSwitchBetweenSteeringWheelAndButtonsAndTheSirenToggles()
    {
        var gpm = Play(9);
        // Each call flips the steering-wheel setting, starting from true. The button sprite then
        // shows the other mode: steeringBtn while buttons steer, ButtonBtn while the wheel steers.
        gpm.changeControls();
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Same(gpm.steeringBtn, gpm.changeControlsBtn.GetComponent<Image>().sprite);
        gpm.changeControls();
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Same(gpm.ButtonBtn, gpm.changeControlsBtn.GetComponent<Image>().sprite);
        // sirenCheck is private, so it is read by reflection. toggleSiren flips it, starting from
        // false.
        var siren = typeof(GamePlayManager).GetField("sirenCheck", BindingFlags.NonPublic | BindingFlags.Instance);
        gpm.toggleSiren();
        Assert.True((bool)siren.GetValue(gpm));
        gpm.toggleSiren();
        Assert.False((bool)siren.GetValue(gpm));
    }

    [Fact]
    public void PauseStopsTimeAndResumeClearsThePauseFlagLater()
    {
        var gpm = Play(9);
        // Pausing stops time, disables the audio listener, shows the panel and sets pauseCheck.
        gpm.pauseGame();
        Assert.Equal(0, Time.timeScale);
        Assert.False(gpm.listener.enabled);
        Assert.True(Shown("PausePanel") && GameConstants.pauseCheck);
        gpm.resumeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(gpm.listener.enabled);
        Assert.False(Shown("PausePanel"));
        // After resuming, pauseCheck is still true at 0.3 s and cleared by 0.5 s.
        Wait(0.3f);
        Assert.True(GameConstants.pauseCheck);
        Wait(0.2f);
        Assert.False(GameConstants.pauseCheck);
    }

    [Fact]
    public void HittingAnObstacleFailsTheLevelThreeSecondsLater()
    {
        var gpm = Play(9);
        // The obstacle is fetched before the touch so that its renderer and animator can be
        // checked after the hit.
        var obstacle = Find("Obstacle");
        // A touch makes the player kinematic, plays the crash sound, stops the obstacle's
        // animation and swaps in the flash material. The material is back by 0.6 s, and the fail
        // panel is up at 3.1 s with time stopped.
        Program.Touch("Obstacle");
        Assert.True(gpm.player.GetComponent<Rigidbody>().isKinematic);
        Assert.True(gpm.crashSound.isPlaying);
        Assert.Equal(0, obstacle.GetComponent<Animator>().speed);
        Assert.Equal("FlashMaterial", obstacle.GetComponent<MeshRenderer>().material.name);
        Wait(0.6f);
        Assert.Equal("ObstacleMaterial", obstacle.GetComponent<MeshRenderer>().material.name);
        Wait(2.5f);
        Assert.True(Shown("LevelFailPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ads: ShowUnityAd", Log);
        Assert.Contains("Analytics: level fail 9", Log);
    }

    [Fact]
    public void RunningOutOfTimeOrTheGarbageTruckFailsTheLevel()
    {
        var gpm = Play(9);
        // With one second left, the level has not failed at 0.9 s and has failed by 1.1 s.
        gpm.time.timeLeft = 1;
        Wait(0.9f);
        Assert.False(Shown("LevelFailPanel"));
        Wait(0.2f);
        Assert.True(Shown("LevelFailPanel"));
        // A freshly loaded level 9 also fails when the garbage truck's Fail is called directly.
        Play(9).GT.Fail();
        Assert.True(Shown("LevelFailPanel"));
    }

    [Fact]
    public void ReachingTheEndCompletesTheLevelAndUnlocksTheNext()
    {
        Play(9);
        // Touching the end hides the canvas. After 3.1 s the complete panel is shown, activeLevel
        // and the stored unlockedLevels are both 10, and time is stopped.
        Program.Touch("End");
        Assert.False(Shown("MainCanvas"));
        Wait(3.1f);
        Assert.True(Shown("LevelCompletePanel") && Shown("MainCanvas"));
        Assert.Equal(10, GameConstants.activeLevel);
        Assert.Equal(10, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ads: ShowChartboost", Log);
        Assert.Contains("Analytics: level complete 9", Log);
        // Completing level 9 logs no AdMob interstitial, while completing level 10 does.
        Assert.DoesNotContain("Ads: ShowAdmobInterstitial", Log);
        Play(10).GT.Complete();
        Assert.Contains("Ads: ShowAdmobInterstitial", Log);
        Assert.Contains("Analytics: level complete 10", Log);
    }

    [Fact]
    public void TheRatePanelShowsEveryThirdCompletionUntilRated()
    {
        var gpm = Play(9);
        // LevelComplete is called directly: the rate panel stays hidden after two calls and shows
        // on the third.
        gpm.LevelComplete();
        gpm.LevelComplete();
        Assert.False(Shown("RateUsPanel"));
        gpm.LevelComplete();
        Assert.True(Shown("RateUsPanel"));
        // Rating stores rateUs as 1 and opens the rate link. Three more completions after that do
        // not bring the panel back.
        gpm.RateUs();
        Assert.False(Shown("RateUsPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateUs"));
        Assert.Contains("OpenURL: " + GameConstants.rateUsLink, Log);
        for (int i = 0; i < 3; i++) gpm.LevelComplete();
        Assert.False(Shown("RateUsPanel"));
    }

    [Fact]
    public void AfterALevelButtonsReplayOrLeaveAndPanelsOpenAndClose()
    {
        var gpm = Play(3);
        gpm.LevelComplete();
        // restartGame reloads the scene once a frame runs, and activeLevel is still 3.
        gpm.restartGame();
        Frame();
        Assert.Equal(3, GameConstants.activeLevel);
        Assert.True(Shown("Level3"));
        // The reload replaced the old manager, so the current one is fetched again.
        gpm = Get<GamePlayManager>();
        // The confirm panel and the fail panel take turns: opening the confirm panel hides the
        // fail panel, and closing it shows the fail panel.
        gpm.toggleConfirmPanel(true);
        Assert.True(Shown("ConfirmPanel") && !Shown("LevelFailPanel"));
        gpm.toggleConfirmPanel(false);
        Assert.True(!Shown("ConfirmPanel") && Shown("LevelFailPanel"));
        gpm.toggleUnlockPanel(true);
        Assert.True(Shown("UnlockPanel"));
        gpm.toggleUnlockPanel(false);
        gpm.toggleComplatePanel(true);
        Assert.True(Shown("LevelCompletePanel") && !Shown("UnlockPanel"));
        gpm.toggleComplatePanel(false);
        Assert.False(Shown("LevelCompletePanel"));
        // Each navigation handler is pressed on a freshly played level 3 with time stopped, and is
        // checked against the scene it should load.
        foreach (var (press, scene) in new (System.Action<GamePlayManager>, string)[] {
            (g => g.restartGameWithAd(), "GamePlay"), (g => g.gotoLevelSelection(), "LevelSelection"), (g => g.toMainMenu(), "MainMenu"),
            (g => g.toMainMenuWithAd(), "MainMenu"), (g => g.toVehicleSelection(), "CharacterSelection") })
        {
            Play(3);
            Time.timeScale = 0;
            press(Get<GamePlayManager>());
            Frame();
            Assert.Equal(scene, Scene);
        }
        // This is checked once, after the loop, so it shows that the last handler,
        // toVehicleSelection, sets time running again.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AFinishedRewardedVideoSkipsTheLevelFromAdMobOrElseUnityAds()
    {
        // No wait has passed, so the AdMob video is not loaded yet and the Unity Ads video plays
        // instead. Its Finished result goes to LevelSelection with activeLevel 5.
        Play(4).showAdmobRewardedVideo();
        Assert.Contains("UnityAds: rewardedVideo shown: Finished", Log);
        Frame();
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(5, GameConstants.activeLevel);
        // Two simulated seconds let the AdMob video load, and it is still loaded in the next
        // GamePlay scene. Finishing it on level 5 stores 6 unlocked levels.
        Wait(2);
        Play(5).showAdmobRewardedVideo();
        Assert.Contains("AdMob: rewarded video shown", Log);
        Frame();
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(6, PlayerPrefs.GetInt("unlockedLevels"));
    }

    [Theory]
    [InlineData(false, ShowResult.Finished, "No Reward At the Moment")]
    [InlineData(true, ShowResult.Skipped, "No Reward At the Moment Or No Internet!")]
    [InlineData(true, ShowResult.Failed, "No Reward At the Moment Or No Internet!")]
    public void NoRewardedVideoOrOneNotFinishedSaysSo(bool ready, ShowResult result, string message)
    {
        // When Advertisement is not ready, the shorter message appears even though the result is
        // Finished. When it is ready but the video is skipped or fails, the longer message
        // appears. In both cases the game stays on level 4 in GamePlay.
        var gpm = Play(4);
        (Advertisement.ready, Advertisement.result) = (ready, result);
        gpm.ShowRewardedAd();
        Frame();
        Assert.Equal(message, gpm.rewardText.text);
        Assert.Equal(4, GameConstants.activeLevel);
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void QuittingLogsTheMinutesPlayedAndSavesTheSettings()
    {
        Play(1);
        // 150 seconds is logged as 2.5 minutes (150 / 60), under the GreaterThanTwo bucket.
        Time.time = 150;
        // The file is deleted first, so finding it afterwards shows that quitting saved
        // PlayerPrefs.
        File.Delete("PlayerPrefs.txt");
        Application.Quit();
        Assert.Contains("Analytics: GamePlay MinutesPlayed:GreaterThanTwo 2.5", Log);
        Assert.Contains("unlockedLevels=1", File.ReadAllText("PlayerPrefs.txt"));
    }
}
