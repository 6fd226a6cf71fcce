using System.Collections;
using UnityEngine;

/// <summary>
/// Plays its clip on the AudioSource of its object, as music or sound; it stays silent while
/// AudioManager has its type switched off.
/// </summary>
public class AudioSourceAgent : MonoBehaviour
{
	public enum PlayMode
	{
		Once,
		Loop,
	}

	public bool playOnEnable;
	public AudioManager.AudioType audioType;
	public PlayMode mode;
	public float fadeTime;
	public AudioClip clip;
	public float volume = 1;

	AudioSource _AudioSource;
	Coroutine _Fade;

	public AudioSource AudioSource { get { return _AudioSource; } }

	void Awake()
	{
		_AudioSource = GetComponent<AudioSource>();
		if (_AudioSource == null)
		{
			_AudioSource = gameObject.AddComponent<AudioSource>();
		}
		fruit.audioManager.agents.Add(this);
	}

	void OnEnable()
	{
		if (playOnEnable)
		{
			Play();
		}
	}

	public void OnDestroy()
	{
		if (fruit.audioManager)
		{
			fruit.audioManager.agents.Remove(this);
		}
	}

	public void Play()
	{
		if (_Fade != null)
		{
			StopCoroutine(_Fade);
			_Fade = null;
		}
		if (fruit.audioManager.IsOn(audioType))
		{
			_AudioSource.clip = clip;
			_AudioSource.loop = mode == PlayMode.Loop;
			_AudioSource.volume = volume;
			_AudioSource.Play();
		}
	}

	/// <summary>
	/// Fades out over fadeTime seconds, then stops.
	/// </summary>
	public void Stop()
	{
		if (fadeTime > 0 && _AudioSource.isPlaying)
		{
			if (_Fade == null)
			{
				_Fade = StartCoroutine(FadeOut());
			}
		}
		else
		{
			_AudioSource.Stop();
		}
	}

	IEnumerator FadeOut()
	{
		for (float t = 0; t < fadeTime; t += Time.deltaTime)
		{
			_AudioSource.volume = volume * (1 - t / fadeTime);
			yield return null;
		}
		_AudioSource.Stop();
		_Fade = null;
	}

	/// <summary>
	/// Off stops the agent's sound of that type; on starts it again if it plays on enable.
	/// </summary>
	public void OnSwitchChanged(AudioManager.AudioType type, bool on)
	{
		if (type != audioType)
		{
			return;
		}
		if (!on)
		{
			Stop();
		}
		else if (playOnEnable)
		{
			Play();
		}
	}
}
