/*
 * Every member is a public static field, so the whole process shares one value per field, and any
 * write from C# or Lua is seen by every later reader. The class has no logic that checks or saves
 * these values.
 */
using UnityEngine;

/// <summary>
/// Game-wide settings, read and written by C# and Lua; each starts at its plain default.
/// </summary>
public class Const
{
	public static bool DebugMode;
	public static bool UsePbc;
	public static bool UseLpeg;
	public static bool UsePbLua;
	public static bool UseCJson;
	public static bool UseSQLite;
	public static int TimerInterval;
	public static int GameFrameRate;
	/// <summary>
	/// luaScripts has no initializer, so unlike the string fields it stays null until it is
	/// assigned.
	/// </summary>
	public static TextAsset[] luaScripts;
	public static bool LuaStop;
	public static string AppName = "";
	public static string AppPrefix = "";
	public static string AssetDirname = "";
	public static string SelectSocketAddress = "";
	public static int SocketPort;
	public static string SocketAddress = "";
	public static uint RecvKey;
	public static uint SendKey;
	public static int NetStatus;
	public static int platid;
	public static string userid = "";
	public static string serverid = "";
	public static string actorid = "";
	public static bool trackover;
	public static int quality;
	public static bool sdk_isinit;
	public static bool sdk_isEnterUserCenter;
	public static bool sdk_isEnterBBS;
	public static bool sdk_isExitGame;
	public static bool sdk_isLogout;
	public static bool sdk_isSwitchAccount;
	public static bool sdk_isShareSdk;
	public static int sdk_payprice;
	public static string sdk_paytype = "";
	public static int sdk_productid;
	public static string sdk_sysType = "";
	public static string sdk_fbuid = "";
	public static string sdk_gpuid = "";
	public static string sdk_puid = "";
	public static string sdk_uid = "";
	public static string sdk_sign = "";
	public static string sdk_timestamp = "";
	public static string sdk_channelId = "";
	public static string sdk_channelLable = "";
	public static string sdk_isnewuser = "";
	/// <summary>
	/// ResourceMode, like every string field here, is initialized to "" rather than left null, so
	/// string methods can be called on it before it is assigned.
	/// </summary>
	public static string ResourceMode = "";
}
