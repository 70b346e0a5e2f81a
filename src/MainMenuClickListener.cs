using UnityEngine;

using GssAdSdk;
using GSSAndroidInApp;
using DarkTonic.MasterAudio;
/// <summary>
/// Runs the main menu. It resets the time scale, starts the music, sets up the ad SDK when its flag
/// reports it uninitialized, then requests a banner, a screen log and an interstitial. Setup takes
/// two steps: setConfig receives a NetworkHandler that reports back to this object, and the
/// NetworkCallSuccess or NetworkCallFailure override then calls init with the fetched data or with
/// null. A completed purchase removes ads through the SDK and hides the remove-ads button. Awake
/// hides that button early when ads are already removed.
/// </summary>
public class MainMenuClickListener :GSSNetworkHandlerDelegate{
	
	public GameObject play;
	public GameObject rateus;
	public GameObject moreapp;
	public GameObject Player;
	public GameObject Removeads;
	private AudioScript mAudioScript;
	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;
	
	
	/// <summary>
	/// Callback for the purchase started in RemoveAdsButtonClicked. The SKU argument is not checked
	/// here.
	/// </summary>
	public void PurchaseSuccessful(string SKU)
	{
		MelrovikAds.removeAllAds();
		Removeads.SetActive(false);
	}
	
	/// <summary>
	/// Awake runs before Start, so the button is already hidden on the first rendered frame.
	/// </summary>
	void Awake(){
		if(MelrovikAds.areAllAdsRemoved()){
			Removeads.SetActive(false);
		}
	}
	void Start () {
		// Restores normal speed in case the previous scene left the game frozen at 0.
		Time.timeScale = 1;
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
		if(!MelrovikAds.melrovikAdsSdk_initialized){
			// Screen sleep is turned off only on this setup path.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			NetworkHandler mNetworkHandler = new NetworkHandler(this);
			MelrovikAds.setConfig(false, AdNetworkID_Android.PACKAGE_NAME,
			                      "Snake Chase Attack Simulator", "1", mNetworkHandler);
			
		}
		MelrovikAds.getBanner("MainMenu",MelrovikAds.BannerTopLeftPosition,false);
		MelrovikAds.logScreen("MainMenu");
		MelrovikAds.getInterestitial("MainMenu");
	}
	
	void OnApplicationQuit(){
		MelrovikAds.onApplicationQuit();	
	}
	
	void OnApplicationPause(bool isPaused){
		MelrovikAds.onApplicationPause(isPaused);
	}
	
	void onApplicationResume(bool isPaused){
		if(isPaused){
			MelrovikAds.onApplicationResume();	
		}	
	}
	void Update(){
		// On Android, Escape is the back key. It requests the SDK's exit ad rather than quitting
		// directly.
		if(Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android){
			MelrovikAds.getExitAd("MainMenu");
		}
	}
	
	/// <summary>
	/// These public, parameterless handlers are not subscribed in this class.
	/// </summary>
	public void playUpCLickEvent()
	{
		mAudioScript.playButtonClickSound();
		Application.LoadLevel("SnakeSelection");
	}
	public void rateusUpCLickEvent()
	{
		// Records the rated flag before opening the store page, whether or not the user goes on to
		// rate.
		PlayerPrefs.SetInt("MyAlreadyRated", 1);
		mAudioScript.playButtonClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id="+AdNetworkID_Android.PACKAGE_NAME);
	}
	public void RemoveAdsButtonClicked(){
		AndroidInAppPurchases.PurchaseItem("sca_removeAds",this);
	}
	
	public void moreappsUpCLickEvent()
	{
		mAudioScript.playButtonClickSound();
		Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
	}
	
	public override void NetworkCallFailure (string errorMsg)
	{
		// Setup still completes when the network call fails, using null config data.
		MelrovikAds.init(null);
	}
	
	public override void NetworkCallSuccess (string data)
	{
		MelrovikAds.init(data);
	}	
}
