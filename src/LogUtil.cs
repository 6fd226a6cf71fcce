using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game log: each line goes to the console and to game.log under persistentDataPath.
/// </summary>
public class LogUtil
{
	private static LogUtil _instance;

	public static LogUtil GetInstance()
	{
		if (_instance == null)
		{
			_instance = new LogUtil();
		}
		return _instance;
	}

	public void WriteGame(string msg)
	{
		string line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + msg;
		Console.WriteLine(line);
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "game.log"), line + Environment.NewLine);
	}
}
