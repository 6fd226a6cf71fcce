/*
 * Boots the game into the city with a Lua entry that records what the city passes to its callbacks
 * (building ids and transforms, selections, head collections), drives frames and pointer input,
 * then reads the records back through GameBoot.Call. GameBoot.Frames takes an explicit per-frame
 * delta, so one long frame stands in for seconds of play. The timer and resource-counter tests
 * build their components by hand on new GameObjects and give them Lua callbacks for formatting and
 * reporting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The city: its buildings, snow and input, and the timer and counters its UI hands to Lua.
public class CityTests
{
	// Enters the city; Lua keeps what the city hands it.
	const string CityEntry = @"
seen = {}
function buildingSetTransfrom(id, transform) seen[#seen + 1] = id seen[#seen + 1] = transform end
function buildingSelect(transform) selected = transform end
function buildingHeadAction(index) seen[#seen + 1] = 'head' .. index end
fruit.scenceManager:Change('city')
function result() return table.unpack(seen) end
function selection() return selected end";

	// One frame with the pointer at the screen's centre plus offset pixels.
	static void Pointer(float offset, bool down)
	{
		Input.SetPointer(new Vector3(Screen.width / 2 + offset, Screen.height / 2, 0), down);
		// The frame runs right after the pointer is set, so a press followed by a release over two
		// calls gives the city one down frame and then one up frame.
		GameBoot.Frames(1);
	}

	[Fact]
	public void CityStartHandsEachBuildingsIdAndTransformToLua()
	{
		using (var game = new GameBoot(CityEntry))
		{
			Transform list = fruit.scenceManager.cityScence.buildingList;
			// Lua integers come back as long, and the ids 1, 2, 3 pair with the list's children in
			// order, so each building reports its own id and transform once on Start.
			Assert.Equal(new object[] { 1L, list.GetChild(0), 2L, list.GetChild(1), 3L, list.GetChild(2) }, game.Call("result"));
		}
	}

	[Fact]
	public void SnowFallsForItsDurationAfterEachInterval()
	{
		using (var game = new GameBoot(CityEntry))
		{
			City city = fruit.scenceManager.cityScence;
			ParticleSystem[] snow = city.snow.GetComponentsInChildren<ParticleSystem>();
			Assert.Equal(2, snow.Length);
			// One long frame moves time to snowInterval - 1 seconds, just short of the interval.
			// The later frames bring it to interval + 1 (falling), then interval + 1 +
			// snowDuration (stopped), then 2 * interval + 1 + snowDuration (falling again).
			GameBoot.Frames(1, city.snowInterval - 1);
			Assert.All(snow, p => Assert.False(p.isPlaying));
			GameBoot.Frames(1, 2);
			Assert.All(snow, p => Assert.True(p.isPlaying));
			GameBoot.Frames(1, city.snowDuration);
			Assert.All(snow, p => Assert.False(p.isPlaying));
			GameBoot.Frames(1, city.snowInterval);
			Assert.All(snow, p => Assert.True(p.isPlaying));
		}
	}

	[Fact]
	public void AClickOnABuildingsChildSelectsTheBuildingAndOneOnTheGroundDeselects()
	{
		using (var game = new GameBoot(CityEntry))
		{
			City city = fruit.scenceManager.cityScence;
			Transform building = city.buildingList.GetChild(1);
			// Moving the camera onto the building puts it under the screen centre, where
			// Pointer(0, ...) presses.
			city.camera.transform.position = building.position;
			Pointer(0, true);
			Pointer(0, false);
			Assert.Same(building, game.Call("selection")[0]);
			// Below the buildings lies open ground.
			city.camera.transform.position = new Vector3(0, -2, 0);
			Pointer(0, true);
			Pointer(0, false);
			// A click on open ground hands nil to buildingSelect, which comes back as a single
			// null result.
			Assert.Equal(new object[] { null }, game.Call("selection"));
		}
	}

	[Fact]
	public void APressOrADragOnAGainHeadCollectsIt()
	{
		using (var game = new GameBoot(CityEntry))
		{
			City city = fruit.scenceManager.cityScence;
			Transform building = city.buildingList.GetChild(0);
			city.camera.transform.position = building.FindChild("Head").position;
			// The press collects; the release is a click, on a child of the building.
			Pointer(0, true);
			Pointer(0, false);
			// Pressed on the next building, then dragged onto the head: no click there.
			Pointer(200, true);
			Pointer(0, true);
			Pointer(0, false);
			// The first six entries are the three buildings' id and transform pairs from Start;
			// the two after them are the press on the head and the drag onto it, both for building
			// 1.
			Assert.Equal(new object[] { "head1", "head1" }, game.Call("result")[6..]);
			// The drag's release gives no click, so the selection made by the first click on the
			// head stays.
			Assert.Same(building, game.Call("selection")[0]);
		}
	}

	[Fact]
	public void BuildingTimerCountsDownEachSecondUntilZero()
	{
		using (var game = new GameBoot(@"
calls = {}
function timeFormat(s) return string.format('%d left', s) end
function buildingSetTime(index, left, total) calls[#calls + 1] = index .. ':' .. left .. '/' .. total end
function start(mod) mod:SetTime(3, fruit.serverTime + 2, 4) end
function stop(mod) mod:SetTime(3, 0, 0) end
function result() return table.concat(calls, ' ') end"))
		{
			// The timer's text, progress and bar are wired by hand, as a prefab would hold them.
			BuildingTimeMod mod = new GameObject("time").AddComponent<BuildingTimeMod>();
			mod.timeLeftText = new GameObject("text").AddComponent<UIText>();
			mod.timeProgress = new GameObject("progress").AddComponent<UIProgress>();
			Image bar = mod.timeProgress.bar = new GameObject("bar").AddComponent<Image>();

			// The end is 2 s after serverTime with a total of 4, so 2 is left and the bar is
			// filled (4 - 2) / 4 = 0.5.
			game.Call("start", mod);
			Assert.Equal(new object[] { "3:2/4" }, game.Call("result"));
			Assert.Equal(("2 left", 0.5f), (mod.timeLeftText.text, bar.fillAmount));
			// Six frames of 0.3 s make 1.8 s: one whole-second tick, leaving 1 and filling (4 - 1)
			// / 4 = 0.75.
			GameBoot.Frames(6, 0.3f);
			Assert.Equal(new object[] { "3:2/4 3:1/4" }, game.Call("result"));
			Assert.Equal(("1 left", 0.75f), (mod.timeLeftText.text, bar.fillAmount));
			// At 0 the count stops.
			GameBoot.Frames(10, 0.3f);
			// Ten more frames make 3 s; the count reports 0 once and goes no lower.
			Assert.Equal(new object[] { "3:2/4 3:1/4 3:0/4" }, game.Call("result"));
			Assert.Equal(("0 left", 1f), (mod.timeLeftText.text, bar.fillAmount));
			// Zero times end a running count for good: enabled again, the timer stays still.
			game.Call("start", mod);
			// The start adds one more 3:2/4 report; the stop's zero times add none.
			game.Call("stop", mod);
			mod.gameObject.SetActive(false);
			mod.gameObject.SetActive(true);
			// After re-enabling, 1.8 s passes with no new report, so the stopped timer does not
			// resume.
			GameBoot.Frames(6, 0.3f);
			Assert.Equal(new object[] { "3:2/4 3:1/4 3:0/4 3:2/4" }, game.Call("result"));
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
			// Resource 1's text lives at index 1 of resText.
			UIText text = mod.resText[1] = new GameObject("num").AddComponent<UIText>();

			// The first number is shown at once; the '#' shows it went through numFormat with a
			// false unformat.
			game.Call("set", mod, 100);
			Assert.Equal("#100", text.text);
			game.Call("set", mod, 2100);
			Assert.Equal("#100", text.text);
			// A second value counts up rather than jumping: 0.2 s on, the text is halfway, 100 +
			// (2100 - 100) / 2 = 1100, and it reaches 2100 by 0.6 s.
			GameBoot.Frames(1, 0.2f);
			Assert.Equal("#1100", text.text);
			GameBoot.Frames(2, 0.2f);
			Assert.Equal("#2100", text.text);
		}
	}
}
