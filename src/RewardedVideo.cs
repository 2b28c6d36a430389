/*
 * Keeps one rewarded-video object alive across scenes. It requests an ad 2 s after Start and shows
 * it on request if loaded; otherwise it falls back to GamePlayManager.ShowRewardedAd. When the
 * reward event fires, it advances the level through the current GamePlayManager, loads level
 * selection and logs the skip.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class RewardedVideo : MonoBehaviour {
	
	public static RewardedVideo instance =null;
	private RewardBasedVideoAd rewardBasedVideoAd;
	private bool oneTimeCheck=false;
	
	/// <summary>
	/// The first instance becomes the singleton, and later copies destroy their own object.
	/// </summary>
	void Awake(){
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (this.gameObject);
		}	
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start () {
		rewardBasedVideoAd = RewardBasedVideoAd.Instance;	
		// The request is delayed, so the handlers added just below are attached before any load
		// event can arrive.
		Invoke ("RequestRewardBasedVideo", 2);
		rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
		rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}
	
	public void RequestRewardBasedVideo(){
		string adUnitId = GameConstants.AdmobRewardedVideoID;
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideoAd.LoadAd (request, adUnitId);
	}
	
	public void showAdmobRewardedVideo(){
		// Looked up at call time, because this object persists across scenes and keeps no
		// GamePlayManager reference.
		GamePlayManager gpm = FindObjectOfType<GamePlayManager> ();
		if (rewardBasedVideoAd.IsLoaded ()) {
			rewardBasedVideoAd.Show ();
		} else {
			gpm.ShowRewardedAd();
		}
	}
	
	public void HandleRewardBasedVideoRewarded(object sender, Reward args ){
		GamePlayManager gpm = FindObjectOfType<GamePlayManager> ();
		Debug.Log("Unity AdmobRewardGiven");
		gpm.nextLevel();
		// The reward skips the current level: nextLevel runs first, then level selection loads.
		Application.LoadLevel ("LevelSelection");
		Analytics.LogEvent ("RewardedVideo", "AdMobSkipLevel", GameConstants.activeLevel);
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args ){
		Debug.Log("Admob RewardedVideo FailedToLoad");
		Debug.Log("Admob RewardedVideo FailedToLoad 2");
	}
	
	public void HandleOnAdLoaded(object sender, System.EventArgs args){
		Debug.Log ("OnAdLoaded event received.");
		Debug.Log ("OnAdLoaded event received. 2");
	}
}
