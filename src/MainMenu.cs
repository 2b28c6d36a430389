/*
 * Runs the main menu. Start stores an unlock count of 1 on first launch and hides the remove-ads
 * button if ads were already removed. The navigation methods play the button sound, show an
 * interstitial and request the next one before switching scene, and the link buttons open URLs
 * held in GameConstants. The back key opens the exit panel only while GameConstants.policyPanelOn
 * is true, a flag that PrivacyPolicy maintains.
 */
using UnityEngine;
using UnityEngine.UI;
using Sdkbox;

public class MainMenu : MonoBehaviour {

	public AudioSource btnSound;
	public GameObject exitPanel;
	public GameObject loading;
	public GameObject removeAdsBtn;

	void Start () {
		Time.timeScale = 1;
	    // Makes sure later reads of the unlock count find a stored value on first launch.
	    if (PlayerPrefs.HasKey (GameConstants.unlockedLevels)) {
		} else {
			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 1);
		}
		if(PlayerPrefs.GetInt(GameConstants.removeAds) == 1){
			removeAdsBtn.SetActive(false);
		}
		Analytics.LogScreen ("MainMenu");
	}

	void Update () {
		// The back key is ignored while the privacy panel has cleared this flag, so the exit panel
		// cannot open over it.
		if(GameConstants.policyPanelOn){
		if (Input.GetKeyUp (KeyCode.Escape)) {
			TsAdsManager.ShowChartboost ();
			toggleExitScreen(true);
		}
		}
	}

	public void toCharacterSelection(){
		btnSound.Play ();
		// Shows the current interstitial and then requests the next one, so a later navigation has
		// an ad ready.
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Application.LoadLevel("CharacterSelection");
	}

	public void toLevelSelection(){
		btnSound.Play ();
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Application.LoadLevel("LevelSelection");
	}
	
	public void toVehicleSelection(){
		btnSound.Play ();
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Application.LoadLevel("VehicleSelection");
	}

	public void RateUs(){
		btnSound.Play ();
		Application.OpenURL (GameConstants.rateUsLink);
	}
	
	public void Marketing(){
		btnSound.Play ();
		Application.OpenURL (GameConstants.marketingLink);
	}
	
	public void MoreApps(){
		btnSound.Play ();
		Application.OpenURL (GameConstants.moreAppsLink);
	}

	public void toggleExitScreen(bool val){
		if(val){
			exitPanel.SetActive(true);
		}else{
			exitPanel.SetActive(false);
		}
	}

	public void YesExit(){
		Application.Quit ();
	}

	public void NoResumePlay(){
		toggleExitScreen (false);
	}
	
	/// <summary>
	/// Same product handling as on the level-selection screen. This screen has no lock icons, so
	/// level purchases only change PlayerPrefs, which the level screen reads on Start.
	/// </summary>
	public void onSuccess(Product product)
	{
		Debug.Log("onSuccess: " + product.name);
		
		switch(product.id ){
		case "android.test.purchased": 
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			removeAdsBtn.SetActive(false);
			Analytics.LogEvent ("InAppPurchase", "testPurchased", 1f);
			break;
		case "smg.gtt.removeads" : 
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			
			Debug.Log("removeAd Complete: ");
			removeAdsBtn.SetActive(false);
			Analytics.LogEvent ("InAppPurchase", "removeAds", 1f);
			break;
		case "smg.gtt.unlocklevels" :
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
			PlayerPrefs.Save();
			
			Debug.Log("unlock levels Complete: ");
			Analytics.LogEvent ("InAppPurchase", "unlockLevels", 1f);
			break;
		case "smg.gtt.unlockall" :
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			removeAdsBtn.SetActive(false);
			Debug.Log("unlock ALll Complete: ");
			Analytics.LogEvent ("InAppPurchase", "unlockAll", 1f);
			break;
		default : 
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			Debug.Log("default removeAds");
			break;
		}
		
	}
}
