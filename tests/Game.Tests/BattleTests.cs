using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The battle on the city's fight stage, its text commands, the scene switch and the battle camera.
public class BattleTests
{
	// The city, and legion(shape, side, x): a full legion of the shape on the fight stage, centred at (x, 0).
	const string City = @"
function buildingSetTransfrom() end
fruit.scenceManager:Change('city')
stage = fruit.scenceManager.cityScence.fightStage
function get(name) return _G[name] end
function legion(shape, side, x)
	local l = FightLegion.Create(shape, Character.GetShapeNumPerLegion(shape))
	l.side, l.fightStage, l.fightStageRef = side, true, stage
	l:Sort({x = x, y = 0, z = 0})
	l.transform:SetParent(stage.transform)
	return l
end
";

	static FightLegion LegionOf(GameBoot game, string global)
	{
		return (FightLegion)game.Call("get", global)[0];
	}

	static GameBoot Boot(string lua)
	{
		return new GameBoot(City + lua);
	}

	static bool All(FightLegion legion, string action)
	{
		return legion.GetComponentsInChildren<SpriteRenderer>().All(s => s.sprite.name.Contains("/" + action + "_"));
	}

	static Vector3[] Positions(FightLegion legion)
	{
		return legion.GetComponentsInChildren<FightCharacter>().Select(c => (Vector3)(Vector2)c.transform.position).ToArray();
	}

	[Fact]
	public void BothSidesSearchWalkIntoRangeAndAttack()
	{
		// The AI table is read afresh where the decimal separator is a comma; its ranges keep their dots.
		typeof(FightCharacter).GetField("s_AIData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		using (new CommaDecimals())
		using (var game = Boot("a, b = legion(1, 0, -2), legion(1, 1, 2)\na:Search()\nb:Search()"))
		{
			FightLegion a = LegionOf(game, "a"), b = LegionOf(game, "b");
			GameBoot.Frames(30);
			Assert.True(All(a, "walk") && All(b, "walk"));
			GameBoot.Frames(150);
			Assert.True(All(a, "attack") && All(b, "attack"));
			// Each soldier stands within the melee range (0.3) of a soldier of the other side.
			foreach (Vector3 p in Positions(a))
				Assert.Contains(Positions(b), q => (p - q).magnitude <= 0.31f);
		}
	}

	[Fact]
	public void ARangedSoldierFiresItsBulletWhichFliesToTheTargetAndEnds()
	{
		// The pool is primed with one arrow that ends at once; the first shot takes it again.
		using (var game = Boot(@"
Bullet.Clear()
arrow = Bullet.Create('Bullet_Arrow', nil, {x = 0, y = 0, z = 0}, {x = 0.05, y = 0, z = 0}, 1)
archers, enemy = legion(2, 0, -1), legion(1, 1, 2)
archers:Search()"))
		{
			FightLegion enemy = LegionOf(game, "enemy");
			var arrow = (Bullet)game.Call("get", "arrow")[0];
			GameBoot.Frames(2);
			Assert.False(arrow.gameObject.activeSelf);
			int frames = 0;
			for (; !arrow.gameObject.activeSelf && frames < 60; frames++)
				GameBoot.Frames(1);
			// The hit of shape 2's attack comes 0.8 s into the cycle.
			Assert.InRange(frames, 20, 30);
			GameBoot.Frames(3);
			Vector3 from = arrow.transform.position;
			for (frames = 0; arrow.gameObject.activeSelf && frames < 60; frames++)
				GameBoot.Frames(1);
			Vector3 to = arrow.transform.position;
			Assert.InRange(frames, 5, 40);
			// It ends within 0.1 of an enemy soldier's body (its feet raised by the melee yOffset 0.3).
			Assert.Contains(Positions(enemy), q => (q + new Vector3(0, 0.3f, 0) - to).magnitude < 0.1f);
			Assert.True(to.x - from.x > 1);
		}
	}

	[Fact]
	public void RandomDieKillsOneSoldierWithAKnockBack()
	{
		using (var game = Boot("a = legion(1, 0, 0)\nfunction die() a:RandomDie() end"))
		{
			FightLegion a = LegionOf(game, "a");
			GameBoot.Frames(1);
			Vector3[] before = Positions(a);
			game.Call("die");
			FightCharacter[] soldiers = a.GetComponentsInChildren<FightCharacter>();
			int dead = System.Array.FindIndex(soldiers, c => !c.IsAlive());
			Assert.Single(soldiers, c => !c.IsAlive());
			GameBoot.Frames(45);
			Vector3[] after = Positions(a);
			GameBoot.Frames(30);
			// Thrown back against its facing, by about 0.5 to 1.5, then it lies still; the others stay.
			Vector3 blow = after[dead] - before[dead];
			Assert.InRange(blow.magnitude, 0.4f, 1.6f);
			Assert.True(blow.x * soldiers[dead].targetDirection.x + blow.y * soldiers[dead].targetDirection.y < 0);
			Assert.Equal(after, Positions(a));
			Assert.Equal(before.Where((p, i) => i != dead), after.Where((p, i) => i != dead));
		}
	}

	[Fact]
	public void TheLastEnemyLegionsDeathMakesTheAllianceWinAndClearsTheStageAfterFourSeconds()
	{
		using (var game = Boot(@"a, b = legion(1, 0, -2), legion(1, 1, 2)
a:Search()
function win() stage:LegionDie(b) return a.transform.parent == stage.transform end
function again() c, d = legion(1, 0, -2), legion(1, 1, 2) end
function clear() stage:LegionDie(d) stage:Clear() e = legion(1, 0, 0) return e end"))
		{
			FightLegion a = LegionOf(game, "a"), b = LegionOf(game, "b");
			GameBoot.Frames(30);
			Assert.True(All(a, "walk"));
			Assert.Equal(true, game.Call("win")[0]);
			GameBoot.Frames(1);
			Vector3[] stopped = Positions(a);
			Assert.True(All(a, "idle"));
			GameBoot.Frames(100);
			Assert.Equal(stopped, Positions(a));
			Assert.True(a.GetComponentsInChildren<SpriteRenderer>().All(s => s.enabled));
			// At 4 s both legions play their hide art, which takes 0.5 s.
			GameBoot.Frames(40);
			Assert.True(new[] { a, b }.SelectMany(l => l.GetComponentsInChildren<SpriteRenderer>()).All(s => !s.enabled));

			// Another victory, then the stage cleared for a new battle: that victory's hide never
			// reaches the new legion.
			game.Call("again");
			GameBoot.Frames(1);
			var e = (FightLegion)game.Call("clear")[0];
			GameBoot.Frames(150);
			Assert.True(e.GetComponentsInChildren<SpriteRenderer>().All(s => s.enabled));
		}
	}

	[Fact]
	public void LegionControllerMoveToMovesTheLegionsFirstSoldierThere()
	{
		using (var game = Boot("a = legion(1, 0, 0)\na:SetMoveSpeed(4)\nfunction front() local p = a:GetPosition() return p.x, p.y end"))
		{
			var controller = new GameObject("Anime").AddComponent<LegionController>();
			controller.transform.SetParent(fruit.scenceManager.cityScence.clearOnDisable);
			controller.legion = new Legion[] { LegionOf(game, "a") };
			GameBoot.Frames(1);
			// What an animation event does: the command by name with its one string, whose decimals
			// take a dot whatever the culture.
			using (new CommaDecimals())
				controller.MoveTo("0,3.5,2");
			GameBoot.Frames(10);
			object[] halfway = game.Call("front");
			Assert.InRange((double)halfway[0], 0.5, 2.5);
			GameBoot.Frames(30);
			object[] front = game.Call("front");
			Assert.Equal(3.5, (double)front[0], 4);
			Assert.Equal(2, (double)front[1], 4);
		}
	}

	[Fact]
	public void CityThenWorldMapThenCityShowsOneCityAndDestroysTheMap()
	{
		using (var game = Boot(@"
local sm = fruit.scenceManager
city = sm.cityScence
sm:Change('worldmap')
map = sm.worldMapScence
function back() sm:Change('city') return sm.cityScence == city, sm.worldMapScence end
function scenes() return city, map end"))
		{
			object[] scenes = game.Call("scenes");
			City city = (City)scenes[0];
			WorldMap map = (WorldMap)scenes[1];
			Assert.False(city.gameObject.activeSelf);
			Assert.True(map.gameObject.activeInHierarchy);
			Assert.Equal(new object[] { true, null }, game.Call("back"));
			GameBoot.Frames(1);
			Assert.True(city.gameObject.activeSelf);
			Assert.True(map == null);
		}
	}

	[Fact]
	public void CameraControllerMoveTweensTheCitysCamera()
	{
		using (var game = Boot(""))
		{
			City city = fruit.scenceManager.cityScence;
			var controller = new GameObject("Anime").AddComponent<CameraController>();
			controller.transform.SetParent(city.clearOnDisable);
			GameBoot.Frames(1);
			using (new CommaDecimals())
				controller.Move("2.5,3,1");
			GameBoot.Frames(15);
			Assert.InRange(city.camera.transform.position.x, 1f, 1.5f);
			GameBoot.Frames(16);
			Assert.Equal(new Vector3(2.5f, 3, 0), city.camera.transform.position);
		}
	}
}
