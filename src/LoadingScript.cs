using UnityEngine;

/// <summary>
/// Splash scene that moves on to the main menu once the delay is up.
/// </summary>
public class LoadingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Holds the splash for 1.5 seconds before loading the menu.
		Invoke ("MainMenu",1.5f);
	}
	void MainMenu()
	{
		Application.LoadLevel ("MainMenuScene");   
	}
	
}
