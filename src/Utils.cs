using UnityEngine;

/// <summary>
/// Scales lengths given for the 960x640 reference screen to the current screen.
/// </summary>
public class Utils {
	public static float getX(float x){
		return x * Screen.width / 960.0f;
	}
	public static float getY(float y){
		return y * Screen.height / 640.0f;
	}
}
