using UnityEngine;

/// <summary>
/// The game's locator: GameManager fills these at start, and C# and Lua reach the managers
/// through them.
/// </summary>
public class fruit
{
	public static GameObject manager;
	public static GameManager gameManager;
	public static MonoBehaviour networkManager;
	public static MonoBehaviour uiManager;
	public static AudioManager audioManager;
	public static ResourceManager resourceManager;
	public static ScenceManager scenceManager;
	public static MonoBehaviour nativeNotificationManager;
	public static PhotoManager photoManager;
	public static VoiceManager voiceManager;

	/// <summary>
	/// Server time in seconds; GameManager advances it as seconds pass.
	/// </summary>
	public static int serverTime;

	public static void Destroy()
	{
		manager = null;
		gameManager = null;
		networkManager = null;
		uiManager = null;
		audioManager = null;
		resourceManager = null;
		scenceManager = null;
		nativeNotificationManager = null;
		photoManager = null;
		voiceManager = null;
	}
}
