/*
 * Turns attack input, meaning a touch release on AttackButton or the space key, into an attack:
 * sound 0, a WhiteSmoke effect at HuntPos and the player's "attack" animation. In Level2 through
 * Level7, attacks are rate-limited by isAttackDelay, which AttackDelay sets again half a second
 * later. In Level1, the attack instead starts a slowed sequence: Controls and Bars hide, Skip
 * appears and time runs at half speed. Either Normalizing, once the attack clip ends, or
 * SkipUpClickListener restores normal play. Update looks up Player and HuntPos by tag every frame,
 * so those fields follow the objects currently tagged.
 */
using UnityEngine;
using System.Collections;

public class AttackButtonScript : MonoBehaviour {
    public GameObject MainCamera;
    public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Player;
    public GameObject Bars;
	
	AudioScript mAudioScript;
	/// <summary>
	/// True while a new attack may start; it is cleared when an attack begins and set again by
	/// AttackDelay 0.5 s later.
	/// </summary>
	bool isAttackDelay = true;
    bool isjumpedAttack =false;
	float speed = 15.0f;
	public GameObject Skip;
	public GameObject HuntPos;
	
	private CharacterController controller;
       
	void Start () {
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript>();
		if(AttackButton!=null){
			
			AttackButton.GetComponent<DialogButton>().TouchDown_Click_Event += AttackButtonClickListener;
			AttackButton.GetComponent<DialogButton>().TouchUp_Click_Event += AttackButtonUpClickListener;
	
		}
        if (Skip != null){
			
               Skip.GetComponent<DialogButton>().TouchDown_Click_Event += SkipClickListener;
               Skip.GetComponent<DialogButton>().TouchUp_Click_Event += SkipUpClickListener;

        }

	}

    void AttackButtonClickListener(GameObject sender)
    {
    	
    }
    void AttackButtonUpClickListener(GameObject sender)
    {

		// Level2 to Level7 share the cooldown path, so a second release within 0.5 s of the last
		// attack is ignored.
		if(Application.loadedLevelName=="Level3" || Application.loadedLevelName=="Level4" || Application.loadedLevelName=="Level5" || Application.loadedLevelName=="Level6" || Application.loadedLevelName=="Level7" || Application.loadedLevelName=="Level2")
		{
			if(isAttackDelay){
				isAttackDelay = false;
				mAudioScript.playMusic(0);
				GameObject obj=(GameObject)Instantiate(Resources.Load("WhiteSmoke"), HuntPos.transform.position, HuntPos.transform.rotation);
				Destroy(obj, 2f);
				Player.animation.Play("attack");
				Invoke ("AttackDelay",0.5f);
				
			}
		}

		if(Application.loadedLevelName=="Level1"){
			StaticVariables.CrocodileHealth = false;
			Skip.SetActive(true);
			StaticVariables.TigerAttack = true;
			// Half-speed time slows the Level1 attack; Normalizing or SkipUpClickListener set it
			// back to 1.
			Time.timeScale = 0.5f;
			GameObject obj=(GameObject)Instantiate(Resources.Load("WhiteSmoke"), HuntPos.transform.position, HuntPos.transform.rotation);
			Destroy(obj, 2f);
			Controls.SetActive(false);
	        Bars.SetActive(false);
		    mAudioScript.playMusic(0);
			Player.animation.Play("attack");
			StartCoroutine(Normalizing());
		}



        
    }
	
	void AttackDelay(){
		
		isAttackDelay = true;
	}

    void SkipClickListener(GameObject sender)
    {
    	
    }

    void SkipUpClickListener(GameObject sender)
    {
       mAudioScript.stopWalkingSound();
       Skip.SetActive(false);
       Time.timeScale = 1.0f;
       MainCamera.GetComponent<SmoothFollowCSharp>().enabled = true;
       Controls.SetActive(true);
       Bars.SetActive(true);
	   Player.animation.Play("idle");
    }

    IEnumerator Normalizing(){
	      // WaitForSeconds counts scaled time, so at timeScale 0.5 an attack clip 1 s long takes
	      // about 2 real seconds before the scene is restored.
	      yield return new WaitForSeconds(Player.animation["attack"].length);
          isjumpedAttack = false;
          Skip.SetActive(false);
          Time.timeScale = 1.0f;
          MainCamera.GetComponent<SmoothFollowCSharp>().enabled = true;
          Controls.SetActive(true);
          Bars.SetActive(true);
		  Player.animation.Play("idle");
    }
    void Update(){
		// Looked up again each frame so the attack code uses whichever objects carry these tags
		// now.
		Player = GameObject.FindWithTag ("Player");
		HuntPos = GameObject.FindWithTag ("HuntPos");
		if(Input.GetKeyDown("space")){
			
		if(Application.loadedLevelName=="Level3" || Application.loadedLevelName=="Level4" || Application.loadedLevelName=="Level5" || Application.loadedLevelName=="Level6" || Application.loadedLevelName=="Level7" || Application.loadedLevelName=="Level2")
			{
				if(isAttackDelay){
					isAttackDelay = false;
					mAudioScript.playMusic(0);
					GameObject obj=(GameObject)Instantiate(Resources.Load("WhiteSmoke"), HuntPos.transform.position, HuntPos.transform.rotation);
					// The keyboard path keeps its smoke for 3 s, where the button path keeps it
					// for 2 s.
					Destroy(obj, 3f);
					Player.animation.Play("attack");
					Invoke ("AttackDelay",0.5f);
				
				}
			}

			// Unlike the button path, this path spawns no smoke and sets isjumpedAttack.
			if(Application.loadedLevelName=="Level1"){
				mAudioScript.playMusic(0);
				isjumpedAttack = true;
				StaticVariables.CrocodileHealth = false;
				Skip.SetActive(true);
				Controls.SetActive(false);
				StaticVariables.TigerAttack = true;
				Time.timeScale = 0.5f;
				Bars.SetActive(false);
				Player.animation.Play("attack");
			    StartCoroutine(Normalizing());
		    }


            

        }
    }
}
