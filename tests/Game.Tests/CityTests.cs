using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The city: its buildings, snow and input, and the timer and counters its UI hands to Lua.
public class CityTests
{
	[Fact]
	public void BuildingTimerCountsDownEachSecondUntilZero()
	{
		using (var game = new GameBoot(@"
calls = {}
function timeFormat(s) return string.format('%d left', s) end
function buildingSetTime(index, left, total) calls[#calls + 1] = index .. ':' .. left .. '/' .. total end
function start(mod) mod:SetTime(3, fruit.serverTime + 2, 4) end
function result() return table.concat(calls, ' ') end"))
		{
			BuildingTimeMod mod = new GameObject("time").AddComponent<BuildingTimeMod>();
			mod.timeLeftText = new GameObject("text").AddComponent<UIText>();
			mod.timeProgress = new GameObject("progress").AddComponent<UIProgress>();
			Image bar = mod.timeProgress.bar = new GameObject("bar").AddComponent<Image>();

			game.Call("start", mod);
			Assert.Equal(new object[] { "3:2/4" }, game.Call("result"));
			Assert.Equal(("2 left", 0.5f), (mod.timeLeftText.text, bar.fillAmount));
			GameBoot.Frames(6, 0.3f);
			Assert.Equal(new object[] { "3:2/4 3:1/4" }, game.Call("result"));
			Assert.Equal(("1 left", 0.75f), (mod.timeLeftText.text, bar.fillAmount));
			// At 0 the count stops.
			GameBoot.Frames(10, 0.3f);
			Assert.Equal(new object[] { "3:2/4 3:1/4 3:0/4" }, game.Call("result"));
			Assert.Equal(("0 left", 1f), (mod.timeLeftText.text, bar.fillAmount));
		}
	}

	[Fact]
	public void ResourceCounterShowsItsFirstNumberAtOnceThenCountsUp()
	{
		using (var game = new GameBoot(@"
function numFormat(num, unformat) return (unformat and '' or '#') .. num end
function set(mod, num) mod:Set(1, num, false, false) end"))
		{
			ResourceMod mod = new GameObject("ResourceMod").AddComponent<ResourceMod>();
			UIText text = mod.resText[1] = new GameObject("num").AddComponent<UIText>();

			game.Call("set", mod, 100);
			Assert.Equal("#100", text.text);
			game.Call("set", mod, 2100);
			Assert.Equal("#100", text.text);
			GameBoot.Frames(1, 0.2f);
			Assert.Equal("#1100", text.text);
			GameBoot.Frames(2, 0.2f);
			Assert.Equal("#2100", text.text);
		}
	}
}
