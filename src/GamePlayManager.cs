/*
 * Runs one gameplay scene. It resets the shared per-level flags, swaps the player between the car
 * and robot bodies, drives the pause, fail, complete, rate and confirm panels, and routes level
 * progress and ads. A level ends in one of two ways: scripts such as GarbageTruck call
 * LevelComplete or GameOver directly, or Update sees GameConstants.isLevelFail. Both ends set
 * Time.timeScale to 0. That value is global and survives scene loads, so every exit button sets it
 * back to 1 before loading a scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour
{


    
    public GameObject player;
    public GameObject robot;
    public GameObject mainCam;
    public GameObject roboCam;
    public GameObject garbageScene;
    public GameObject garbageScene2;
    public GameObject mainCanvas;
    public GameObject carControls;
    public GameObject roboControls;
    public GameObject pausePanel;
    public GameObject levelFailPanel;
    public GameObject levelCompletePanel;
    public GameObject confirmPanel;
    public GameObject rateUsPanel;
    public GameObject unlockPanel;
    public GarbageTruck GT;
    public GarbageTruck GT2;
    public Timer time;
    public LevelManager lm;
    public GameObject traffic;
    public GameObject truckModel;
    public DialogScript dialogScript;
    public Text rewardText;
    public GameObject nextBtn;
    public GameObject arrow;
    public GameObject arrow2;
    public GameObject radialProgressBar;
    public GameObject loadingBar;
    public GameObject changeControlsBtn;
    public GameObject pickGarbageBtn;
    public GameObject pickGarbageBtn2;
    public Sprite steeringBtn;
    public Sprite ButtonBtn;
    public AudioSource BtnSound;
    public AudioSource crashSound;

    public AudioListener listener;
    public bool updateCheck = true;
    public int startCount = 1;
    public int camCount = 1;

    /// <summary>
    /// Makes Update call GameOver only once per scene even though isLevelFail stays true.
    /// </summary>
    bool oneTimeCheck = false;
    bool twoTimeCheck = false;
    bool adCheck = false;
    bool sirenCheck = false;
    public bool reverseCheck = false;
    bool steeringCheck = false;
    bool handBrakeCheck = false;
    RewardedVideo rewardBasedVideoAd;

    // Start is called before the first frame update
    void Start()
    {
        // Flags left over from the previous level or run are cleared here before play starts,
        // because statics outlive the scene.
        GameConstants.isLevelComplete = false;
        GameConstants.isLevelFail = false;
        GameConstants.firstObjectiveCleared = false;
        GameConstants.secondObjectiveCleared = false;
        GameConstants.thirdObjectiveCleared = false;
        GameConstants.fourthObjectiveCleared = false;
        GameConstants.isAlert = false;
        GameConstants.enemyDeadCount = 0;
        GameConstants.hitCount = 0;
        GameConstants.lastEnemyCheck = false;
        GameConstants.checkGT = false;
        GameConstants.levelEnd = false;
        if (GameConstants.activeLevel == 8){
            nextBtn.SetActive(false);
        }
        rewardBasedVideoAd = FindObjectOfType<RewardedVideo>();
        // The request waits one second of scaled time. It uses rewardBasedVideoAd from the line
        // above, so a RewardedVideo must exist in the scene or the call throws.
        Invoke("RequestRewardedVideo", 1);

        Time.timeScale = 1;
        Advertisement.Initialize(GameConstants.UnityAndroidAdID);

        Analytics.LogScreen("GamePlay:" + GameConstants.activeLevel);
        Analytics.LogLevelStart(GameConstants.activeLevel);

    }

    public void startTransforming()
    {
        // fadeIn darkens over 1.5 s and schedules fadeOut at 2 s, while toggleTransformer runs at
        // 1.3 s. The body swap therefore happens while the screen is nearly dark.
        fadeIn(1.5f);
        // The transform animation plays only when isRoboActive is false, which in this code is the
        // state where the robot is the shown body.
        if (!GameConstants.isRoboActive)
        {
            robot.GetComponent<Animator>().SetBool("boa", true);
        }
   
        mainCanvas.SetActive(false);
        Invoke("toggleTransformer", 1.3f);
    }

    public void toggleTransformer()
    {
        mainCanvas.SetActive(true);
        // isRoboActive true means the car is the shown body. This branch moves the robot to the
        // car, shows the robot with its camera and controls, and sets the flag to false; the else
        // branch does the reverse.
        if (GameConstants.isRoboActive)
        {
            
            robot.transform.position = player.gameObject.transform.position;
            robot.transform.rotation = new Quaternion(0, 0, 0, 0);
            player.SetActive(false);
            mainCam.SetActive(false);
            carControls.SetActive(false);
            robot.SetActive(true);
            roboCam.SetActive(true);
            roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
        }
        else
        {
            player.transform.position = robot.gameObject.transform.position;
            player.transform.rotation = robot.gameObject.transform.rotation;
            
            player.SetActive(true);
            mainCam.SetActive(true);
            carControls.SetActive(true);
            robot.SetActive(false);
            roboCam.SetActive(false);
            roboControls.SetActive(false);
            GameConstants.isRoboActive = true;
        }
    }

    public void changeControls()
    {
        // After each call steeringCheck is the inverse of the RCC_Settings steering-wheel flag. A
        // press while it is true turns wheel steering on and shows ButtonBtn; a press while it is
        // false turns wheel steering off and shows steeringBtn.
        if (steeringCheck)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            steeringCheck = false;
            changeControlsBtn.GetComponent<Image>().sprite = ButtonBtn;
        }
        else
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            steeringCheck = true;
            changeControlsBtn.GetComponent<Image>().sprite = steeringBtn;
        }

    }

    public void toggleSiren()
    {
        if (sirenCheck)
        {
            sirenCheck = false;

        }
        else
        {
            
            sirenCheck = true;
        }
    }

    public void toVehicleSelection()
    {
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        SceneManager.LoadScene("CharacterSelection");
    }

    void OnApplicationQuit()
    {
        logGameTime();
        PlayerPrefs.Save();
    }

    public void logGameTime()
    {
        
        // Time.time counts seconds since the app started, so t is in minutes. The chain logs only
        // the highest bucket passed: 250 s gives t ≈ 4.17 and logs GreaterThanFour. A t of exactly
        // 0 logs nothing.
        float t = Time.time / 60;
        print("min: " + t);
        if (t > 5)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFive", t);
        }
        else if (t > 4)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFour", t);
        }
        else if (t > 3)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanThree", t);
        }
        else if (t > 2)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanTwo", t);
        }
        else if (t > 1)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanOne", t);
        }
        else if (t > 0)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanZero", t);
        }
        
    }

    void RequestRewardedVideo()
    {
        rewardBasedVideoAd.RequestRewardBasedVideo();
    }
    public void showAdmobRewardedVideo()
    {

        rewardBasedVideoAd.showAdmobRewardedVideo();
    }

    

    void Awake()
    {
        // Lowers the background music to 0.3. A GameObject tagged Music with an AudioSource must
        // exist, or this throws before Start runs.
        GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume = 0.3f;
    }

     


    

    void Update()
    {
        // Other scripts may set isLevelFail. Polling it here turns that flag into a single
        // GameOver call.
        if (GameConstants.isLevelFail && !oneTimeCheck)
        {

            GameOver();
            oneTimeCheck = true;

        }

    }




    //Unity Delegation

    public void ShowRewardedAd()
    {
        BtnSound.Play();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            rewardText.text = "No Reward At the Moment";
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // A finished ad skips the level: nextLevel raises activeLevel and may save it as
            // unlocked, then the level selection scene loads.
            case ShowResult.Finished:
                Analytics.LogEvent("RewardedVideo", "UnitySkipLevel", GameConstants.activeLevel);

                nextLevel();
                gotoLevelSelection();

                break;
            case ShowResult.Skipped:

                rewardText.text = "No Reward At the Moment Or No Internet!";

                break;
            case ShowResult.Failed:
                rewardText.text = "No Reward At the Moment Or No Internet!";

                break;
        }
    }




    //UI Functions

    public void pauseGame()
    {
            // A time scale of 0 freezes physics, animations and any pending Invoke calls, which
            // all run on scaled time.
            GameConstants.pauseCheck = true;
            listener.enabled = false;
            BtnSound.Play();
            Time.timeScale = 0;
            updateCheck = false;
            pausePanel.SetActive(true);

   
    }

    public void resumeGame()
    {
        // clearPauseCheck is scheduled in the same frame that timeScale goes back to 1, so it
        // fires 0.4 s after resume and GameConstants.pauseCheck stays true for that span.
        Invoke("clearPauseCheck", 0.4f);
        listener.enabled = true;
        BtnSound.Play();
        Time.timeScale = 1;
        updateCheck = true;
        pausePanel.SetActive(false);
    }

    public void clearPauseCheck()
    {
        GameConstants.pauseCheck = false;
    }
     
    public void toMainMenuWithAd()
    {
        BtnSound.Play();
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        // Time.timeScale keeps its value across scene loads, so it is reset to 1 before leaving.
        Time.timeScale = 1;

        Application.LoadLevel("MainMenu");
    }

    public void restartGameWithAd()
    {
        BtnSound.Play();
        Time.timeScale = 1;
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void toMainMenu()
    {
        BtnSound.Play();
        Time.timeScale = 1;
        
        Application.LoadLevel("MainMenu");

    }

    public void restartGame()
    {
        BtnSound.Play();

        Time.timeScale = 1;
        // LevelComplete has already called nextLevel, so after a completed level activeLevel is
        // lowered by one to replay the same level. For example, finishing level 3 sets it to 4,
        // and restart brings it back to 3.
        if (GameConstants.isLevelComplete)
        {
            GameConstants.activeLevel--;
        }
        
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void nextLevel()
    {
        
        // Progress is saved only when the current level is at or above the saved unlocked value.
        // With unlocked 3 and active 3, active becomes 4 and 4 is saved. With unlocked 5 and
        // active 2, active becomes 3 and nothing is saved.
        if (GameConstants.activeLevel >= PlayerPrefs.GetInt(GameConstants.unlockedLevels, 0))
        {
            GameConstants.activeLevel += 1;
            PlayerPrefs.SetInt(GameConstants.unlockedLevels, GameConstants.activeLevel);
            PlayerPrefs.Save();
        }
        else
        {
            GameConstants.activeLevel += 1;
        }
    }

    public void gotoLevelSelection()
    {
        BtnSound.Play();
        Application.LoadLevel("LevelSelection");
    }

    public void toggleRatePanel(bool val)
    {
        if (val)
        {
            // rateUsCount cycles 0, 1, 2 across calls, so the panel is offered on every third
            // call, and never once the rateUs key holds 1. Starting from 0, calls one and two
            // raise the count to 1 and 2; call three shows the panel and resets the count to 0.
            if (GameConstants.rateUsCount == 2)
            {
                if (PlayerPrefs.GetInt(GameConstants.rateUs) != 1)
                {
                    rateUsPanel.SetActive(true);
                }

                GameConstants.rateUsCount = 0;
            }
            else
            {
                GameConstants.rateUsCount += 1;
            }
        }
        else
        {
            rateUsPanel.SetActive(false);
        }
    }


    public void toggleConfirmPanel(bool val)
    {
        if (val)
        {
            
            levelFailPanel.SetActive(false);
            confirmPanel.SetActive(true);
            updateCheck = false;
        }
        else
        {
            confirmPanel.SetActive(false);
            levelFailPanel.SetActive(true);
        }
    }

    public void toggleUnlockPanel(bool val)
    {
        if (val)
        {
            unlockPanel.SetActive(true);
        }
        else
        {
            unlockPanel.SetActive(false);
        }
    }

    public void toggleComplatePanel(bool val)
    {
        if (val)
        {
            levelCompletePanel.SetActive(true);
           
        }
        else
        {
            // Hiding the complete panel also restores the time scale, which LevelComplete set to
            // 0.
            Time.timeScale = 1;
            levelCompletePanel.SetActive(false);

        }
    }







    //Main Game Functions

    

    public void GameOver()
    {

        listener.enabled = false;
        // Disabling the AudioListener silences scene audio while the fail panel shows. The time
        // scale of 0 at the end freezes play until a button restores it.
        adCheck = true;
        TsAdsManager.ShowUnityAd();
        listener.enabled = false;
        Analytics.LogLevelFail(GameConstants.activeLevel);
        levelFailPanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void LevelComplete()
    {

        // toggleAdCheck alternates the two ad calls across completions. A value of 1 runs
        // ShowChartboost and sets 2; a value of 2 runs the AdMob interstitial pair and sets 1.
        // Because the value is static, the alternation carries across levels.
        if (GameConstants.toggleAdCheck == 1)
        {
            TsAdsManager.ShowChartboost();
            GameConstants.toggleAdCheck = 2;
        }
        else{
            TsAdsManager.ShowAdmobInterstitial();
            TsAdsManager.InitializeAdmobInterstitial();
            GameConstants.toggleAdCheck = 1;

        }
        listener.enabled = false;
        GameConstants.isLevelComplete = true;
        Analytics.LogLevelComplete(GameConstants.activeLevel);
        levelCompletePanel.SetActive(true);
        // nextLevel runs while the complete panel is shown, so activeLevel already points at the
        // next level; restartGame relies on this when it subtracts one.
        nextLevel();
        toggleRatePanel(true);
        Time.timeScale = 0;
    }

    public void RateUs()
    {
        BtnSound.Play();
        Application.OpenURL(GameConstants.rateUsLink);
        // Storing 1 under the rateUs key stops toggleRatePanel from showing the panel again.
        PlayerPrefs.SetInt(GameConstants.rateUs, 1);
        PlayerPrefs.Save();
        toggleRatePanel(false);
    }

    public void fadeIn(float time)
    {
        // The time argument sets only the fade-in length. fadeOut always starts 2 s after the
        // call, in scaled time, and lasts 0.8 s: fadeIn(1.5f) is fully dark at 1.5 s and clear
        // again at about 2.8 s.
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", time));
        Invoke("fadeOut", 2);
    }
    /// <summary>
    /// Reached only through Invoke by name from fadeIn, so renaming it breaks the fade back.
    /// </summary>
    public void fadeOut()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 0.8));
    }

}
