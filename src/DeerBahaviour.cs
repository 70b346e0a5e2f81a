/*
 * Makes a deer flee and die. When the player is 5 to 20 units away, it runs toward a random
 * DeerPos waypoint through its NavMeshAgent. Once the agent has arrived and stopped, it plays idle
 * and may flee again. Entering its trigger arms isDeerDeath. If the player's attack clip plays
 * while it is armed, the deer snaps to DeerHunt, its agent is disabled, and InitializeDeath
 * switches to the side camera, counts the kill and destroys the deer after 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class DeerBahaviour : MonoBehaviour {
	public Transform[] DeerPos;
	public Transform DeerHunt;
	public GameObject Source;
	private int i;
	public GameObject MainCamera;
	public GameObject Controls;
	public GameObject AttackButton;
	public GameObject Bars;
	public GameObject SideCamera;
	private int Score;
	public NavMeshAgent mNavMeshAgent;
	private bool  isDeerDeath;
	private bool oneIndex;
	private bool isNavMesh;
	public bool isDeerRun;
	private AudioScript mAudioScript;

	void Start () {
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
	}

	void Update () {
		float Dist=Vector3.Distance(Source.transform.position, gameObject.transform.position);
		// Within 2 units during a tiger attack, the agent is stopped and disabled. isNavMesh then
		// keeps the arrival check below from querying the disabled agent.
		if(Dist<=2 && StaticVariables.TigerAttack){
			gameObject.GetComponent<NavMeshAgent>().acceleration=0;
			gameObject.GetComponent<NavMeshAgent>().speed=0;
			isNavMesh=true;
			gameObject.GetComponent<NavMeshAgent>().enabled=false;
		}
		if(Dist<20&&Dist>=5){
			isDeerRun=true;
		}
		// oneIndex is only set by the arrival check below, so a new waypoint is chosen only once
		// the agent is standing at its last destination.
		if(isDeerRun && oneIndex){
			oneIndex=false;
			// The int overload excludes its upper bound, so i is 0 to 8 and DeerPos needs at least
			// nine entries.
			i=Random.Range(0,9);
			gameObject.animation.Play("run");
			iTween.LookTo(gameObject, DeerPos[i].position, 2);
			gameObject.GetComponent<NavMeshAgent>().destination = DeerPos[i].position;
			isDeerRun=false;
		}

		if(Source.animation.IsPlaying("attack") && isDeerDeath){
			isDeerDeath=false;
			gameObject.transform.position=DeerHunt.transform.position;
			isDeerRun=false;
			gameObject.GetComponent<NavMeshAgent>().acceleration=0;
			gameObject.GetComponent<NavMeshAgent>().speed=0;
			isNavMesh=true;
			gameObject.GetComponent<NavMeshAgent>().enabled=false;
			InitializeDeath();
		}
		if(!isNavMesh){
			// Arrival means no path is still being computed, the agent is within its stopping
			// distance, and it either has no path or has come to rest.
			if (!mNavMeshAgent.pathPending && mNavMeshAgent.remainingDistance <= mNavMeshAgent.stoppingDistance) {
				if (!mNavMeshAgent.hasPath || mNavMeshAgent.velocity.sqrMagnitude == 0f){
					oneIndex=true;
					gameObject.animation.Play("idle");
				}
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		if(other.collider.tag=="Player"){
			isDeerDeath=true;
			// Disabling this box collider stops further trigger events from it, so the kill can be
			// armed only once.
			gameObject.GetComponent<BoxCollider>().enabled=false;

		}
	}

	void OnTriggerExit (Collider other) {
		if(other.collider.tag=="Player"){
			isDeerDeath=false;
		}
	}

	void InitializeDeath () {
		Handheld.Vibrate();
		mAudioScript.playMusic(11);
		MainCamera.SetActive(false);
		SideCamera.SetActive(true);
		StaticVariables.NoofAnimalsDied++;
		gameObject.animation.Play("death");
		StartCoroutine(Normalizing());
		
		Destroy(gameObject, 5f);

	}

	/// <summary>
	/// Restores the main camera, controls and the player's idle clip once the player's attack clip
	/// length has passed.
	/// </summary>
	IEnumerator Normalizing () {
		yield return new WaitForSeconds(Source.animation["attack"].length);
		MainCamera.SetActive(true);
		SideCamera.SetActive(false);
		Time.timeScale=1;
		MainCamera.SetActive(true);
		Bars.SetActive(true);
		Controls.SetActive(true);

		Source.animation.Play("idle");

	}
}
