/*
 * Lets Lua scripts read and assign the static members of Const under the library name Const, as if
 * they were entries of an ordinary table. Register builds two lists of native callbacks, the
 * callable methods New and GetClassType and one getter/setter pair per member, and hands both to
 * LuaScriptMgr.RegisterLib with object as the base type. Every getter pushes the member's current
 * value onto the Lua stack and reports one result. Every setter reads the assigned value from
 * stack slot 3, converts it to the member's C# type and reports no results. Because the members
 * are static, a write from Lua is seen at once by C# code, and by every Const made through New.
 */
using System;
using LuaInterface;
using UnityEngine;

public class ConstWrap
{
	/// <summary>
	/// Installs the bindings into the Lua state L. The two arrays only describe the bindings;
	/// nothing is visible to scripts until RegisterLib runs with them.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Entries Lua calls as functions: New builds an instance, and GetClassType returns the
		// System.Type for Const.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("New", new LuaCSFunction(ConstWrap._CreateConst)),
			new LuaMethod("GetClassType", new LuaCSFunction(ConstWrap.GetClassType))
		};
		// Each LuaField joins a Lua-visible name to its getter and setter. Scripts index with the
		// string given here, and Lua names are case-sensitive, so platid or DebugMode must be
		// written exactly this way in Lua. Renaming the C# member alone leaves the Lua name
		// unchanged.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("DebugMode", new LuaCSFunction(ConstWrap.get_DebugMode), new LuaCSFunction(ConstWrap.set_DebugMode)),
			new LuaField("UsePbc", new LuaCSFunction(ConstWrap.get_UsePbc), new LuaCSFunction(ConstWrap.set_UsePbc)),
			new LuaField("UseLpeg", new LuaCSFunction(ConstWrap.get_UseLpeg), new LuaCSFunction(ConstWrap.set_UseLpeg)),
			new LuaField("UsePbLua", new LuaCSFunction(ConstWrap.get_UsePbLua), new LuaCSFunction(ConstWrap.set_UsePbLua)),
			new LuaField("UseCJson", new LuaCSFunction(ConstWrap.get_UseCJson), new LuaCSFunction(ConstWrap.set_UseCJson)),
			new LuaField("UseSQLite", new LuaCSFunction(ConstWrap.get_UseSQLite), new LuaCSFunction(ConstWrap.set_UseSQLite)),
			new LuaField("TimerInterval", new LuaCSFunction(ConstWrap.get_TimerInterval), new LuaCSFunction(ConstWrap.set_TimerInterval)),
			new LuaField("GameFrameRate", new LuaCSFunction(ConstWrap.get_GameFrameRate), new LuaCSFunction(ConstWrap.set_GameFrameRate)),
			new LuaField("luaScripts", new LuaCSFunction(ConstWrap.get_luaScripts), new LuaCSFunction(ConstWrap.set_luaScripts)),
			new LuaField("LuaStop", new LuaCSFunction(ConstWrap.get_LuaStop), new LuaCSFunction(ConstWrap.set_LuaStop)),
			new LuaField("AppName", new LuaCSFunction(ConstWrap.get_AppName), new LuaCSFunction(ConstWrap.set_AppName)),
			new LuaField("AppPrefix", new LuaCSFunction(ConstWrap.get_AppPrefix), new LuaCSFunction(ConstWrap.set_AppPrefix)),
			new LuaField("AssetDirname", new LuaCSFunction(ConstWrap.get_AssetDirname), new LuaCSFunction(ConstWrap.set_AssetDirname)),
			new LuaField("SelectSocketAddress", new LuaCSFunction(ConstWrap.get_SelectSocketAddress), new LuaCSFunction(ConstWrap.set_SelectSocketAddress)),
			new LuaField("SocketPort", new LuaCSFunction(ConstWrap.get_SocketPort), new LuaCSFunction(ConstWrap.set_SocketPort)),
			new LuaField("SocketAddress", new LuaCSFunction(ConstWrap.get_SocketAddress), new LuaCSFunction(ConstWrap.set_SocketAddress)),
			new LuaField("RecvKey", new LuaCSFunction(ConstWrap.get_RecvKey), new LuaCSFunction(ConstWrap.set_RecvKey)),
			new LuaField("SendKey", new LuaCSFunction(ConstWrap.get_SendKey), new LuaCSFunction(ConstWrap.set_SendKey)),
			new LuaField("NetStatus", new LuaCSFunction(ConstWrap.get_NetStatus), new LuaCSFunction(ConstWrap.set_NetStatus)),
			new LuaField("platid", new LuaCSFunction(ConstWrap.get_platid), new LuaCSFunction(ConstWrap.set_platid)),
			new LuaField("userid", new LuaCSFunction(ConstWrap.get_userid), new LuaCSFunction(ConstWrap.set_userid)),
			new LuaField("serverid", new LuaCSFunction(ConstWrap.get_serverid), new LuaCSFunction(ConstWrap.set_serverid)),
			new LuaField("actorid", new LuaCSFunction(ConstWrap.get_actorid), new LuaCSFunction(ConstWrap.set_actorid)),
			new LuaField("trackover", new LuaCSFunction(ConstWrap.get_trackover), new LuaCSFunction(ConstWrap.set_trackover)),
			new LuaField("quality", new LuaCSFunction(ConstWrap.get_quality), new LuaCSFunction(ConstWrap.set_quality)),
			new LuaField("sdk_isinit", new LuaCSFunction(ConstWrap.get_sdk_isinit), new LuaCSFunction(ConstWrap.set_sdk_isinit)),
			new LuaField("sdk_isEnterUserCenter", new LuaCSFunction(ConstWrap.get_sdk_isEnterUserCenter), new LuaCSFunction(ConstWrap.set_sdk_isEnterUserCenter)),
			new LuaField("sdk_isEnterBBS", new LuaCSFunction(ConstWrap.get_sdk_isEnterBBS), new LuaCSFunction(ConstWrap.set_sdk_isEnterBBS)),
			new LuaField("sdk_isExitGame", new LuaCSFunction(ConstWrap.get_sdk_isExitGame), new LuaCSFunction(ConstWrap.set_sdk_isExitGame)),
			new LuaField("sdk_isLogout", new LuaCSFunction(ConstWrap.get_sdk_isLogout), new LuaCSFunction(ConstWrap.set_sdk_isLogout)),
			new LuaField("sdk_isSwitchAccount", new LuaCSFunction(ConstWrap.get_sdk_isSwitchAccount), new LuaCSFunction(ConstWrap.set_sdk_isSwitchAccount)),
			new LuaField("sdk_isShareSdk", new LuaCSFunction(ConstWrap.get_sdk_isShareSdk), new LuaCSFunction(ConstWrap.set_sdk_isShareSdk)),
			new LuaField("sdk_payprice", new LuaCSFunction(ConstWrap.get_sdk_payprice), new LuaCSFunction(ConstWrap.set_sdk_payprice)),
			new LuaField("sdk_paytype", new LuaCSFunction(ConstWrap.get_sdk_paytype), new LuaCSFunction(ConstWrap.set_sdk_paytype)),
			new LuaField("sdk_productid", new LuaCSFunction(ConstWrap.get_sdk_productid), new LuaCSFunction(ConstWrap.set_sdk_productid)),
			new LuaField("sdk_sysType", new LuaCSFunction(ConstWrap.get_sdk_sysType), new LuaCSFunction(ConstWrap.set_sdk_sysType)),
			new LuaField("sdk_fbuid", new LuaCSFunction(ConstWrap.get_sdk_fbuid), new LuaCSFunction(ConstWrap.set_sdk_fbuid)),
			new LuaField("sdk_gpuid", new LuaCSFunction(ConstWrap.get_sdk_gpuid), new LuaCSFunction(ConstWrap.set_sdk_gpuid)),
			new LuaField("sdk_puid", new LuaCSFunction(ConstWrap.get_sdk_puid), new LuaCSFunction(ConstWrap.set_sdk_puid)),
			new LuaField("sdk_uid", new LuaCSFunction(ConstWrap.get_sdk_uid), new LuaCSFunction(ConstWrap.set_sdk_uid)),
			new LuaField("sdk_sign", new LuaCSFunction(ConstWrap.get_sdk_sign), new LuaCSFunction(ConstWrap.set_sdk_sign)),
			new LuaField("sdk_timestamp", new LuaCSFunction(ConstWrap.get_sdk_timestamp), new LuaCSFunction(ConstWrap.set_sdk_timestamp)),
			new LuaField("sdk_channelId", new LuaCSFunction(ConstWrap.get_sdk_channelId), new LuaCSFunction(ConstWrap.set_sdk_channelId)),
			new LuaField("sdk_channelLable", new LuaCSFunction(ConstWrap.get_sdk_channelLable), new LuaCSFunction(ConstWrap.set_sdk_channelLable)),
			new LuaField("sdk_isnewuser", new LuaCSFunction(ConstWrap.get_sdk_isnewuser), new LuaCSFunction(ConstWrap.set_sdk_isnewuser)),
			new LuaField("ResourceMode", new LuaCSFunction(ConstWrap.get_ResourceMode), new LuaCSFunction(ConstWrap.set_ResourceMode))
		};
		// Installs both lists under the name Const, with typeof(Const) as the bound type and
		// typeof(object) passed as the base type.
		LuaScriptMgr.RegisterLib(L, "Const", typeof(Const), methods, fields, typeof(object));
	}

	/// <summary>
	/// Backs Const.New. MonoPInvokeCallback marks a static method that native code calls back into;
	/// ahead-of-time Unity targets need it for delegates handed to the Lua library.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateConst(IntPtr L)
	{
		// lua_gettop returns the number of values on the stack, which here is the number of
		// arguments; Const.New() gives 0.
		int count = LuaDLL.lua_gettop(L);
		// Only the zero-argument form is accepted; Const.New(1) has a count of 1 and falls through
		// to the error.
		if (count == 0)
		{
			Const obj = new Const();
			LuaScriptMgr.PushObject(L, obj);
			// A callback's return value tells Lua how many pushed values are results; 1 means the
			// new object.
			return 1;
		}
		// luaL_error raises a Lua error and does not return normally, so the Lua caller gets an
		// error carrying this message rather than a nil result.
		LuaDLL.luaL_error(L, "invalid arguments to method: Const.New");
		// Only satisfies the int return type.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached classType field rather than evaluating typeof on each call.
		LuaScriptMgr.Push(L, ConstWrap.classType);
		return 1;
	}

	/// <summary>
	/// Getter for DebugMode. Getters ignore any arguments Lua passes and pop nothing. Each pushes
	/// exactly one value and returns 1, so Lua takes that value as the result of reading the
	/// member.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DebugMode(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.DebugMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UsePbc(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.UsePbc);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseLpeg(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.UseLpeg);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UsePbLua(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.UsePbLua);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseCJson(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.UseCJson);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseSQLite(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.UseSQLite);
		return 1;
	}

	/// <summary>
	/// Values written from Lua pass through the int cast in set_TimerInterval, so a fractional
	/// assignment reads back truncated.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TimerInterval(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.TimerInterval);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameFrameRate(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.GameFrameRate);
		return 1;
	}

	/// <summary>
	/// luaScripts is the one array member here. Its getter uses PushArray instead of Push, and its
	/// setter reads the array back with GetArrayObject&lt;TextAsset&gt;.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_luaScripts(IntPtr L)
	{
		LuaScriptMgr.PushArray(L, Const.luaScripts);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LuaStop(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.LuaStop);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AppName(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.AppName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AppPrefix(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.AppPrefix);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AssetDirname(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.AssetDirname);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SelectSocketAddress(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.SelectSocketAddress);
		return 1;
	}

	/// <summary>
	/// SocketPort is written through an int cast, so it reads back as a whole number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SocketPort(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.SocketPort);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SocketAddress(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.SocketAddress);
		return 1;
	}

	/// <summary>
	/// RecvKey and SendKey are written through a uint cast in their setters, unlike the int-cast
	/// numeric members.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RecvKey(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.RecvKey);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SendKey(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.SendKey);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NetStatus(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.NetStatus);
		return 1;
	}

	/// <summary>
	/// platid is the only id here stored through a numeric cast; userid, serverid and actorid are
	/// written with GetString.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_platid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.platid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_userid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.userid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_serverid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.serverid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_actorid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.actorid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_trackover(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.trackover);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_quality(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.quality);
		return 1;
	}

	/// <summary>
	/// The getters from here through sdk_isnewuser push the sdk_ members. Their setters read them
	/// with GetBoolean, GetString or an int cast, according to each member's type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isinit(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isinit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isEnterUserCenter(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isEnterUserCenter);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isEnterBBS(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isEnterBBS);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isExitGame(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isExitGame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isLogout(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isLogout);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isSwitchAccount(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isSwitchAccount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isShareSdk(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isShareSdk);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_payprice(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_payprice);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_paytype(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_paytype);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_productid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_productid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_sysType(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_sysType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_fbuid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_fbuid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_gpuid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_gpuid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_puid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_puid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_uid(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_uid);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_sign(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_sign);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_timestamp(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_timestamp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_channelId(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_channelId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_channelLable(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_channelLable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sdk_isnewuser(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.sdk_isnewuser);
		return 1;
	}

	/// <summary>
	/// ResourceMode is written with GetString, so it holds text rather than a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResourceMode(IntPtr L)
	{
		LuaScriptMgr.Push(L, Const.ResourceMode);
		return 1;
	}

	/// <summary>
	/// Setter for DebugMode. Slot 3 is read as the assigned value, matching the (table, key, value)
	/// order Lua uses when an assignment such as Const.DebugMode = true goes through __newindex;
	/// slots 1 and 2 hold the table and the key. Returning 0 pushes no results, since an assignment
	/// yields none.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_DebugMode(IntPtr L)
	{
		Const.DebugMode = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UsePbc(IntPtr L)
	{
		Const.UsePbc = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UseLpeg(IntPtr L)
	{
		Const.UseLpeg = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UsePbLua(IntPtr L)
	{
		Const.UsePbLua = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UseCJson(IntPtr L)
	{
		Const.UseCJson = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UseSQLite(IntPtr L)
	{
		Const.UseSQLite = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_TimerInterval(IntPtr L)
	{
		// The (int) cast truncates toward zero: assigning 16.9 stores 16, and -0.5 stores 0. A
		// value outside the int range has no defined result in an unchecked conversion.
		Const.TimerInterval = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_GameFrameRate(IntPtr L)
	{
		// Same truncation: Const.GameFrameRate = 59.99 stores 59.
		Const.GameFrameRate = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_luaScripts(IntPtr L)
	{
		// Reads slot 3 as an array of TextAsset and replaces the whole reference held by
		// Const.luaScripts.
		Const.luaScripts = LuaScriptMgr.GetArrayObject<TextAsset>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LuaStop(IntPtr L)
	{
		Const.LuaStop = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AppName(IntPtr L)
	{
		// AppName, AppPrefix and AssetDirname are stored as GetString returns them, with no
		// trimming or checks in this setter.
		Const.AppName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AppPrefix(IntPtr L)
	{
		Const.AppPrefix = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AssetDirname(IntPtr L)
	{
		Const.AssetDirname = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_SelectSocketAddress(IntPtr L)
	{
		Const.SelectSocketAddress = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_SocketPort(IntPtr L)
	{
		// Truncated to int like the other numeric members, so 8080.0 stores 8080. This setter
		// applies no port-range limit.
		Const.SocketPort = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_SocketAddress(IntPtr L)
	{
		Const.SocketAddress = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RecvKey(IntPtr L)
	{
		// Converted with a uint cast, so 3.7 stores 3. A negative or too-large number has no
		// defined uint result in an unchecked conversion, so scripts should keep values within 0
		// to 4294967295.
		Const.RecvKey = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_SendKey(IntPtr L)
	{
		// Same uint conversion as RecvKey, applied to its own member.
		Const.SendKey = (uint)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_NetStatus(IntPtr L)
	{
		// Any number is accepted after int truncation; nothing here restricts NetStatus to
		// particular codes.
		Const.NetStatus = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_platid(IntPtr L)
	{
		// Stored as a truncated int, for example 12.0 becomes 12.
		Const.platid = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_userid(IntPtr L)
	{
		// userid, serverid and actorid are read with GetString, unlike the numeric platid above.
		Const.userid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_serverid(IntPtr L)
	{
		Const.serverid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_actorid(IntPtr L)
	{
		Const.actorid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_trackover(IntPtr L)
	{
		// trackover is read with GetBoolean, as the sdk_is flags below are.
		Const.trackover = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_quality(IntPtr L)
	{
		// int-truncated like the other numeric members; 2.5 stores 2.
		Const.quality = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isinit(IntPtr L)
	{
		// The seven setters from sdk_isinit through sdk_isShareSdk each read slot 3 with
		// GetBoolean.
		Const.sdk_isinit = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isEnterUserCenter(IntPtr L)
	{
		Const.sdk_isEnterUserCenter = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isEnterBBS(IntPtr L)
	{
		Const.sdk_isEnterBBS = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isExitGame(IntPtr L)
	{
		Const.sdk_isExitGame = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isLogout(IntPtr L)
	{
		Const.sdk_isLogout = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isSwitchAccount(IntPtr L)
	{
		Const.sdk_isSwitchAccount = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isShareSdk(IntPtr L)
	{
		Const.sdk_isShareSdk = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_payprice(IntPtr L)
	{
		// Stored after int truncation, so 6.99 becomes 6 and any fractional part of the amount is
		// dropped.
		Const.sdk_payprice = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_paytype(IntPtr L)
	{
		// sdk_paytype is text, while sdk_payprice and sdk_productid next to it are numbers.
		Const.sdk_paytype = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_productid(IntPtr L)
	{
		// int-truncated like sdk_payprice.
		Const.sdk_productid = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_sysType(IntPtr L)
	{
		// sdk_sysType is stored as text rather than as a number.
		Const.sdk_sysType = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_fbuid(IntPtr L)
	{
		Const.sdk_fbuid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_gpuid(IntPtr L)
	{
		Const.sdk_gpuid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_puid(IntPtr L)
	{
		Const.sdk_puid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_uid(IntPtr L)
	{
		// sdk_uid through sdk_channelLable are plain string assignments read from slot 3.
		Const.sdk_uid = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_sign(IntPtr L)
	{
		Const.sdk_sign = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_timestamp(IntPtr L)
	{
		Const.sdk_timestamp = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_channelId(IntPtr L)
	{
		Const.sdk_channelId = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_channelLable(IntPtr L)
	{
		Const.sdk_channelLable = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sdk_isnewuser(IntPtr L)
	{
		// Read with GetString, not GetBoolean, even though its name resembles the sdk_is flag
		// members.
		Const.sdk_isnewuser = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ResourceMode(IntPtr L)
	{
		// Stored as the string GetString returns for slot 3.
		Const.ResourceMode = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Cached Type returned by GetClassType; it is the same typeof(Const) that Register passes to
	/// RegisterLib.
	/// </summary>
	private static Type classType = typeof(Const);
}
