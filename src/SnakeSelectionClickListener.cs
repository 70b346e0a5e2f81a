using UnityEngine;

/// <summary>
/// Snake-select screen: the chosen snake starts a new game at level selection.
/// </summary>
public class SnakeSelectionClickListener : MonoBehaviour {

	public GameObject Snake1;
	public GameObject Snake2;
	public GameObject Snake3;
	private AudioScript mAudioScript;

	void Start() 
	{
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		Snake1.GetComponent<DialogButton>().TouchDown_Click_Event+=SnakeClickListener;
		Snake1.GetComponent<DialogButton>().TouchUp_Click_Event+=Snake1UpClickListener;

		Snake2.GetComponent<DialogButton>().TouchDown_Click_Event+=SnakeClickListener;
		Snake2.GetComponent<DialogButton>().TouchUp_Click_Event+=Snake2UpClickListener;

		Snake3.GetComponent<DialogButton>().TouchDown_Click_Event+=SnakeClickListener;
		Snake3.GetComponent<DialogButton>().TouchUp_Click_Event+=Snake3UpClickListener;
	}

	private void SnakeClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	private void Snake1UpClickListener(GameObject sender)
	{
		StartGame(1);
	}
	private void Snake2UpClickListener(GameObject sender)
	{
		StartGame(2);
	}
	private void Snake3UpClickListener(GameObject sender)
	{
		StartGame(3);
	}
	private void StartGame(int snakeID)
	{
		StaticVariables.SnakeID = snakeID;
		// A new game starts here, so what an earlier game left must not end the first level at once.
		StaticVariables.resetValues();
		Application.LoadLevel("LevelSelection");
	}
}
