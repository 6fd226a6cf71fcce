using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game's classes.
/// </summary>
public static class Utils
{
	public static string deviceUniqueIdentifier
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>
	/// The lower-case hex MD5 of the string's UTF-8 bytes.
	/// </summary>
	public static string md5(string str)
	{
		return System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(str))).ToLowerInvariant();
	}

	/// <summary>
	/// A mono clip from 16-bit little-endian PCM recorded at 8000 Hz.
	/// </summary>
	public static AudioClip CreateAudioClipByPcm(byte[] pcm)
	{
		float[] samples = new float[pcm.Length / 2];
		for (int i = 0; i < samples.Length; i++)
		{
			samples[i] = (short)(pcm[2 * i] | pcm[2 * i + 1] << 8) / 32768f;
		}
		AudioClip clip = AudioClip.Create("voice", samples.Length, 1, 8000, false);
		clip.SetData(samples, 0);
		return clip;
	}

	/// <summary>
	/// The folder of the downloaded-image cache, ending with a slash.
	/// </summary>
	public static string ImagePath()
	{
		return Application.persistentDataPath + "/image/";
	}

	/// <summary>
	/// The prefix that turns a local path into a URL WWW can load.
	/// </summary>
	public static string platformPathHead()
	{
		return "file://";
	}

	/// <summary>
	/// The width in pixels of one character of the text's font size, as the text's layout gives it.
	/// </summary>
	public static int GetCharacterWidth(UnityEngine.UI.Text text)
	{
		TextGenerationSettings settings = new TextGenerationSettings();
		settings.fontSize = text.fontSize;
		return (int)new TextGenerator().GetPreferredWidth(".", settings);
	}
}
