/*
 * Boots the game with small Lua scripts and reads back through game.Call what Lua gets from the
 * localization tables, from a cubic Bezier's Lerp, and from a LuaDelegate component once C# calls
 * Execute.
 */
using UnityEngine;
using Xunit;

// Localization, Bezier and LuaDelegate as Lua reaches them.
public class MiscTests
{
	[Fact]
	public void LocalizationInitLoadsTheCurrentLanguagesTexts()
	{
		using (var game = new GameBoot(@"
Localization.currentLanguage = 'fr'
local ok = Localization.init()
function result() return ok, Localization.text(2), Localization.text_item(1), Localization.languageName('en') end"))
		{
			Assert.Equal(new object[] { 0L, "Annuler", "Or", "English" }, game.Call("result"));
		}
		// Localization keeps its loaded texts and chosen language in static state, so both are
		// reset after the game is disposed.
		Localization.destroy();
		Localization.currentLanguage = null;
	}

	[Fact]
	public void BezierLerpHalfwayGivesTheCurvesMidpoint()
	{
		using (var game = new GameBoot(@"
function mid()
	local p = Bezier.New({x=0,y=0,z=0}, {x=0,y=1,z=0}, {x=1,y=1,z=0}, {x=1,y=0,z=2}):Lerp(0.5)
	return p.x, p.y, p.z
end"))
		{
			// At t = 0.5 the cubic weights are 1/8, 3/8, 3/8 and 1/8, so x = 3/8 + 1/8 = 0.5, y =
			// 3/8 + 3/8 = 0.75 and z = 2/8 = 0.25.
			Assert.Equal(new object[] { 0.5, 0.75, 0.25 }, game.Call("mid"));
		}
	}

	[Fact]
	public void LuaDelegateCallsItsLuaFunctionWithItsParam()
	{
		using (var game = new GameBoot(@"
function bind(d) d.execute = function(p) got = p end d.param = 'tapped' end
function result() return got end"))
		{
			var d = new GameObject("Delegate").AddComponent<LuaDelegate>();
			game.Call("bind", d);
			d.Execute();
			Assert.Equal(new object[] { "tapped" }, game.Call("result"));
			Object.Destroy(d.gameObject);
		}
	}
}
