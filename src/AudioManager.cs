using UnityEngine;

/// <summary>
/// The game's audio: music and sound effects are switched on and off by type.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public enum AudioType
	{
		Music,
		Sound,
	}
}
