using UnityEngine;

public class HealthBarManager : MonoBehaviour {

	float health = 1.0f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	void HealthManager()
	{
		
		// Maps health onto bar width; 5000 is full, so 2500 gives a 0.5 scale.
		health =(StaticVariables.mHealth/5000.0f);
		
		transform.localScale = new Vector3(health,0.05f,0.05f);
	}
}
