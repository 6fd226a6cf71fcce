using System.Collections.Generic;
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

	/// <summary>
	/// The live agents, told of each switch.
	/// </summary>
	public readonly List<AudioSourceAgent> agents = new List<AudioSourceAgent>();

	bool[] _Off = new bool[2];

	public bool IsOn(AudioType type)
	{
		return !_Off[(int)type];
	}

	public void Switch(AudioType type, bool on)
	{
		_Off[(int)type] = !on;
		foreach (AudioSourceAgent agent in agents.ToArray())
		{
			agent.OnSwitchChanged(type, on);
		}
	}
}
