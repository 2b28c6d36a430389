/*
 * Drives the level-selection screen. On Start it hides the lock icons of levels that the saved
 * unlock count allows. Level buttons go through selectLevel, which stores the choice in
 * GameConstants.activeLevel only if that level is unlocked and otherwise opens the locked panel.
 * The navigation methods play the button sound and load other scenes, and an ad is shown before
 * character selection unless ads were removed. onSuccess writes purchase results to PlayerPrefs
 * and then refreshes the locks and panels on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Sdkbox;

public class LevelSelection : MonoBehaviour {

	public AudioSource btnSound;
	public GameObject loading;
	public GameObject levelLockedPanel;
	public GameObject storePanel;
	/// <summary>
	/// Indexed by level minus one: locks[0] belongs to level 1.
	/// </summary>
	public GameObject[] locks;
	/// <summary>
	/// Shown only once a playable level has been picked, so Start hides it.
	/// </summary>
	public GameObject selectBtn;

	void Start () {
		checkLevelsAreLocked ();
		Time.timeScale = 1;
		selectBtn.SetActive (false);
		Analytics.LogScreen ("LevelSelection");	
	}

	/// <summary>
	/// Returns true when the level is playable, meaning its number is at most the saved unlock
	/// count (1 if the key is missing). Example: with 3 unlocked, 4 returns false and opens the
	/// locked panel, while 3 returns true and shows the select button.
	/// </summary>
	public bool checkIfLocked(int leveltoCheck){
		if (leveltoCheck > PlayerPrefs.GetInt(GameConstants.unlockedLevels, 1)) {
			toggleLockPanel(true);
			selectBtn.SetActive (false);
			return false;
		} else {
			selectBtn.SetActive (true);
			return true;
		}
	}

	public void toggleLockPanel(bool val){
		if(val){
			levelLockedPanel.SetActive(true);
		}else{
			levelLockedPanel.SetActive(false);
		}
	}
	
	public void toggleStorePanel(bool val){
		if(val){
			storePanel.SetActive(true);
		}else{
			storePanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hides lock i for every index below the unlock count, so with 3 unlocked, locks 0 to 2 are
	/// hidden. It only deactivates locks and never shows one again.
	/// </summary>
	public void checkLevelsAreLocked(){
		for (int i = 0; i < locks.Length; i++) {
			if(i < PlayerPrefs.GetInt(GameConstants.unlockedLevels, 1)){
				locks[i].SetActive(false);
			}
		}
	}



	void Update () {
	
	}

	public void toGamePlay(){
		btnSound.Play ();
		loading.SetActive (true);
		Application.LoadLevel("GamePlay");
	}

	public void toCharacterSelection(){
		btnSound.Play ();
		// GetInt gives 0 for a missing key, so the ad keeps showing until a purchase stores 1.
		if(PlayerPrefs.GetInt(GameConstants.removeAds) != 1){
			Advertisement.Show ();
		}
		Application.LoadLevel("CharacterSelection");
	}
	
	public void toVehicleSelection(){
		btnSound.Play ();
		Application.LoadLevel("VehicleSelection");
	}

	public void toMainMenu(){
		btnSound.Play ();
		Application.LoadLevel("MainMenu");
	}

	public void selectLevel(int num){
		btnSound.Play ();
		bool checkIfCanPlay = checkIfLocked (num);
		if(checkIfCanPlay){
			// Read later by the gameplay scene; it stays unchanged when the level is locked.
			GameConstants.activeLevel = num;
		}
	}
	
	/// <summary>
	/// Purchase callback. Each branch writes its flags and saves at once so they persist, then
	/// updates the screen. Unlocking sets the count to 10, and checkLevelsAreLocked runs again so
	/// the lock icons match.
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
			checkLevelsAreLocked ();
			toggleLockPanel(false);
			toggleStorePanel(false);
			Analytics.LogEvent ("InAppPurchase", "testPurchased", 1f);
			break;
		case "smg.gtt.removeads" : 
				PlayerPrefs.SetInt(GameConstants.removeAds,1);
				PlayerPrefs.Save();
				TsAdsManager.HideAdmob();
				toggleLockPanel(false);
				toggleStorePanel(false);
				Debug.Log("removeAd Complete: ");
				Analytics.LogEvent ("InAppPurchase", "removeAds", 1f);
				break;
		case "smg.gtt.unlocklevels" :
				PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
				PlayerPrefs.Save();
				checkLevelsAreLocked ();
				toggleLockPanel(false);
				toggleStorePanel(false);
				Debug.Log("unlock levels Complete: ");
				Analytics.LogEvent ("InAppPurchase", "unlockLevels", 1f);
				break;
		case "smg.gtt.unlockall" :
				PlayerPrefs.SetInt(GameConstants.removeAds,1);
				PlayerPrefs.SetInt(GameConstants.unlockedLevels,10);
				PlayerPrefs.Save();
				TsAdsManager.HideAdmob();
				checkLevelsAreLocked ();
				toggleLockPanel(false);
				toggleStorePanel(false);
				Debug.Log("unlock ALll Complete: ");
				Analytics.LogEvent ("InAppPurchase", "unlockAll", 1f);
				break;
		// Any other product id is handled as an ad removal.
		default : 
				PlayerPrefs.SetInt(GameConstants.removeAds,1);
				PlayerPrefs.Save();
				Debug.Log("default removeAds");
				break;
		}
		
	}
}
