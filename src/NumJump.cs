using System.Collections;
using UnityEngine;

/// <summary>
/// Counts a text from one number to another, formatted by Lua's numFormat.
/// </summary>
public static class NumJump
{
	public static IEnumerator Jump(UIText text, int from, int to, bool unformat, float duration)
	{
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			text.text = LuaFun.numFormat.Call(from + (int)((to - from) * t / duration), unformat)[0].ToString();
			yield return null;
		}
		text.text = LuaFun.numFormat.Call(to, unformat)[0].ToString();
	}
}
