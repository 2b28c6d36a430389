/*
 * Holds the game's shared state as mutable statics: PlayerPrefs key names, ad identifiers, store
 * links and the per-level flags that GamePlayManager, GarbageTruck and LevelManager read and
 * write. Statics keep their values across scene loads. GamePlayManager.Start therefore resets the
 * per-level flags at the start of each gameplay scene, while activeLevel and the counters carry
 * over.
 */
using UnityEngine;

public static class GameConstants
{
    /// <summary>
    /// Current level number, 1 by default. LevelManager picks the layout from it, nextLevel raises
    /// it by one, and restartGame lowers it by one after a completed level.
    /// </summary>
    public static int activeLevel = 1;
    public static int parkingCount = 0;
    public static int bombCount = 0;
    public static int rateUsCount = 0;
    /// <summary>
    /// Flips between 1 and 2 on each LevelComplete to choose which interstitial call runs.
    /// </summary>
    public static int toggleAdCheck = 1;
    public static int hitCount = 0;
    public static  int privacyCount = 0;
    public static int activeCharacter = 1;
    public static int[] riderCount = { 1, 1, 2, 1, 2, 2, 3, 2, 3, 2, 3, 1, 4, 5,5 };
    /// <summary>
    /// GamePlayManager uses unlockedLevels and rateUs as PlayerPrefs key names, not as values.
    /// </summary>
    public static string unlockedLevels = "unlockedLevels";
    public static string rateUs = "rateUs";
    public static string car1 = "car1";
    public static string car2 = "car2";
    public static string car3 = "car3";
    public static string privacy = "privacy";
    public static string startCheck = "startCheck";
    public static string removeAds = "removeAds";
    public static string AdmobRewardedVideoID = "YOUR_ADMOB_ANDROID_REWARDED_VIDEO_ID";
    public static string AdmobIOSRewardedVideoID = "YOUR_ADMOB_IOS_REWARDED_VIDEO_ID";
    public static string UnityAndroidAdID = "YOUR_UNITY_ANDROID_GAME_ID";
    public static string UnityIOSAdID = "YOUR_UNITY_IOS_GAME_ID";
    public static string packageName = "com.calvavex.real.robot.transformation.garbage.truck";
    public static string marketingPackageName = "com.calvavex.driving.academy.parking.simulator";
    public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Sample+Studio";
    /// <summary>
    /// Static initializers run in textual order, so packageName must stay declared above this line
    /// or the link is built from null.
    /// </summary>
    public static string rateUsLink = "https://play.google.com/store/apps/details?id=" + packageName;
    public static string marketingLink = "https://play.google.com/store/apps/details?id=" + marketingPackageName;

    public static bool isLevelComplete = false;
    public static bool isLevelFail = false;
    public static int enemyDeadCount = 0;
    public static int bulletCount = 0;
    public static bool isAlert = false;
    public static bool isRoboActive = false;
    public static bool firstObjectiveCleared = false;
    public static bool secondObjectiveCleared = false;
    public static bool thirdObjectiveCleared = false;
    public static bool fourthObjectiveCleared = false;
    public static bool pauseCheck = false;
    public static bool lastEnemyCheck = false;
    public static bool entryCheck = false;
    public static float throttle = 0;
    public static bool drillerCheck = false;
    public static bool snowCheck = false;
    public static bool basketCheck = false;
    public static bool checkGT = false;
    public static bool levelEnd = false;
    public static bool policyPanelOn = false;


}
