/*
 * Exercises the Lua binding through GameBoot: each test defines Lua functions, passes engine
 * objects in with Call, and checks both what Lua returns and the state left on the C# side.
 * NewBoard builds the CityBoard used by the first two tests, with or without its digits. The error
 * test shows how binding failures reach Lua as error strings caught by pcall, including calls on a
 * destroyed object.
 */
using UnityEngine;
using Xunit;

// Lua as the game's scripts use it: the boot's LuaScriptMgr (which binds every wrap), Lua functions
// called with engine objects, and the wraps doing the work.
public class LuaRuntimeTests
{
	// A board as its prefab holds it: ten digit sprites and three digit renderers.
	static CityBoard NewBoard(bool withDigits = true)
	{
		CityBoard board = new GameObject("board").AddComponent<CityBoard>();
		// Without digits, numSprites and nums stay unset, which is what makes SetNum(3) in the
		// error test end in a NullReferenceException.
		if (withDigits)
		{
			// Index i holds the sprite for digit i.
			board.numSprites = new Sprite[10];
			for (int i = 0; i < 10; i++)
				board.numSprites[i] = new Sprite();
			board.nums = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++)
				board.nums[i] = new GameObject("num" + i).AddComponent<SpriteRenderer>();
		}
		return board;
	}

	[Fact]
	public void ScriptCallsMethodsAndFieldsOfABoard()
	{
		using (var game = new GameBoot(@"
function show(board)
	board:SetNum(47)
	local nums = board.nums
	board.nums = { nums[3], nums[2], nums[1] }
	board:SetNum(5)
	local t = TableUtil.New()
	t:OpenFromData('ai.txt')
	return #nums, nums[1] == board.nums[3], #t:GetColumn(4), t:GetColumn(4)[2]
end"))
		{
			CityBoard board = NewBoard();
			SpriteRenderer[] nums = board.nums;

			object[] r = game.Call("show", board);

			// 3 is the length of the list read before it was reversed; 6 and Bullet_Arrow are the
			// row count and second entry of column 4 of ai.txt.
			Assert.Equal(new object[] { 3L, true, 6L, "Bullet_Arrow" }, r);
			// 47 showed 4 and 7; 5 then went to the last digit of the reversed list, nums[0].
			Assert.Equal(new[] { nums[2], nums[1], nums[0] }, board.nums);
			Assert.Same(board.numSprites[7], nums[1].sprite);
			Assert.Same(board.numSprites[5], nums[0].sprite);
			Assert.True(nums[0].gameObject.activeSelf);
			// The single digit 5 leaves the other renderers inactive, here the first of the
			// reversed list.
			Assert.False(nums[2].gameObject.activeSelf);
		}
	}

	[Fact]
	public void WrapErrorsReachScriptsAsLuaErrors()
	{
		using (var game = new GameBoot(@"
function try(f) local ok, e = pcall(f) return ok and 'ok' or e end
function misuse(board)
	return try(function() board:SetNum() end),
		try(function() return CityBoard.nums end),
		try(function() board.colour = 1 end),
		board.colour,
		try(function() board:SetNum(3) end)
end
function keep(board) kept = board end
function destroyed(board) return board == nil, try(function() kept:SetNum(3) end) end"))
		{
			CityBoard board = NewBoard(false);

			object[] r = game.Call("misuse", board);
			game.Call("keep", board);
			Object.Destroy(board);
			// The destroy only takes effect once a frame has run.
			EngineLoop.RunFrame(0.1f);
			object[] gone = game.Call("destroyed", board);

			// The count includes the board itself, passed as self by the colon call.
			Assert.Equal("expected 2 arguments, got 1", r[0]);
			Assert.Equal("unknown member name nums", r[1]);
			Assert.Equal("unknown member name colour", r[2]);
			// Assigning an unknown member raises an error, but reading it gives nil.
			Assert.Null(r[3]);
			Assert.StartsWith("NullReferenceException", (string)r[4]);
			// A destroyed object compares equal to nil in Lua, and a call through a reference kept
			// from before still raises an error.
			Assert.Equal(new object[] { true, "CityBoard has been destroyed" }, gone);
		}
	}

	[Fact]
	public void StaticFieldsOfAnEngineClass()
	{
		using (var game = new GameBoot(@"
function gui()
	UnityEngine.GUIUtility.hotControl = 7
	local ok, e = pcall(function() UnityEngine.GUIUtility.hasModalWindow = true end)
	return math.type(UnityEngine.GUIUtility.hotControl), UnityEngine.GUIUtility.hotControl, e
end"))
		{

			object[] r = game.Call("gui");

			// The int field comes back as a Lua integer, and assigning a read-only field raises an
			// error.
			Assert.Equal(new object[] { "integer", 7L, "field hasModalWindow is read-only" }, r);
		}
	}

	[Fact]
	public void DerivedObjectReachesBaseMembersThroughTheBaseRegistration()
	{
		using (var game = new GameBoot(@"
function soldier()
	local fc = FightCharacter.Create(2)
	fc:TurnTo(2.9)
	fc.hideOnDeath = true
	return fc, fc.shapeID, fc.attackOnce
end"))
		{

			object[] r = game.Call("soldier");

			FightCharacter fc = (FightCharacter)r[0];
			Assert.Equal(new object[] { 2L, false }, new[] { r[1], r[2] });
			// 2.9 reaches the direction as 2, so the number is truncated, not rounded.
			Assert.Equal((CAMP_DIRECTION)2, fc.currDirection);
			Assert.True(fc.hideOnDeath);
			Object.Destroy(fc.gameObject);
		}
	}
}
