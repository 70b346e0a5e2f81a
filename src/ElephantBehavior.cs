/*
 * Runs an elephant that stays in place. Within 8 units it turns to the player and plays its tusk
 * attack, which drains 10 from the shared player health at most once per 5 seconds. While the
 * player is inside its trigger, a player "attackNail" clip takes 25 from its 100 health, once per
 * entry, so four entries with a hit kill it. Death spawns a Blood prefab, counts the kill and
 * destroys the elephant after 4 seconds. Normalizing restores the main camera and controls after
 * the player's attack clip length.
 */
using UnityEngine;
using System.Collections;

public class ElephantBehavior : MonoBehaviour {
	public GameObject Source;
	public GameObject SideCamera;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	int Health=100;
	bool canTakeHit;
	private bool waitingHealth=true;

	void Start () {
	
	}

	void Update () {
		float Dist=Vector3.Distance(Source.transform.position, gameObject.transform.position);
		// canTakeHit is re-armed only by OnTriggerEnter, so each hit needs the player to enter the
		// trigger again; the Health > 0 check stops hits after death.
		if(Source.animation.IsPlaying("attackNail")&& canTakeHit && Health>0){
			canTakeHit=false;
			Health=Health-25;
			if(Health<=0){
				Health=0;
				gameObject.animation.Play("death");
				InitializeDeath();
			}
		}
		// Within 8 units it turns to the player and, while alive, attacks every frame, which keeps
		// restarting the attack clip.
		if(Dist<8f){
			iTween.LookTo(gameObject, Source.transform.position, 2);
			if(Health>0)
			gameObject.animation.Play("TuskComboAttack");
		}
		// waitingHealth, reset by WaitForTrue after 5 seconds, keeps the drain from applying on
		// every frame the attack clip plays.
		if(gameObject.animation.IsPlaying("TuskComboAttack") && waitingHealth){
			Invoke("WaitForTrue",5.0f);
			waitingHealth=false;
			StaticVariables.mHealth-=10;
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

	void OnTriggerExit (Collider other) {
		if(other.collider.tag=="Player"){
			gameObject.animation.Play("idle");
			canTakeHit=false;
		}
	}

	void InitializeDeath () {
		Handheld.Vibrate();
		StaticVariables.NoofAnimalsDied++;
		// The Blood prefab is loaded from Resources at the elephant's pose and removed after 2
		// seconds.
		GameObject blood=(GameObject)Instantiate(Resources.Load("Blood"),gameObject.transform.position,gameObject.transform.rotation);
		Destroy(blood, 2);
		gameObject.animation.Play("death");
		StartCoroutine(Normalizing());
		Destroy(gameObject, 4f);

	}
	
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
