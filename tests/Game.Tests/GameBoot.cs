using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// Boots the game as the host does, with a Lua entry of the test's own, and runs its frames.
public sealed class GameBoot : IDisposable
{
	readonly GameObject _Root;
	readonly string _Entry = Path.Combine(Path.GetTempPath(), "entry-" + Guid.NewGuid().ToString("N") + ".lua");

	// The entry runs in the boot's first frame.
	public GameBoot(string lua)
	{
		File.WriteAllText(_Entry, lua);
		_Root = Boot.Scene(_Entry);
		Frames(1);
	}

	public static void Frames(int count, float delta = 1f / 30)
	{
		for (int i = 0; i < count; i++)
			EngineLoop.RunFrame(delta);
	}

	// Calls a global function of the entry and returns its results.
	public object[] Call(string name, params object[] args)
	{
		return fruit.gameManager.uluaMgr.GetLuaFunction(name).Call(args);
	}

	public void Dispose()
	{
		if (fruit.scenceManager.cityScence)
			UnityEngine.Object.Destroy(fruit.scenceManager.cityScence.gameObject);
		UnityEngine.Object.Destroy(_Root);
		Frames(1);
		File.Delete(_Entry);
	}
}

// A culture whose decimal separator is a comma, as on many players' devices; current until disposed.
public sealed class CommaDecimals : IDisposable
{
	readonly CultureInfo _Before = CultureInfo.CurrentCulture;

	public CommaDecimals()
	{
		var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
	}

	public void Dispose()
	{
		CultureInfo.CurrentCulture = _Before;
	}
}
