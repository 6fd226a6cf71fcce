// The engine's part: builds the boot scene and runs the player loop.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
	const float FrameTime = 1f / 30;

	// Arguments: [LUA_FILE] [--seconds N]. Without --seconds it runs until stopped (Ctrl+C).
	public static int Main(string[] args)
	{
		double seconds = double.PositiveInfinity;
		int at = Array.IndexOf(args, "--seconds");
		if (at >= 0) seconds = double.Parse(args[at + 1], System.Globalization.CultureInfo.InvariantCulture);
		string luaFile = args.Length > 0 && !args[0].StartsWith("--") ? args[0] : null;
		Boot.Scene(luaFile);
		bool stop = false;
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop = true; };
		var clock = Stopwatch.StartNew();
		for (long frame = 1; !stop && frame <= Math.Round(seconds / FrameTime); frame++)
		{
			EngineLoop.RunFrame(FrameTime);
			double wait = frame * FrameTime - clock.Elapsed.TotalSeconds;
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
		}
		return 0;
	}
}
