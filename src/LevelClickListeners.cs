using UnityEngine;

/// <summary>
/// Drives the level-selection screen. Start reads the unlocked-level count from PlayerPrefs, saving
/// 1 on first run. It hides the dark placeholder buttons of unlocked levels and the bright buttons
/// of locked ones, then subscribes handlers on the seven level buttons, Back and the video button.
/// Touch-down shows the loading sprite and plays the click sound. Touch-up checks the level number
/// against the stored count again, records SelectedLevel and loads that level's scene. Update shows
/// the video button only while the ad SDK reports a video ad ready.
/// </summary>
public class LevelClickListeners : MonoBehaviour {

	public GameObject Level1;
	public GameObject Level2;
	public GameObject Level3;
	public GameObject Level4;
	public GameObject Level5;
	public GameObject Back;
	public GameObject Level6;
	public GameObject Level7;
    private AudioScript mAudioScript;
	public GameObject VideoButton;

	void Start() 
	{
		// GetInt returns 0 for a missing key, so 0 is treated as a first run and stored as 1.
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(unlockedLevels == 0)
		{
			unlockedLevels = 1;
			PlayerPrefs.SetInt("UnlockedLevels",unlockedLevels);
		}
		GameObject darklevels = GameObject.Find("DarkButtons");
		// Expects DarkButtons to have at least unlockedLevels children in level order, with child
		// i standing for level i+1. With 3 unlocked, children 0 to 2 are hidden.
		for(int i=0;i<unlockedLevels;i++)
		{
			GameObject level = darklevels.transform.GetChild(i).gameObject;
			if(i<unlockedLevels)
			{
				level.SetActive(false);
			}
		}
		GameObject Brightlevels = GameObject.Find("BrightButtons");
		// Hard-coded to seven bright buttons. With unlockedLevels 3, children 3 to 6 (levels 4 to
		// 7) are hidden, leaving levels 1 to 3 lit.
		for(int i=0;i<7;i++)
		{
			GameObject level = Brightlevels.transform.GetChild(i).gameObject;
			if(i>=unlockedLevels)
			{
				level.SetActive(false);
			}
		}
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		// Every referenced button must carry a DialogButton. The down event gives feedback and the
		// up event acts.
		Level1.GetComponent<DialogButton>().TouchDown_Click_Event+=Level1ClickListener;
		Level1.GetComponent<DialogButton>().TouchUp_Click_Event+=Level1UpClickListener;
		
		Level2.GetComponent<DialogButton>().TouchDown_Click_Event+=Level2ClickListener;
		Level2.GetComponent<DialogButton>().TouchUp_Click_Event+=Level2UpClickListener;
		
		Level3.GetComponent<DialogButton>().TouchDown_Click_Event+=Level3ClickListener;
		Level3.GetComponent<DialogButton>().TouchUp_Click_Event+=Level3UpClickListener;
		
		Level4.GetComponent<DialogButton>().TouchDown_Click_Event+=Level4ClickListener;
		Level4.GetComponent<DialogButton>().TouchUp_Click_Event+=Level4UpClickListener;
		
		Level5.GetComponent<DialogButton>().TouchDown_Click_Event+=Level5ClickListener;
		Level5.GetComponent<DialogButton>().TouchUp_Click_Event+=Level5UpClickListener;
		
		Level6.GetComponent<DialogButton>().TouchDown_Click_Event+=Level6ClickListener;
		Level6.GetComponent<DialogButton>().TouchUp_Click_Event+=Level6UpClickListener;
		
		Level7.GetComponent<DialogButton>().TouchDown_Click_Event+=Level7ClickListener;
		Level7.GetComponent<DialogButton>().TouchUp_Click_Event+=Level7UpClickListener;
		
		Back.GetComponent<DialogButton>().TouchDown_Click_Event+=BackClickListener;
		Back.GetComponent<DialogButton>().TouchUp_Click_Event+=BackUpClickListener;

		VideoButton.GetComponent<DialogButton>().TouchDown_Click_Event+=VideoButtonClicked;
		VideoButton.GetComponent<DialogButton>().TouchUp_Click_Event+=VideoUpButtonClicked;
        mAudioScript.playMusic(-1);
		
	}
	void Update()
	{
		// Polled every frame, so the button appears or disappears on the frame after the SDK's
		// availability changes.
		if(GssAdSdk.MelrovikAds.isVideoAdAvailable()){
			VideoButton.SetActive(true);
		}else if(!(GssAdSdk.MelrovikAds.isVideoAdAvailable()))
		{
			VideoButton.SetActive(false);
		}
	}

	public void VideoButtonClicked(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
	}
	public void VideoUpButtonClicked(GameObject Sender)
	{
		// Checks availability again at release, since an ad seen as ready on an earlier frame may
		// no longer be.
		if(GssAdSdk.MelrovikAds.isVideoAdAvailable()){		
			GssAdSdk.MelrovikAds.showVideoAd(null);
		}
	}

	private void AddClickListerToButton(GameObject button)
	{
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		
	}
	
	private void Level1ClickListener(GameObject sender)
	{
		PlayerPrefs.SetInt("currentLevel", 1);
		// Needs a scene object named loading with a SpriteRenderer. The sprite is shown on press,
		// ahead of the scene load on release.
		GameObject.Find ("loading").GetComponent<SpriteRenderer> ().enabled = true;
		mAudioScript.playButtonClickSound();
		
	}
	private void Level1UpClickListener(GameObject sender)
	{
		// Rereads UnlockedLevels rather than keeping the value from Start. If the level is locked,
		// the release loads nothing.
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(1<=unlockedLevels){
		    // MainScript reads SelectedLevel after a win to decide which level to unlock next.
		    PlayerPrefs.SetInt("SelectedLevel",1);
			Application.LoadLevel("Level1");
		}
		
	}
	private void Level2ClickListener(GameObject sender)
	{
		GameObject.Find ("loading").GetComponent<SpriteRenderer> ().enabled = true;
		mAudioScript.playButtonClickSound();
		
	}
	private void Level2UpClickListener(GameObject sender)
	{
		// Same gate as level 1, with threshold 2. The handlers for levels 3 to 7 repeat it with
		// their own numbers.
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(2<=unlockedLevels)
		{
		PlayerPrefs.SetInt("SelectedLevel",2);
		Application.LoadLevel("Level2");
		}
	}
    private void Level3ClickListener(GameObject sender)
	{
		GameObject.Find ("loading").GetComponent<SpriteRenderer> ().enabled = true;
		mAudioScript.playButtonClickSound();
		
	}
	private void Level3UpClickListener(GameObject sender)
	{
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(3<=unlockedLevels){
          PlayerPrefs.SetInt("SelectedLevel",3);
			Application.LoadLevel("Level3");
		}
		
	}
	private void Level4ClickListener(GameObject sender)
	{
		GameObject.Find ("loading").GetComponent<SpriteRenderer> ().enabled = true;
		mAudioScript.playButtonClickSound();
		
	}
	private void Level4UpClickListener(GameObject sender)
	{
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(4<=unlockedLevels){
            PlayerPrefs.SetInt("SelectedLevel",4);
			Application.LoadLevel("Level4");
		}
		
	}
	private void Level5ClickListener(GameObject sender)
	{
		GameObject.Find ("loading").GetComponent<SpriteRenderer> ().enabled = true;
		mAudioScript.playButtonClickSound();
		
	}
	private void Level5UpClickListener(GameObject sender)
	{
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(5<=unlockedLevels){
            PlayerPrefs.SetInt("SelectedLevel",5);
			Application.LoadLevel("Level5");
		}
		
	}
	
	private void BackClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
		
	}
	private void BackUpClickListener(GameObject sender)
	{
		// Back needs no unlock check and always goes to SnakeSelection.
		Application.LoadLevel("SnakeSelection");
		
	}
	private void Level6ClickListener(GameObject sender)
	{
		GameObject.Find ("loading").GetComponent<SpriteRenderer> ().enabled = true;
		mAudioScript.playButtonClickSound();
		
	}
	private void Level6UpClickListener(GameObject sender)
	{
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(6<=unlockedLevels)
		{
            PlayerPrefs.SetInt("SelectedLevel",6);
		Application.LoadLevel("Level6");
		}
	}
	private void Level7ClickListener(GameObject sender)
	{
		GameObject.Find ("loading").GetComponent<SpriteRenderer> ().enabled = true;
		mAudioScript.playButtonClickSound();
		
	}
	private void Level7UpClickListener(GameObject sender)
	{
		// Level 7 is the last level. MainScript never raises UnlockedLevels above 7.
		int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");  
		if(7<=unlockedLevels)
		{
            PlayerPrefs.SetInt("SelectedLevel",7);
		Application.LoadLevel("Level7");
		}
	}

}
