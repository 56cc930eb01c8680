/*
 * Wraps Heyzap ads as a singleton that persists across scenes. On start it initializes the SDK,
 * prepares bottom-banner options, and prefetches one interstitial and one rewarded video. The
 * show, hide and destroy calls do nothing unless the saved showAds setting is on. For a rewarded
 * video it stores the caller's callback, and the incentivized display listener passes true or
 * false to it depending on whether the video completed.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdvertisementManager : Singleton <AdvertisementManager> 
{
	private UnityAction<bool> CompleteAction;
	private bool showGuiButtons = false;
	private string logText = "";

	Heyzap.HZBannerShowOptions showOptions;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

		SetupBanner();

		LoadInterstitials();
		LoadRewardedVideos();
		
		// Only the complete and incomplete result states are acted on; any other state leaves the
		// stored callback waiting.
		Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if ( adState.Equals("incentivized_result_complete") ) {
				OnCompleteFunction(true);
			}
			if ( adState.Equals("incentivized_result_incomplete") ) {
				OnCompleteFunction(false);
			}
		};
		Heyzap.HZIncentivizedAd.SetDisplayListener(listener);

		Heyzap.HZBannerAd.AdDisplayListener listenerBanner = delegate(string adState, string adTag) {
			if ( adState == "loaded" ) {
			}
			if ( adState == "error" ) {
			}
			if ( adState == "click" ) {
			}
		};
		Heyzap.HZBannerAd.SetDisplayListener(listenerBanner);

		Heyzap.HZInterstitialAd.AdDisplayListener listenerInterstitial = delegate(string adState, string adTag) {
			if ( adState.Equals("show") ) {
			}
			if ( adState.Equals("hide") ) {
			}
			if ( adState.Equals("failed") ) {
			}
			if ( adState.Equals("available") ) {
			}
			if ( adState.Equals("fetch_failed") ) {
			}
			if ( adState.Equals("audio_starting")  ) {
			}
			if ( adState.Equals("audio_finished") ) {
			}
		};
		Heyzap.HZInterstitialAd.SetDisplayListener(listenerInterstitial);
	}

	void SetupBanner(){
		showOptions = new Heyzap.HZBannerShowOptions();
		showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_BOTTOM;
		showOptions.SelectedAdMobSize = Heyzap.HZBannerShowOptions.AdMobSize.AdMob_Banner; 
		showOptions.SelectedFacebookSize = Heyzap.HZBannerShowOptions.FacebookSize.Facebook_Banner;
	}

	void LoadInterstitials(){
		Heyzap.HZInterstitialAd.Fetch();
	}

	void LoadRewardedVideos(){
		Heyzap.HZIncentivizedAd.Fetch();
	}

	public bool IsRewardedVideoAvailable(){
		return Heyzap.HZIncentivizedAd.IsAvailable();		
	}

	public bool IsInterstitialAvailable(){
		return Heyzap.HZInterstitialAd.IsAvailable();		
	}
	
	public void ShowBanner(){
		// Reads the saved showAds flag on every call, so turning ads off takes effect on the next
		// call.
		if(Singleton<GameManager>.instance.GetGameStatus().savedProperties.showAds){
			Heyzap.HZBannerAd.ShowWithOptions(showOptions);
		}
	}

	public void HideBanner(){
		if(Singleton<GameManager>.instance.GetGameStatus().savedProperties.showAds){
			Heyzap.HZBannerAd.Hide();
		}
	}

	public void DestroyBanner(){
		if(Singleton<GameManager>.instance.GetGameStatus().savedProperties.showAds){
			Heyzap.HZBannerAd.Destroy();
		}
	}

	public void ShowInterstitial(){
		// Shows nothing unless an interstitial has been fetched and is available.
		if(Singleton<GameManager>.instance.GetGameStatus().savedProperties.showAds && Heyzap.HZInterstitialAd.IsAvailable()){
			Heyzap.HZInterstitialAd.Show();		
		}
	}
	
	/// <summary>
	/// The callback is stored even when no video is available, so it stays pending until a later
	/// result arrives or another call replaces it.
	/// </summary>
	public void ShowRewardedVideo(UnityAction<bool> CompleteMethod){
		if(Singleton<GameManager>.instance.GetGameStatus().savedProperties.showAds){
			CompleteAction = CompleteMethod;
			if(Heyzap.HZIncentivizedAd.IsAvailable()){
				Heyzap.HZIncentivizedAd.Show();		
			}
		}
	}

	/// <summary>
	/// Invokes the stored callback once with the result and then drops it, so a duplicate result
	/// event calls nothing.
	/// </summary>
	void OnCompleteFunction(bool giveReward) {
		if ( giveReward ) {
			logText += "\nGIVE ME THE REWARD";
		}
		else {
			logText = logText + "\nI DON'T DESERVE YOUR MONEY";
		}
		
		if(CompleteAction!=null){
			CompleteAction.Invoke(giveReward);
		}
		CompleteAction = null;
	}
	
	// Event handler
	void Complete(bool result) {
		Debug.Log("COMPLETE EVENT" + result);
		logText = logText + "\nCOMPLETE EVENT " + result;
	}

	
}
