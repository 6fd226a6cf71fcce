using System.IO;
using UnityEngine;

/// <summary>
/// File access for C# and Lua. The data folder is the game's Resources folder, shipped with the
/// game; the streaming folder is persistentDataPath.
/// </summary>
public class FileUtil
{
	private static FileUtil _instance;

	public static FileUtil GetInstance()
	{
		if (_instance == null)
		{
			_instance = new FileUtil();
		}
		return _instance;
	}

	public static void DestroyInstance()
	{
		_instance = null;
	}

	public byte[] ReadStreamingFile(string fileName)
	{
		return ReadFile(Path.Combine(Application.persistentDataPath, fileName));
	}

	public byte[] GetDataFromFile(string fileName)
	{
		return ReadFile(Path.Combine(System.AppContext.BaseDirectory, "Resources", fileName));
	}

	public void WriteFile(string path, string content)
	{
		File.WriteAllText(path, content);
	}

	public bool IsFileExist(string path)
	{
		return File.Exists(path);
	}

	/// <summary>
	/// A missing file gives null.
	/// </summary>
	private byte[] ReadFile(string path)
	{
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}
}
