using UnityEngine;

/// <summary>
/// Handles the win dialog's Next button. Touch-down plays the click sound. Touch-up clears the
/// shared StaticVariables run state and leaves the level: from Level7 it returns to the main menu
/// scene, and from any other level it goes to LevelSelection.
/// </summary>
public class GamewinMenuButtons : MonoBehaviour {

	public GameObject Controls;
	public GameObject Next;
	private GameObject btnClick;

    private AudioScript mAudioScript;
	void Start () {
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		if(Next!=null)
		{
			Next.GetComponent<DialogButton>().TouchDown_Click_Event+=NextClickListener;
			Next.GetComponent<DialogButton>().TouchUp_Click_Event+=NextUpClickListener;
		}

	}
	private void NextClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
		
	}
	
	private void NextUpClickListener(GameObject sender)
	{
		MainScript.isGameWin=false;
		// Both branches do the same reset, because static values outlive the scene load. Only the
		// destination scene differs.
		if(Application.loadedLevelName =="Level7"){
		StaticVariables.NoofAnimalsDied=0;
		StaticVariables.isObjectiveSuccess = false;
		StaticVariables.isGameOver = false;
		StaticVariables.resetValues();  
		Application.LoadLevel("MainMenuScene");
		}
		else
		{
		StaticVariables.NoofAnimalsDied=0;
		StaticVariables.isObjectiveSuccess = false;
		StaticVariables.isGameOver = false;
		StaticVariables.resetValues();
		Application.LoadLevel("LevelSelection");
		}
	}
}
