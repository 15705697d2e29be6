/*
 * A single ad manager that persists across scenes: Awake keeps the first instance and sets up
 * AdMob banner, interstitial and rewarded video, Heyzap, and a Facebook interstitial according to
 * the inspector flags. showVideoAd tries the Facebook interstitial, then Heyzap, then Unity Ads,
 * then AdMob, and requests a new Facebook interstitial on every path. AdMob interstitials go
 * through a timed popup driven by Update: the popup shows, the ad is shown about 1.5 s later, and
 * the popup is hidden 0.5 s after that. The event handlers reload AdMob ads after they close or
 * fail.
 */
using UnityEngine;
using admob;
using UnityEngine.SceneManagement;
using AudienceNetwork;
using UnityEngine.Advertisements;


public class ishtehaar : MonoBehaviour {


	public static ishtehaar instanceRef;

	public GameObject popUp_;

	public Admob ad;
	public bool useHZ = true;

	public GameObject nativeAd ;

	public bool useBanner;
	public string banner_id;
	public bool isSmartBanner;
	public bool bannerOnTop;

	public bool useInterstitial;
	public string interstitial_id;

	public bool useFBAN;
	public string fbanPlacementID ;

	public bool useRewardedVideo;
	public string rewardedvideo_id;

	public bool testAds;

	public bool isAdsWait;
	/// <summary>
	/// When set, these flags make Update count down timeLeft and timeLeft2. OnAdmobIntWait and
	/// ShowAdmobInt set them.
	/// </summary>
	bool isFirstTimer;
	bool isSectimer;
	private InterstitialAd interstitialAd;

	float timeLeft = 1.5f;
	float timeLeft2 = 0.5f;
	/// <summary>
	/// Set by the Facebook load callback and cleared when the ad is shown. It gates both Facebook
	/// Show calls.
	/// </summary>
	private bool isLoaded;

	void Awake(){
		// A later copy is destroyed and returns before any ad setup, so ad event handlers are
		// registered by one instance only.
		if (instanceRef == null) {
			
			instanceRef = this;
			DontDestroyOnLoad (gameObject);
		}else{
			
			DestroyImmediate (this.gameObject);
			return;
		}
		ad = Admob.Instance();
		if (useBanner || useInterstitial) {
			ad.initAdmob(banner_id, interstitial_id);
		}
		if (useBanner) {
			ad.bannerEventHandler += onBannerEvent;
			ShowBanner ();
		}
		if (useInterstitial) {
			ad.loadInterstitial();
			ad.interstitialEventHandler += onInterstitialEvent;
		}

		if(useRewardedVideo){
			ad.loadRewardedVideo(rewardedvideo_id);
			ad.rewardedVideoEventHandler += onRewardedVideoEvent;
		}
		if (testAds) {
			ad.setTesting(true);
		}else{
			ad.setTesting(false);
		}



		if(useHZ){
			Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		}

		if(useFBAN){
			LoadInterstitial ();
		}
	}  


	public void showVideoAd ()
	{
		if (useFBAN && isLoaded) {
			interstitialAd.Show();
			isLoaded = false;
			LoadInterstitial ();
		} else if (useHZ && Heyzap.HZInterstitialAd.IsAvailable ()) {
			Heyzap.HZInterstitialAd.Show ();
			LoadInterstitial ();
		} else if (Advertisement.IsReady ()) {
			Advertisement.Show ();
			LoadInterstitial ();
		} else if (useInterstitial && ad.isInterstitialReady () ) {
			
			// The counter is kept in PlayerPrefs, so it survives restarts. For example, a stored 1
			// becomes 2, and 2 % 2 == 0 starts the popup and resets it to 0; a stored 0 becomes 1,
			// and nothing is shown.
			int ads_count_for = PlayerPrefs.GetInt ("V_Ad_Count");
			ads_count_for++;
			PlayerPrefs.SetInt ("V_Ad_Count", ads_count_for);


			if (ads_count_for % 2 == 0) {
				OnAdmobIntWait ();
				PlayerPrefs.SetInt ("V_Ad_Count", 0);
			}
			LoadInterstitial ();

		}else{
			LoadInterstitial ();
		}
	}


	public void showNativeAd(){
		nativeAd .SetActive (true);
	}

	public void hideNativeAd(){
		nativeAd .SetActive (false);
	}


	public void LoadInterstitial(){
		// Each call builds a new InterstitialAd and replaces the field. isLoaded only turns true
		// when this object's load callback fires.
		interstitialAd = new InterstitialAd (fbanPlacementID);
		// Register for ad events
		interstitialAd.Register (this.gameObject);

		interstitialAd.InterstitialAdDidLoad = delegate() {
			Debug.Log("Interstitial ad loaded.");
			isLoaded = true;
		};
		interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
			Debug.Log("Interstitial ad failed to load with error: " + error);
		};
		interstitialAd.InterstitialAdWillLogImpression = delegate() {
			Debug.Log("Interstitial ad logged impression.");
		};
		interstitialAd.InterstitialAdDidClick = delegate() {
			Debug.Log("Interstitial ad clicked.");
		};
		// Initiate a request to load an ad.
		interstitialAd.LoadAd ();
	}

	public void ShowFBInterstitial(){
		if (isLoaded) {
			interstitialAd.Show ();
			isLoaded = false;

		}

		LoadInterstitial ();
	}

	/// <summary>
	/// A duplicate destroyed in Awake also runs this, but its interstitialAd is still null, so only
	/// the log line runs.
	/// </summary>
	void OnDestroy() {
		if (interstitialAd != null)
		{
			interstitialAd.Dispose ();
		}

		Debug.Log("InterstitialAdTest was destroyed!");
	}

	void Update() {

		if (isFirstTimer) {
			// The check runs before the decrement, so the ad shows on the first frame after
			// timeLeft falls below 0.02. Unscaled time keeps the countdown running while
			// Time.timeScale is 0.
			if (timeLeft < 0.02f) {
				isFirstTimer = false;
				ShowAdmobInt ();
			}
			timeLeft -= Time.unscaledDeltaTime;
		}

		if (isSectimer) {
			if (timeLeft2 < 0.02f) {
				isSectimer = false;
				OffAdmobIntWait ();
			}
			timeLeft2 -= Time.unscaledDeltaTime;
		}
	}

	public void ShowInterstitial(){
		Debug.Log ("adss  loadinfga");

		// Omni.isAdShow is set true here, so repeated calls do nothing while it stays true.
		if (ad.isInterstitialReady () && !Omni.isAdShow) {
			Omni.isAdShow = true;
			OnAdmobIntWait ();
		}
		
	}

	public void ShowInterstitialPause(){
		// The check comes before the increment. Starting from 0, the first call shows the ad and
		// resets the counter, and the next two calls only count up to 3. If the ad isn't ready at
		// a multiple of 3, the next chance comes at 6.
		if (Omni.PauseAdd % 3 == 0 && ad.isInterstitialReady ()) {
			Debug.Log ("adss  loadinfga");
			Omni.PauseAdd = 0;
			OnAdmobIntWait ();
		}
		Omni.PauseAdd++;
	}

	/// <summary>
	/// Turns the popup on and arms the 1.5 s countdown. When it ends, Update calls ShowAdmobInt.
	/// </summary>
	void OnAdmobIntWait() {
		isAdsWait = true;
		popUp_.SetActive (true);
		timeLeft = 1.5f;
		isFirstTimer = true;
	}

	/// <summary>
	/// Arms the 0.5 s countdown. When it ends, Update calls OffAdmobIntWait to hide the popup.
	/// </summary>
	void ShowAdmobInt(){
		ad.showInterstitial();
		timeLeft2 = 0.5f;
		isSectimer = true;

	}

	void OffAdmobIntWait() {
		isFirstTimer = false;
		isSectimer = false;
		popUp_.SetActive (false);
		isAdsWait = false;

	}


	public void showAdmobRewardVideo() {
		if (ad.isRewardedVideoReady()) {
			ad.showRewardedVideo();
		}
	}


	public void showHZ() {
		if (Heyzap.HZInterstitialAd.IsAvailable()) {
			Heyzap.HZInterstitialAd.Show();
		}
	} 

	
	public void ShowBanner() { 
		Debug.Log("show banner");
		// All four size and position combinations use the name "defaultBanner", which is the name
		// HideBanner removes.
		if(isSmartBanner){
			if (bannerOnTop) {
				ad.showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
			}else{
				ad.showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
			}
		}else{
			if (bannerOnTop) {
				ad.showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
			}else{
				ad.showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
			}
		}
	} 

	public void HideBanner() {
		ad.removeBanner("defaultBanner");
	} 


	void onInterstitialEvent(string eventName, string msg) {
		Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
		// A fresh ad is requested after a close or a failed load, so isInterstitialReady stays
		// false until that load finishes.
		if (eventName == AdmobEvent.onAdClosed || eventName == AdmobEvent.onAdFailedToLoad) {
			ad.loadInterstitial();
		}
	}

	void onBannerEvent(string eventName, string msg) {
		Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
	}
		
	void onRewardedVideoEvent (string eventName, string msg){
		Debug.Log("handler onRewardedVideoEvent---" + eventName + "  rewarded: " + msg);
		// The rewarded video is reloaded after it closes, rewarded or not, or fails to load.
		if (eventName == AdmobEvent.onAdClosed || eventName == AdmobEvent.onAdFailedToLoad) {
			ad.loadRewardedVideo(rewardedvideo_id);
		}
	}




}
