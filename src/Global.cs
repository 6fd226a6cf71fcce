/*
 * Loads the settings once, on the first GetValue, and answers every later lookup from that
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings read from the key=value lines of Resources/Global.txt.
/// </summary>
public static class Global
{
	private static Dictionary<string, string> _values;

	public static string GetValue(string key)
	{
		if (_values == null)
		{
			_values = new Dictionary<string, string>();
			foreach (string line in Resources.Load<TextAsset>("Global").text.Split('\n'))
			{
				// Only the first '=' splits, so "a=b=c" gives key a and value "b=c".
				int i = line.IndexOf('=');
				if (i > 0)
				{
					_values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
				}
			}
		}
		string value;
		_values.TryGetValue(key, out value);
		return value;
	}
}
