/*
 * Runs an elephant encounter that plays sound 13 on Start. Within 8 units the elephant faces the
 * player and keeps its tusk attack playing, draining 20 from the shared player health at most once
 * per 5 seconds. Player "attackNail" clips take 25 from its 100 health while canTakeHit is armed.
 * OnTriggerEnter arms it, and OnTriggerStay re-arms it every 3 seconds while the player stays
 * inside. DeathTrue, set on the fourth hit, blocks further hits, attacks and idle resets.
 * InitializeDeath plays sound 12, counts the kill and destroys the elephant after 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class ElephantBehavior1 : MonoBehaviour {
	public GameObject Source;
	public GameObject SideCamera;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	int Health=100;
	bool canTakeHit;
	bool oneTimeAttack=true;
	private bool waitingHealth=true;
	private AudioScript mAudioScript;
	private bool DeathTrue;

	void Start () {
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(13);
	}

	void Update () {
		float Dist=Vector3.Distance(Source.transform.position, gameObject.transform.position);
		// DeathTrue stops hits once dead; at 25 per hit, 100 health lasts four hits.
		if(Source.animation.IsPlaying("attackNail")&& canTakeHit && !DeathTrue){
			canTakeHit=false;
			Health=Health-25;
			if(Health<=0){
				DeathTrue=true;
				gameObject.animation.Play("death");
				InitializeDeath();
			}
		}
		if(Dist<8f){
			iTween.LookTo(gameObject, Source.transform.position, 2);
			if(!DeathTrue)
			gameObject.animation.Play("TuskComboAttack");
		}
		// The once-per-5-seconds gate matters because the attack clip is restarted every frame the
		// player is within 8 units.
		if(gameObject.animation.IsPlaying("TuskComboAttack") && waitingHealth){
			Invoke("WaitForTrue",5.0f);
			waitingHealth=false;
			StaticVariables.mHealth-=20;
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
	/// <summary>
	/// A player who stays inside with attackNail playing lands a hit every 3 seconds: 100 health is
	/// gone after the fourth hit.
	/// </summary>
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
		// Skipping this after death keeps the death clip from being replaced by idle.
		if(other.collider.tag=="Player" && !DeathTrue){
			gameObject.animation.Play("idle");
			canTakeHit=false;
		}
	}

	void InitializeDeath () {
		Handheld.Vibrate();
		StaticVariables.NoofAnimalsDied++;
		mAudioScript.playMusic(12);
		gameObject.animation.Play("death");
		print(gameObject.animation.IsPlaying("death"));
		StartCoroutine(Normalizing());
		Destroy(gameObject, 5f);

	}
	
	/// <summary>
	/// Waits for the player's attack clip length before returning control and the main camera.
	/// </summary>
	IEnumerator Normalizing () {
		yield return new WaitForSeconds(Source.animation["attack"].length);
		Time.timeScale=1;
		SideCamera.SetActive(false);
		MainCamera.SetActive(true);
		Bars.SetActive(true);
		Controls.SetActive(true);
		Source.animation.Play("idle");
	}
}
