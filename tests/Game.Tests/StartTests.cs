/*
 * Checks start-up as Lua sees it: the boot runs the given Lua entry, which reaches back into the
 * game through fruit.gameManager, fruit.serverTime and the R2SDK bridge. Each test steps frames
 * with GameBoot.Frames and then reads Lua globals back through game.Call, so what it sees depends
 * on how many frames have run.
 */
using Xunit;

// The start: the boot scene, the Lua entry, and what Lua reaches through GameManager and the SDK bridges.
public class StartTests
{
	[Fact]
	public void BootRunsTheLuaEntryWhichCallsBackIntoTheGame()
	{
		using (var game = new GameBoot(@"
local gm = fruit.gameManager
gm.luaCoroutineFunc = function(id) resumed = id end
gm:LuaStartCoroutine(7)
startTime = fruit.serverTime
function state() return resumed, fruit.scenceManager ~= nil, fruit.serverTime - startTime end"))
		{
			// Right after boot the coroutine has not yet handed back its id, and no whole second
			// has passed on the server clock.
			Assert.Equal(new object[] { null, true, 0L }, game.Call("state"));
			// The coroutine hands the id on a frame later; the server clock moves on each second.
			GameBoot.Frames(31);
			Assert.Equal(new object[] { 7L, true, 1L }, game.Call("state"));
		}
	}

	[Fact]
	public void LoginFromLuaReachesTheLuaHandlerWithTheDeviceId()
	{
		using (var game = new GameBoot(@"
OBRANOR = { OnLoginSuccess = function(msg) reply = msg end }
R2SDK.Instance:login()
-- No handler for this reply: it is logged, and the script goes on.
R2SDK.Instance:bindfb('uid')
function result() return reply end"))
		{
			string reply = (string)game.Call("result")[0];
			// The login reply reaches OBRANOR.OnLoginSuccess as text, and that text must carry the
			// device id in its uid field.
			Assert.Contains("\"uid\":\"" + Utils.deviceUniqueIdentifier + "\"", reply);
		}
	}

	[Fact]
	public void GameInvokeFiresAfterItsDelayUnlessStopped()
	{
		using (var game = new GameBoot(@"
fired = {}
local gm = fruit.gameManager
gm.delayExecute = function(param) fired[#fired + 1] = param end
gm:GameInvoke(0.5, 'kept', 'a')
gm:GameInvoke(0.5, 'stopped', 'b')
gm:GameInvoke_Stop('b')
-- A second call under a waiting key replaces the first, so a stop stops whichever waits.
gm:GameInvoke(0.3, 'dup first', 'dup')
gm:GameInvoke(0.6, 'dup second', 'dup')
gm:GameInvoke(0.2, 'dup2 first', 'dup2')
gm:GameInvoke(0.6, 'dup2 second', 'dup2')
function stop(key) gm:GameInvoke_Stop(key) end
function result() return #fired, fired[1] end"))
		{
			// Stopping 'dup' after 5 frames and 'dup2' after 8 shows that a stop reaches the call
			// that replaced the first one under that key.
			GameBoot.Frames(5);
			game.Call("stop", "dup");
			GameBoot.Frames(3);
			game.Call("stop", "dup2");
			GameBoot.Frames(4);
			// Twelve frames in, nothing has fired yet, not even the call kept under key 'a'.
			Assert.Equal(new object[] { 0L, null }, game.Call("result"));
			GameBoot.Frames(6);
			// By frame 18 only 'kept' has fired, because 'b' was stopped before it was due.
			Assert.Equal(new object[] { 1L, "kept" }, game.Call("result"));
			GameBoot.Frames(6);
			// Six more frames leave the count at one, so the 0.6-second calls under 'dup' and
			// 'dup2' were really stopped.
			Assert.Equal(new object[] { 1L, "kept" }, game.Call("result"));
		}
	}
}
