/*
 * Shows a heart button whenever the objects tagged Player and Player2, looked up every frame, are
 * within 8 units of each other. Pressing plays a click sound. Releasing turns the second player
 * toward the player, sets the shared isheartmove flag and shows the Heart objects, which then rise
 * each frame until their y reaches 7. While isheartmove is set, ObjectiveSuccessful is scheduled 7
 * seconds ahead; it hides the button and marks the objective successful.
 */
using UnityEngine;

public class FamilyScript : MonoBehaviour {
	public GameObject SecondPlayer;
	public GameObject Player;
	public GameObject HeartButton;
	private AudioScript mAudioScript;
	public GameObject[] Heart;
	private bool isHeartShow;

	void Start () {
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		// HeartButton must carry a DialogButton; its press and release events drive the two
		// listeners below.
		HeartButton.GetComponent<DialogButton>().TouchDown_Click_Event+=HeartButtonClickListener;
		HeartButton.GetComponent<DialogButton>().TouchUp_Click_Event+=HeartButtonUpClickListener;
	}

	void HeartButtonClickListener (GameObject Sender){
		mAudioScript.playButtonClickSound();
	}

	void HeartButtonUpClickListener (GameObject Sender){
		SecondPlayer.transform.LookAt(Player.transform);
		StaticVariables.isheartmove=true;
		isHeartShow=true;
		for(int i=0;i<Heart.Length;i++){
			Heart[i].SetActive(true);
		}
	}

	void Update () {
		Player=GameObject.FindWithTag("Player");
		SecondPlayer=GameObject.FindWithTag("Player2");
		float Dist=Vector3.Distance(Player.transform.position, SecondPlayer.transform.position);
		if(Dist<8){
			HeartButton.SetActive(true);
		}
		else{
			HeartButton.SetActive(false);
		}
		// The loop runs Heart.Length times, and each pass moves the first five hearts by index.
		// Five hearts therefore rise 0.05 per frame each, and the array needs at least five
		// entries.
		for(int i=0;i<Heart.Length;i++){
			if(Heart[0].transform.position.y<7 && isHeartShow){
				Heart[0].transform.Translate(0, 0.01f,0);
			}
			if(Heart[1].transform.position.y<7 && isHeartShow){
				Heart[1].transform.Translate(0, 0.01f,0);
			}
			if(Heart[2].transform.position.y<7 && isHeartShow){
				Heart[2].transform.Translate(0, 0.01f,0);
			}
			if(Heart[3].transform.position.y<7 && isHeartShow){
				Heart[3].transform.Translate(0, 0.01f,0);
			}
			if(Heart[4].transform.position.y<7 && isHeartShow){
				Heart[4].transform.Translate(0, 0.01f,0);
			}
		}
		// A new Invoke is queued on every frame the flag stays set; the first one fires 7 seconds
		// after the flag was raised.
		if(StaticVariables.isheartmove){
			Invoke("ObjectiveSuccessful", 7.0f);
		}
	}

	void ObjectiveSuccessful () {
		HeartButton.SetActive(false);
		StaticVariables.isObjectiveSuccess=true;
	}
}
