/*
 * Drives a crocodile enemy each frame from its distance to the object tagged "Player". Within 50
 * units it chases a hunt point. Within 10 units it bites, with a 4-second cooldown, and while its
 * attack clip plays it drains 10 from the shared player health at most once per 5 seconds. Trigger
 * callbacks arm canTakeHit while the player is inside, and a player "attack" clip that plays while
 * armed takes 100 from its 200 health and shrinks the Red bar. On the hit that reaches zero,
 * InitializeDeath slows time and swaps HUD objects, and Normalizing restores them after the
 * player's attack clip length.
 */
using UnityEngine;
using System.Collections;

public class CrocodileBehaviour : MonoBehaviour {
	public Transform EnemyHuntPos;
	public GameObject Source;
	/// <summary>
	/// Gates OnTriggerStay so it re-arms canTakeHit at most once per 5 seconds; AgainAttack resets
	/// it.
	/// </summary>
	private bool oneTimeAttack=true;
	private bool isBite=true;
	private bool canTakeHit;
	private bool isChasing;
	private bool oneDeath=true;
	private bool waitingHealth=true;
	public GameObject Red;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	public GameObject Skip;
	private bool DeathTrue;
	private AudioScript mAudioScript;

	void Start () {
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
	}

	void BiteAgain () {
		isBite=true;
	}

	/// <summary>
	/// Two hits kill: 200 becomes 100, giving a bar scale of 0.5, and 100 becomes 0, which starts
	/// the death sequence.
	/// </summary>
	float Health=200.0f;
	void Update () {
		// The player is looked up again every frame, so Source always refers to the object
		// currently tagged "Player".
		Source=GameObject.FindWithTag("Player");
		float Dist=Vector3.Distance(Source.transform.position, gameObject.transform.position);
		if(Dist<50)
		{
			isChasing=true;
		}
		else{
			isChasing=false;
		}
		// isBite is cleared here and only BiteAgain, 4 seconds later, sets it back. The sound
		// still plays after death; only the attack clip is held back by DeathTrue.
		if(Dist<=10 && isBite){
			isBite=false;
			mAudioScript.playMusic(1);
			if(!DeathTrue){
				gameObject.animation.Play("attack");
			}
			Invoke("BiteAgain",4);
		}
		if(Dist>10 && Dist<50){
			gameObject.animation.Play("run");
		}
		if(isChasing){
			gameObject.GetComponent<NavMeshAgent>().destination = EnemyHuntPos.position;
		}
		// Clearing canTakeHit means one arming counts as one hit, however many frames the player's
		// attack clip plays.
		if(Source.animation.IsPlaying("attack")&& canTakeHit){
			canTakeHit=false;
			Health=Health-100;
			float f=Health/200.0f;
			// f goes negative only if a hit lands after health was already clamped to zero: 0 -
			// 100 gives -0.5, and the bar is then hidden.
			if(f<0.0f){
				Red.SetActive(false);
			}
			Red.transform.localScale=new Vector3(f,0.5f,0.5f);
			isBite=false;
			if(Health<=0){
				isBite=false;
				DeathTrue=true;
				Health=0.0f;
				// oneDeath makes InitializeDeath run once, even if more hits land in the 2 seconds
				// before the object is destroyed.
				if(oneDeath){
					oneDeath=false;
					gameObject.animation.Play("death");
					InitializeDeath();
				}
			}
		}
		// waitingHealth limits the drain to once per 5 seconds; otherwise the player would lose 10
		// every frame the attack clip plays.
		if(gameObject.animation.IsPlaying("attack") && waitingHealth){
			Invoke("WaitForTrue",5.0f);
			waitingHealth=false;
			StaticVariables.mHealth-=10;
			GameObject.Find("red").GetComponent<HealthBarManager>().SendMessage("HealthManager");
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
	/// Re-arms canTakeHit every 5 seconds while the player stays inside, so repeated attacks keep
	/// registering without leaving and re-entering.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if(other.collider.tag=="Player" && oneTimeAttack){
			oneTimeAttack=false;
			canTakeHit=true;
			Invoke("AgainAttack",5f);
		}
	}

	void AgainAttack () {
		oneTimeAttack=true;
	}
	
	void OnTriggerExit (Collider other) {
		if(other.collider.tag=="Player"){
			canTakeHit=false;
			gameObject.animation.Play("idle");
		}
	}

	void InitializeDeath () {
		Handheld.Vibrate();
		// WaitForSeconds in Normalizing runs on scaled time, so at 0.5 the slow motion lasts twice
		// the clip length in real time.
		Time.timeScale=0.5f;
		Controls.SetActive(false);
		Bars.SetActive(false);
		Skip.SetActive(true);
		AttackButton.SetActive(false);
		Source.animation.Play("attack");
		StaticVariables.isDeathAppear=true;
		StaticVariables.NoofAnimalsDied++;
		gameObject.animation.Play("death");
		StartCoroutine(Normalizing());
		Destroy(gameObject, 2.0f);
		StaticVariables.CrocodileHealth=false;
	}

	IEnumerator Normalizing () {
		// Waits for the length of the player's "attack" clip before restoring normal speed and the
		// HUD.
		yield return new WaitForSeconds(Source.animation["attack"].length);
		StaticVariables.isDeathAppear=false;
		Time.timeScale=1;
		Skip.SetActive(false);
		Bars.SetActive(true);
		Controls.SetActive(true);
		Source.animation.Play("idle");
	}
}
