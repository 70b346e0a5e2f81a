/// <summary>
/// Store settings of the Android build.
/// </summary>
public class AdNetworkID_Android {
	public const string PACKAGE_NAME = "com.landatro.snake.chase.attack.simulator";
	public const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=landatro";
}
