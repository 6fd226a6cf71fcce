using System.Linq;
using UnityEngine;
using Xunit;

// Characters, legions and the home stage, driven from a Lua entry through the host.
public class LegionTests
{
	[Fact]
	public void CharacterCreatedFromLuaWalksToItsTargetAndReportsArrival()
	{
		using (var game = new GameBoot(@"
ch = Character.Create(1)
ch:SetPosition({x = 0, y = 0, z = 0})
ch:SetSpeed(3)
ch.onMoveEnd = function(c) arrived = c == ch end
ch:MoveTo({x = 3, y = 4, z = 0})
function result() return arrived, ch end"))
		{
			// 5 units at 3 a second: not there after 40 frames, there by 60.
			GameBoot.Frames(40);
			object[] r = game.Call("result");
			Assert.Null(r[0]);
			GameBoot.Frames(20);
			r = game.Call("result");
			Assert.Equal(true, r[0]);
			Character ch = (Character)r[1];
			// z follows y.
			AssertNear(new Vector3(3, 4, 4), ch.transform.position);
			Object.Destroy(ch.gameObject);
		}
	}

	[Fact]
	public void LegionSortsItsMembersOnTheGridAndOnTheLine()
	{
		using (var game = new GameBoot(@"
function make(sortLine)
	local legion = Legion.Create(4, 4)
	legion:TurnTo({x = 1, y = 0, z = 0})
	if sortLine then legion:SortLine({x = 1, y = 2, z = 0}) else legion:Sort({x = 1, y = 2, z = 0}) end
	return legion, legion.Count, legion.maxNum
end"))
		{
			// Shape 4 is 2 by 2; facing +x the rows run along dir = -y, lines step back along -x.
			object[] r = game.Call("make", false);
			Assert.Equal(new object[] { 4L, 4L }, new[] { r[1], r[2] });
			Transform grid = ((Legion)r[0]).transform;
			AssertNear(new Vector3(1, 2.25f, 2.25f), grid.GetChild(0).position);
			AssertNear(new Vector3(1, 1.75f, 1.75f), grid.GetChild(1).position);
			AssertNear(new Vector3(0.5f, 1.75f, 1.75f), grid.GetChild(3).position);

			// On the line, an even count sits at +s/2, -s/2, +3s/2, -3s/2 along dir (-y foreshortened
			// by the 74 degree tilt), with s = 2 * (MatrixSize 1 + 0.4) / row 2.
			Transform line = ((Legion)game.Call("make", true)[0]).transform;
			float s = 1.4f * (float)System.Math.Cos(74 * System.Math.PI / 180);
			float[] y = { 2 - s / 2, 2 + s / 2, 2 - 3 * s / 2, 2 + 3 * s / 2 };
			for (int i = 0; i < 4; i++)
				AssertNear(new Vector3(1, y[i], y[i]), line.GetChild(i).position);
			Object.Destroy(grid.gameObject);
			Object.Destroy(line.gameObject);
		}
	}

	[Fact]
	public void LegionShownAtOnceOrAfterADelayEndsWithItsMembersIdle()
	{
		using (var game = new GameBoot(@"
legion = Legion.Create(4, 4)
function result() legion:Show(0) return legion end
function hide() legion:Hide() end
function show() legion:Show(0.5) end"))
		{
			// Show(0) shows the members at once; their show ends, after the fade's 0.5 s, in idle.
			Legion legion = (Legion)game.Call("result")[0];
			Assert.True(legion.gameObject.activeSelf);
			GameBoot.Frames(30);
			System.Action idle = () => Assert.All(legion.GetComponentsInChildren<Character>(), c =>
			{
				SpriteRenderer sprite = c.transform.FindChild("Sprite").GetComponent<SpriteRenderer>();
				Assert.True(sprite.enabled);
				Assert.StartsWith("Charactor/4/idle_", sprite.sprite.name);
			});
			idle();
			// Hidden, then shown after half a second: the members show again.
			game.Call("hide");
			GameBoot.Frames(30);
			game.Call("show");
			GameBoot.Frames(40);
			idle();
			Object.Destroy(legion.gameObject);
		}
	}

	[Fact]
	public void FightLegionCreateFillsAtMostTheShapeGrid()
	{
		using (var game = new GameBoot(@"
function make(n)
	local legion = FightLegion.Create(2, n)
	return legion, legion.Count
end
function reshape(legion) legion:Set(4, 4) end"))
		{
			// Shape 2 is 4 by 3.
			object[] many = game.Call("make", 20), few = game.Call("make", 5);
			Assert.Equal(12L, many[1]);
			Assert.Equal(5L, few[1]);
			Assert.All(((FightLegion)many[0]).GetComponentsInChildren<Character>(), c => Assert.IsType<FightCharacter>(c));
			// Another shape replaces the members; the old ones are gone a second later.
			game.Call("reshape", few[0]);
			GameBoot.Frames(40);
			Assert.Equal(new[] { 4, 4, 4, 4 }, ((FightLegion)few[0]).GetComponentsInChildren<Character>().Select(c => c.shapeID));
			Object.Destroy(((FightLegion)many[0]).gameObject);
			Object.Destroy(((FightLegion)few[0]).gameObject);
		}
	}

	[Fact]
	public void HomeStageShowsLegionsOnItsSlotsInProportionToTheTroops()
	{
		using (var game = new GameBoot(CityEntry + @"
function troops()
	local stage = fruit.scenceManager.cityScence.homeStage
	stage:SetTroop(1, 500, false)
	stage:SetTroop(2, 200, true)
	return stage
end
function alone()
	local stage = fruit.scenceManager.cityScence.homeStage
	stage:SetTroop(1, 250, false)
	stage:SetTroop(2, 0, true)
end
function one(num) fruit.scenceManager.cityScence.homeStage:SetTroop(1, num, true) end
function set(shape, num, refresh) fruit.scenceManager.cityScence.homeStage:SetTroop(shape, num, refresh) end"))
		{
			Transform stage = ((HomeStage)game.Call("troops")[0]).transform;
			GameBoot.Frames(6);

			// 700 falls in 601..900: 3 legions. Shape 2's 200 gets 3 * 200 / 700 = 0.86, so one
			// legion, thinned to two thirds (ceil(12 * 0.66) = 8); shape 1 takes the other two.
			int[][] expected = { new[] { 1, 20 }, new[] { 1, 20 }, new[] { 2, 8 } };
			for (int i = 0; i < stage.childCount; i++)
			{
				Legion legion = stage.GetChild(i).GetComponentInChildren<Legion>();
				if (i >= 3)
				{
					Assert.Null(legion);
					continue;
				}
				Assert.Equal(expected[i], new[] { legion.shapeID, legion.Count });
				AssertNear(stage.GetChild(i).position, legion.transform.position);
			}

			// A lone troop of 250 is the whole share: one full legion, not a thinned one.
			game.Call("alone");
			GameBoot.Frames(6);
			Legion only = stage.GetChild(0).GetComponentInChildren<Legion>();
			Assert.Equal(new[] { 1, 20 }, new[] { only.shapeID, only.Count });

			System.Action<int> onePerSlot = count =>
			{
				Legion[] legions = stage.GetComponentsInChildren<Legion>();
				Assert.Equal(count, legions.Length);
				Assert.Equal(count, legions.Select(l => l.transform.parent).Distinct().Count());
				Assert.All(legions, l => Assert.Same(stage, l.transform.parent.parent));
			};
			// One shape alone: 500, 8000 and 1,000,001 give 2, 7 and 16 legions, one to a slot.
			foreach (var (num, count) in new[] { (500, 2), (8000, 7), (1000001, 16) })
			{
				game.Call("one", num);
				GameBoot.Frames(40);
				onePerSlot(count);
			}
			// The slots keep the legions apart: members of two legions are farther apart than
			// twice the step within one.
			Legion[] all = stage.GetComponentsInChildren<Legion>();
			for (int a = 0; a < all.Length; a++)
				for (int b = a + 1; b < all.Length; b++)
					foreach (Character x in all[a].GetComponentsInChildren<Character>())
						foreach (Character y in all[b].GetComponentsInChildren<Character>())
							Assert.True(Vector3.Distance((Vector2)x.transform.position, (Vector2)y.transform.position) > 0.5f);

			// Refreshes in one frame place the legions once: the last one's 7, one to a slot.
			game.Call("set", 1, 0, true);
			game.Call("set", 1, 500, true);
			game.Call("set", 1, 8000, true);
			GameBoot.Frames(40);
			onePerSlot(7);
			// A shape added with no refresh while the first of two shapes is placed waits for the next
			// refresh; the placement goes on to the second: 1000 troops, 2 legions each.
			game.Call("set", 1, 500, false);
			game.Call("set", 3, 500, true);
			GameBoot.Frames(1);
			game.Call("set", 2, 100, false);
			GameBoot.Frames(40);
			onePerSlot(4);
		}
	}

	[Fact]
	public void LocalNPCStandsInTheCityTurnsOnArrivalAndReportsATouchToLua()
	{
		using (var game = new GameBoot(CityEntry + @"
function LoaclNPCTouch(id) touched = id end
npc = LocalNPC.Create(7, 'npc')
npc:SetShape(1)
npc:MoveTo({x = 0.1, y = 0, z = 0})
function touch() npc:Touch() return touched, npc end"))
		{
			GameBoot.Frames(5);
			object[] r = game.Call("touch");
			Assert.Equal(7L, r[0]);
			LocalNPC npc = (LocalNPC)r[1];
			Assert.Same(fruit.scenceManager.cityScence.transform.FindChild("Npc"), npc.transform.parent);
			// Walking right, then facing (-5, -3) once there.
			Assert.Equal(CAMP_DIRECTION.RIGHT_LEFT, npc.currDirection);
			Assert.Equal(npc.transform.FindChild("Sprite").GetComponent<SpriteRenderer>().sprite.bounds.size, (Vector3)npc.GetComponent<BoxCollider2D>().size);
		}
	}

	// Enters the city; its buildings report to Lua on Start.
	const string CityEntry = @"
function buildingSetTransfrom() end
fruit.scenceManager:Change('city')
";

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " expected, got " + actual);
	}
}
