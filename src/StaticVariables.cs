using UnityEngine;

/// <summary>
/// Game state shared between scenes; statics keep their values across scene loads.
/// </summary>
public class StaticVariables {
	public static bool soundsEnabled = true;
	public static int SnakeID = 1;
	// 5000 is a full health bar (HealthBarManager).
	public static float mHealth = 5000;
	public static int NoofAnimalsDied;
	public static int score;
	public static bool isObjectiveSuccess;
	public static bool isGameOver;
	public static bool isheartmove;
	public static bool isDeathAppear;
	public static bool TigerAttack;
	public static bool CrocodileHealth = true;
	public static bool istouch;
	public static bool game_Pause;

	/// <summary>
	/// Puts the level state back to its starting values; soundsEnabled and SnakeID are kept.
	/// </summary>
	public static void resetValues(){
		mHealth = 5000;
		NoofAnimalsDied = 0;
		score = 0;
		isObjectiveSuccess = false;
		isGameOver = false;
		isheartmove = false;
		isDeathAppear = false;
		TigerAttack = false;
		CrocodileHealth = true;
		istouch = false;
		game_Pause = false;
	}
}
