using UnityEngine;

/// <summary>
/// Handles the locked-level dialog and the back button on a selection screen. Start starts the
/// music and subscribes to the touch events of the OK and back buttons. Touch-down plays the click
/// sound, and OK's touch-up hides lockeddialog. The class also passes application quit and pause
/// notifications on to the ad SDK.
/// </summary>
public class LevelSelctionClickListener : MonoBehaviour 
{
	public GameObject lockeddialog;
	public GameObject OK;
	public GameObject back;
	private GameObject[] levelbutton;
	private AudioScript mAudioScript;

	// Use this for initialization
	void Start () {
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
		
		OK.GetComponent<DialogButton>().TouchDown_Click_Event+=okClickEvent;
		OK.GetComponent<DialogButton>().TouchUp_Click_Event+=okUpClickEvent;
		
		back.GetComponent<DialogButton>().TouchDown_Click_Event+=backClickEvent;
		back.GetComponent<DialogButton>().TouchUp_Click_Event+=backUpClickEvent;
		
	  }
	
	private void levelClickEvent(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
	}
	private void levelUpClickEvent(GameObject Sender)
	{
		
	}

	private void okClickEvent(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
	}
	private void okUpClickEvent(GameObject Sender)
	{
		
		// Only hides the dialog. The screen underneath stays as it was.
		lockeddialog.SetActive(false);
	}


	private void backClickEvent(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
	}
	private void backUpClickEvent(GameObject Sender)
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	 }
	void OnApplicationQuit(){
		GssAdSdk.MelrovikAds.onApplicationQuit();	
	}
	
	void OnApplicationPause(bool isPaused){
		// Passes Unity's pause flag to the SDK unchanged, for both pausing and resuming.
		GssAdSdk.MelrovikAds.onApplicationPause(isPaused);
	}
	
	void onApplicationResume(bool isPaused){
		// Calls the SDK's resume only when isPaused is true. A false argument does nothing.
		if(isPaused){
			GssAdSdk.MelrovikAds.onApplicationResume();	
		}	
	}
}
