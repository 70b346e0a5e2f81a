using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
/// <summary>
/// Runs a level's gameplay loop. Start applies the snake texture chosen by StaticVariables.SnakeID
/// to Snake1, and also to SnakePar1 in Level4 to Level7, then logs the screen and hooks the pause
/// button. Each frame, Update refreshes the kill counter, hides the HUD while any panel or the
/// heart animation is active, tests the win and fail conditions and counts TargetTime down. A win
/// unlocks the next level and shows ObjSuccess after the attack animation. A fail waits three
/// seconds, freezes time and shows ObjFail.
/// </summary>
public class MainScript : MonoBehaviour {
	public GameObject ObjSuccess;
	public GameObject ObjFail;
	public GameObject PauseButton;
	public GameObject PauseObject;
	public GameObject Bars;
	public GameObject Buttons ;
	public GameObject Player;
	public GameObject AttackButton;
	public GameObject Objective;
	public GameObject Controls;
	public GameObject Skip;
	public GameObject Snake1;
	public GameObject SnakePar1;
	private AudioScript mAudioScript;	
	public int DeerDied;
	public float TargetTime;
	public TextMesh TimeText;
	public TextMesh NoDeerDied;
	private bool TimePause;
	private bool onetimeDie = true;
	private bool onetimeSound = true;
	/// <summary>
	/// Static, so it keeps its value across scene loads. The win and game-over menus reset it
	/// before they leave.
	/// </summary>
	public static bool isGameWin;
	
	
	// Use this for initialization
	void Start () {
		MainScript.isGameWin=false;
		// Removes any banners requested by the menu scenes.
		GssAdSdk.MelrovikAds.destroyBanners();
		if(Application.loadedLevelName == "Level2" || Application.loadedLevelName == "Level3" || Application.loadedLevelName == "Level1") {
			
			print (	StaticVariables.SnakeID);
			if(StaticVariables.SnakeID==1) {
				// Snake1 is replaced by its first child, whose renderer receives the texture. A
				// SnakeID outside 1 to 3 leaves the default material.
				Snake1 = Snake1.transform.GetChild (0).gameObject;
				Snake1.transform.renderer.material.mainTexture = (Texture) Resources.Load("snake", typeof(Texture));		
			}
			
			if(StaticVariables.SnakeID==2) {
				
				Snake1 = Snake1.transform.GetChild (0).gameObject;
				Snake1.transform.renderer.material.mainTexture = (Texture) Resources.Load("Cobra_01", typeof(Texture));		
			}
			
			if(StaticVariables.SnakeID==3) {
				
				Snake1 = Snake1.transform.GetChild (0).gameObject;
				Snake1.transform.renderer.material.mainTexture = (Texture) Resources.Load("snake_texture_01", typeof(Texture));		
			} }
		
		// These levels have a second snake, SnakePar1, which receives the same texture as Snake1.
		if(Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7") {
			
			if(StaticVariables.SnakeID==1) {
				Snake1 = Snake1.transform.GetChild (0).gameObject;
				Snake1.transform.renderer.material.mainTexture = (Texture) Resources.Load("snake", typeof(Texture));	
				
				SnakePar1 = SnakePar1.transform.GetChild (0).gameObject;
				SnakePar1.transform.renderer.material.mainTexture = (Texture) Resources.Load("snake", typeof(Texture));	
				
			}
			
			if(StaticVariables.SnakeID==2) {
				
				Snake1 = Snake1.transform.GetChild (0).gameObject;
				Snake1.transform.renderer.material.mainTexture = (Texture) Resources.Load("Cobra_01", typeof(Texture));		
				
				SnakePar1 = SnakePar1.transform.GetChild (0).gameObject;
				SnakePar1.transform.renderer.material.mainTexture = (Texture) Resources.Load("Cobra_01", typeof(Texture));	
			}
			
			if(StaticVariables.SnakeID==3) {
				
				Snake1 = Snake1.transform.GetChild (0).gameObject;
				Snake1.transform.renderer.material.mainTexture = (Texture) Resources.Load("snake_texture_01", typeof(Texture));		
				
				SnakePar1 = SnakePar1.transform.GetChild (0).gameObject;
				SnakePar1.transform.renderer.material.mainTexture = (Texture) Resources.Load("snake_texture_01", typeof(Texture));	
			}
		}
		GssAdSdk.MelrovikAds.logScreen(Application.loadedLevelName);
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
		PauseButton.GetComponent<DialogButton>().TouchDown_Click_Event+=pauseButtonClickListener;
		PauseButton.GetComponent<DialogButton>().TouchUp_Click_Event+=pauseButtonUpClickListener;
	}
	public void pauseButtonClickListener(GameObject Sender)
	{
		mAudioScript.playButtonClickSound();
	}
	public void pauseButtonUpClickListener(GameObject Sender)
	{

		Time.timeScale = 0;
		PauseObject.SetActive(true);
		GssAdSdk.MelrovikAds.logScreen("Game Paused");
		GssAdSdk.MelrovikAds.getInterestitial("Pause");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Looked up by tag every frame, so it follows whichever object carries the Player tag at
		// that moment.
		Player = GameObject.FindWithTag("Player");
		NoDeerDied.text = (StaticVariables.NoofAnimalsDied).ToString();
		// If any one of these is showing, all gameplay controls and bars are hidden. Otherwise the
		// next branch shows them again.
		if(PauseObject.activeInHierarchy || Objective.activeInHierarchy || ObjSuccess.activeInHierarchy || ObjFail.activeInHierarchy || Skip.activeInHierarchy || StaticVariables.isheartmove)
		{
		Controls.SetActive(false);
		AttackButton.SetActive(false);
		PauseButton.SetActive(false);
			Bars.SetActive(false);
		}
		else if(!PauseObject.activeInHierarchy || !Objective.activeInHierarchy || !ObjSuccess.activeInHierarchy || !ObjFail.activeInHierarchy || !Skip.activeInHierarchy || !StaticVariables.isheartmove)
		{
			Bars.SetActive(true);
			Controls.SetActive(true);
			AttackButton.SetActive(true);
			PauseButton.SetActive(true);
		}
		// && binds tighter than ||, so this reads (health above 0 and kills at least DeerDied and
		// time left) or isObjectiveSuccess. For example, DeerDied 5 with 5 kills, 12 s left and
		// health 300 counts as a win.
		if(StaticVariables.mHealth>0 && DeerDied <= StaticVariables.NoofAnimalsDied && TargetTime >0 ||StaticVariables.isObjectiveSuccess)
		{
			// Stops the countdown from this frame on.
			TimePause = true;
			//Success
			int nextLevel = PlayerPrefs.GetInt("SelectedLevel")+1;
			// Winning level 3 with UnlockedLevels 3 raises it to 4. Replaying level 1 leaves it
			// unchanged. After level 7, nextLevel is 8 and fails the cap of 7.
			int MyUnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
			if(nextLevel <= 7 && MyUnlockedLevels < nextLevel)
			{
				PlayerPrefs.SetInt("UnlockedLevels",nextLevel);
			}
			// Shared with the fail branch, so the log and the interstitial run only for whichever
			// outcome is reached first.
			if(!MainScript.isGameWin)
			{
				print("Objective Complete");
				GssAdSdk.MelrovikAds.logScreen(Application.loadedLevelName+" Completed");
				GssAdSdk.MelrovikAds.getInterestitial("GamePlay");
				MainScript.isGameWin=true;
			}
			// The condition stays true on later frames, so a coroutine starts each frame.
			// onetimeSound limits the success sound to a single play.
			StartCoroutine (WaitAttackAnim());
			
		}
		// Same precedence: (kills short of DeerDied and time used up) or health at 0 or below.
		if(DeerDied > StaticVariables.NoofAnimalsDied && TargetTime <=0 || StaticVariables.mHealth <= 0)
		{
			// onetimeDie keeps the death music and animation from restarting on later frames.
			if(StaticVariables.mHealth <= 0 && onetimeDie==true ){
				onetimeDie = false;
				mAudioScript.playMusic(12);
					       Player.animation.Play("death");		
                 }
			if(!MainScript.isGameWin)
			{
				print("Objective Complete");
				GssAdSdk.MelrovikAds.logScreen(Application.loadedLevelName+" Completed");
				GssAdSdk.MelrovikAds.getInterestitial("GamePlay");
				MainScript.isGameWin=true;
			}
			// Invoke uses scaled time, so the fail panel appears three game seconds later, after
			// the death animation has had time to play.
			Invoke ("WaitForDeathAnim", 3f);
		}
		// The clock runs only while no success, pause or objective panel is shown.
		if(!ObjSuccess.activeInHierarchy && !PauseObject.activeInHierarchy && !Objective.activeInHierarchy)
		{
		if(!TimePause)
		{TargetTime -= Time.deltaTime;}
		
		// Clamped at 0 so the fail test TargetTime <= 0 holds and the display never shows a
		// negative time.
		if(TargetTime <0) { TargetTime = 0; }
		TimeText.text = ToHoursMinutesSeconds(TargetTime);
		}
	}
	IEnumerator WaitAttackAnim()
	{
		// Waits for the length of the Player's attack clip, so the success panel appears once the
		// attack has played.
		yield return new WaitForSeconds(Player.animation["attack"].length);
		GameObject.Find ("HudCamera").audio.Stop ();
		if(onetimeSound == true){
			onetimeSound = false;
			if(StaticVariables.soundsEnabled == true){
			GameObject.Find ("LevelSuccess").audio.Play ();
			}
		}
		ObjSuccess.SetActive(true);
	}
	void WaitForDeathAnim()
	{
		
		GameObject.Find ("HudCamera").audio.Stop ();
		if(onetimeSound == true){
			onetimeSound = false;
			if(StaticVariables.soundsEnabled == true){
			GameObject.Find ("LevelFail").audio.Play ();
			}
		}
		// Freezes gameplay. The game-over buttons set timeScale back to 1.
		Time.timeScale = 0;
		ObjFail.SetActive(true);
	}
	/// <summary>
	/// Gives minutes and seconds only: 125.7 becomes 02:05. Minutes are not capped, so 3700 s shows
	/// 61:40.
	/// </summary>
	string ToHoursMinutesSeconds(float seconds)
	{
	
		float delta = seconds % 60.0f;  
		int mins = ((int) seconds) / 60;  
		
		string seperator = ":";  
		
		return (ToDualDigit(mins) + seperator+ ToDualDigit((int) delta));  
	}
	/// <summary>
	/// Builds a wordier form. For example, 125 gives "02 Min, 05 Sec", while 120 falls back to the
	/// minutes-only wording because its seconds read 00.
	/// </summary>
	string ToMinutesSeconds(float seconds)
	{
		
		float delta = seconds % 60.0f;  
		int mins = ((int) seconds) / 60;  
		
		if(!ToDualDigit((int) delta).Equals("00"))  
		return (ToDualDigit(mins) + " Min, "+ ToDualDigit((int) delta)+ " Sec");  
		else
		return (ToDualDigit(mins) + " Mintues");  

	}
	/// <summary>
	/// Pads values below 10 with one leading zero: 7 becomes 07, and 42 stays 42.
	/// </summary>
	string ToDualDigit(int value)  
	{  
		if (value < 10)  
			return "0" + value;  
		return string.Empty + value;  
	} 
}
