using UnityEngine;

/// <summary>
/// Wires the game-over dialog's main-menu and restart buttons. Start finds the shared AudioScript
/// and, for each button that is assigned, subscribes to its DialogButton touch-down and touch-up
/// events. Touch-down only plays the click sound, and touch-up does the actual work. Both touch-up
/// handlers set Time.timeScale back to 1 before loading a scene, because the pause and fail paths
/// set it to 0.
/// </summary>
public class GameoverMenuButtons : MonoBehaviour {
	private AudioScript mAudioScript;
	public GameObject MainMenuButton;
	public GameObject restart;
	public GameObject PauseObj;
	public GameObject Controls;
	private GameObject btnClick;
	// Use this for initialization
	void Start () {
		// Needs a scene object named HudCamera that carries an AudioScript, because the touch-down
		// handlers call it.
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		if(MainMenuButton!=null)
		{
			MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event+=MainMenuClickListener;
			MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event+=MainMenuUpClickListener;
		}
		if(restart != null)
		{
			restart.GetComponent<DialogButton>().TouchDown_Click_Event+=restartClickListener;
			restart.GetComponent<DialogButton>().TouchUp_Click_Event+=restartUpClickListener;
		}

	}
	private void MainMenuClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
		
	}
	
	private void MainMenuUpClickListener(GameObject sender)
	{
		Time.timeScale = 1;
		MainScript.isGameWin=false;
		PlayerPrefs.SetInt("ChartBoastPart",1);
		Application.LoadLevel("MainMenuScene");
	}
	private void restartClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
		
	}
	
	private void restartUpClickListener(GameObject sender)
	{
		Time.timeScale = 1;
		MainScript.isGameWin=false;
		// Static fields survive Application.LoadLevel. Clearing the kill count and game-over flag
		// and calling resetValues lets the reloaded scene start from fresh shared state.
		StaticVariables.NoofAnimalsDied=0;
		StaticVariables.isGameOver = false;
		StaticVariables.resetValues();
		PauseObj.SetActive(false);
		Controls.SetActive(false);
		// Reloads the current scene by its index.
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
