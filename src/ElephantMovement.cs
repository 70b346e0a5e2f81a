/*
 * Drives a chasing elephant that looks up the player, the side camera position and the HuntPos
 * target by tag every frame. Once the player comes within 20 units, the NavMeshAgent heads for the
 * hunt point. Within 5 units the elephant attacks with its head trail on, at most once per second
 * through BiteAgain. While the attack clip plays, it drains PlayerHealthDecrement from shared
 * player health at most once per 4 seconds. Player attack clips take HealthDecrement from its
 * health while canTakeHit is armed. At zero, InitializeDeath halves time, hides HUD controls and
 * shows Skip until Normalizing restores them.
 */
using UnityEngine;
using System.Collections;

public class ElephantMovement : MonoBehaviour {
	public Transform EnemyHuntPos;
	public GameObject Player;
	public GameObject Red;
	public GameObject CameraPos;
	public GameObject HeadTrail;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	public GameObject Skip;
	private bool oneTimeAttack=true;
	private bool isBite=true;
	private bool canTakeHit;
	private bool isChasing;
	private bool oneDeath=true;
	private bool waitingHealth=true;
	float Health=200.0f;
	private bool DeathTrue;
	private bool nowalk;
	private bool noidle=true;
	/// <summary>
	/// Both default to 0, so unless set in the inspector, hits do not lower either health.
	/// </summary>
	public float HealthDecrement=0;
	public float PlayerHealthDecrement=0;
	private AudioScript mAudioScript;

	void Start () {
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
	}

	void BiteAgain () {
		isBite=true;
		HeadTrail.GetComponent<TrailRenderer>().enabled=false;
	}

	void Update () {
		Player=GameObject.FindGameObjectWithTag("Player");
		CameraPos=GameObject.FindGameObjectWithTag("SideCameraPos");
		EnemyHuntPos=GameObject.FindWithTag("HuntPos").transform;
		float Dist=Vector3.Distance(Player.transform.position, gameObject.transform.position);
		// isChasing is never reset, so once the player comes within 20 units the chase lasts until
		// death.
		if(Dist<20){
			isChasing=true;
		}
		// The trail is switched on for each bite and switched off by BiteAgain one second later.
		if(Dist<=5 && isBite){
			isBite=false;
			nowalk=true;
			mAudioScript.playMusic(1);
			if(!DeathTrue){
				HeadTrail.GetComponent<TrailRenderer>().enabled=true;
				gameObject.animation.Play("attack");
			}
			Invoke("BiteAgain",1.0f);
	    }
		if(isChasing){
			gameObject.GetComponent<NavMeshAgent>().destination = EnemyHuntPos.position;
			// nowalk is set on the first bite and never cleared, so the run clip is replayed only
			// until the first bite.
			if(!nowalk){
				gameObject.animation.Play("run");
			}
			noidle=false;
		}
		if(Player.animation.IsPlaying("attack")&& canTakeHit){
			canTakeHit=false;
			Health=Health-HealthDecrement;
			print ("Health :  "+Health);
			// Dividing by 2000 makes the full bar 0.1 wide: with HealthDecrement 50, one hit
			// leaves 150 and a scale of 0.075.
			float f=Health/2000.0f;
			if(f<0.0f){
				Red.SetActive(false);
			}
			Red.transform.localScale=new Vector3(f,0.1f,0.1f);
			isBite=false;
			if(Health<=0){
				isBite=false;
				DeathTrue=true;
				Health=0.0f;
				// oneDeath keeps the death sequence to one run, even though later hits before
				// destruction also reach this branch.
				if(oneDeath){
					oneDeath=false;
					InitializeDeath();
				}
			}
		}
		if(gameObject.animation.IsPlaying("attack") && waitingHealth){
			Invoke("WaitForTrue",4.0f);
			waitingHealth=false;
			StaticVariables.mHealth-=PlayerHealthDecrement;
		}
	}

	void WaitForTrue () {
		waitingHealth=true;
	}

	void OnTriggerEnter (Collider other) {
		if(other.collider.tag=="Player"){
			canTakeHit=true;
		}
	}
	
	void OnTriggerStay (Collider other) {
		if(other.collider.tag=="Player" && oneTimeAttack){
			oneTimeAttack=false;
			canTakeHit=true;
			Invoke("AgainAttack",3f);
		}
	}
	
	void AgainAttack () {
		oneTimeAttack=true;
	}

	void OnTriggerExit (Collider other) {
		// After death, leaving the trigger must not replace the death clip with run.
		if(other.collider.tag=="Player" && !DeathTrue){
			canTakeHit=false;
			gameObject.animation.Play("run");
		}
	}
	
	void InitializeDeath () {
		Handheld.Vibrate();
		// Normalizing waits in scaled time, so at 0.5 the slow motion lasts twice the player's
		// attack clip in real time.
		Time.timeScale=0.5f;
		HeadTrail.GetComponent<TrailRenderer>().enabled=false;
		Controls.SetActive(false);
		Bars.SetActive(false);
		AttackButton.SetActive(false);
		Skip.SetActive(true);
		Player.animation.Play("attack");
		mAudioScript.playMusic(12);
		StaticVariables.isDeathAppear=true;
		StaticVariables.NoofAnimalsDied++;
		gameObject.animation.Play("death");
		StartCoroutine(Normalizing());
		Destroy(gameObject, 2.0f);
		StaticVariables.CrocodileHealth=false;
	}

	IEnumerator Normalizing () {
		yield return new WaitForSeconds(Player.animation["attack"].length);
		StaticVariables.isDeathAppear=false;
		Time.timeScale=1;
		Skip.SetActive(false);
		Bars.SetActive(true);
		Controls.SetActive(true);
		Player.animation.Play("idle");
	}
}
