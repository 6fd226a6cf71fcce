/*
 * Bridges game-script requests to a native Android helper class for login, relogin, account
 * binding and switching, unbinding, payment, tracking and achievements, and turns native results
 * back into Lua calls. Each public request method checks Application.platform; on Android it opens
 * a short-lived AndroidJavaClass, calls the static Java method of the same name, and returns
 * without waiting. Outcomes come back through the private on_*_success and on_*_failed methods.
 * Each of these logs the message and forwards the unchanged string to a matching OBRANOR Lua
 * function. On platforms other than Android and iPhone, login, the bind and switch requests, and
 * unbind call their success handler at once with a fixed JSON string, so editor runs take the same
 * Lua path.
 */
using UnityEngine;


public class R2SDK : MonoBehaviour
{
	/// <summary>
	/// Cached component. It stays null until Instance first finds it, and while it is null every
	/// access searches again.
	/// </summary>
	private static R2SDK _instance = null;

	/// <summary>
	/// Finds the child object by name under fruit.gameManager and takes its R2SDK component. If the
	/// child is missing, FindChild gives null and the GetComponent call throws. If the child exists
	/// but has no R2SDK, the cache stays null and the next access repeats the search. Platforms
	/// other than Android and iPhone reuse the iOS child name.
	/// </summary>
	public static R2SDK Instance
	{
		get
		{
			if(_instance == null)
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					_instance = fruit.gameManager.transform.FindChild("R2SdkAndroidCallbackEntry").GetComponent<R2SDK>();
				}
				else if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					_instance = fruit.gameManager.transform.FindChild("R2SdkIosCallbackEntry").GetComponent<R2SDK>();
				}
				else
				{
					_instance = fruit.gameManager.transform.FindChild("R2SdkIosCallbackEntry").GetComponent<R2SDK>();
				}
			}
			return _instance;
		}
	}

	public void init()
	{

		if(Application.platform == RuntimePlatform.Android)
		{   
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	/// <summary>
	/// On Android this only starts login and returns. The result arrives later through
	/// on_login_success or on_login_failed.
	/// </summary>
	public void login()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// The using block releases the Java class reference right after the call, so every
			// request creates a fresh one.
			using(AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc"))
			{
				jc.CallStatic("login");
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else
		{
			// The desktop path builds a login result from Utils.deviceUniqueIdentifier with empty
			// fbuid and gpuid, and runs the success handler synchronously, before login returns.
			// The id is concatenated without escaping, so it must hold no quote characters for the
			// string to stay valid JSON.
			on_login_success("{\"uid\":\""+Utils.deviceUniqueIdentifier+"\",\"fbuid\":\"\",\"gpuid\":\"\",\"sign\":\"aaaaaaaaa\",\"timestamp\":\"111111111\"}");
		}
	}
	/// <summary>
	/// Has no desktop fallback, unlike login. Off Android no relogin handler is reached from here,
	/// so OBRANOR.OnReloginSuccess and OnReloginFailed are not called.
	/// </summary>
	public void relogin()
	{
		LogUtil.GetInstance().WriteGame ("relogin");
		if(Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc"))
			{
				jc.CallStatic("relogin");
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	/// <summary>
	/// Each result handler passes the raw string on to Lua without parsing it. The log line is
	/// written first, so it is kept even if the Lua call throws.
	/// </summary>
	private void on_relogin_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_relogin_success : " + _msg);
		LuaFun.Call("OBRANOR.OnReloginSuccess",_msg);
	}

	private void on_relogin_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_relogin_failed : " + _msg);
		LuaFun.Call("OBRANOR.OnReloginFailed",_msg);
	}

	private void on_login_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_login_success:" + _msg);
		LuaFun.Call ("OBRANOR.OnLoginSuccess", _msg);
	}

	private void on_login_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_login_failed:" + _msg);
		LuaFun.Call ("OBRANOR.OnLoginFailed", _msg);
	}

	public void bindfb(string uid)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc"))
			{
				jc.CallStatic("bindfb",uid);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else
		{
			// The fallback ignores the uid argument and reports whatever Const.sdk_uid holds at
			// that moment, together with a fixed test fbuid.
			on_bindfb_success("{\"uid\":\""+Const.sdk_uid+"\",\"fbuid\":\"fbuidtest12345\"}");
		}
	}

	private void on_bindfb_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindfb_success:" + _msg);
		LuaFun.Call ("OBRANOR.OnBindFBSuccess", _msg);
	}
		
	private void on_bindfb_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindfb_failed:" + _msg);
		LuaFun.Call ("OBRANOR.OnBindFBFailed", _msg);
	}

	public void bindgp(string uid)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc"))
			{
				jc.CallStatic("bindgp",uid);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else
		{
			// Same as the bindfb fallback, but with a fixed gpuid in place of the fbuid.
			on_bindgp_success("{\"uid\":\""+Const.sdk_uid+"\",\"gpuid\":\"gpuidtest12345\"}");
		}
	}

	private void on_bindgp_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindgp_success:" + _msg);
		LuaFun.Call ("OBRANOR.OnBindGoogleSuccess", _msg);
	}

	private void on_bindgp_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindgp_failed:" + _msg);
		LuaFun.Call ("OBRANOR.OnBindGoogleFailed", _msg);
	}

	public void bindswitchfb(string uid)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc"))
			{
				jc.CallStatic("bindswitchfb",uid);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else
		{
			// Unlike the bind fallbacks, the switch fallback echoes the caller's uid and adds type
			// 1.
			on_bindswitchfb_success("{\"type\":\"1\",\"uid\":\""+uid+"\",\"fbuid\":\"fbuidtest12345\"}");
		}
	}

	private void on_bindswitchfb_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindswitchfb_success:" + _msg);
		LuaFun.Call ("OBRANOR.OnSwitchFBSuccess", _msg);
	}

	private void on_bindswitchfb_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindswitchfb_failed:" + _msg);
		LuaFun.Call ("OBRANOR.OnSwitchFBFailed", _msg);
	}

	public void bindswitchgp(string uid)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc"))
			{
				jc.CallStatic("bindswitchgp",uid);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else
		{
			on_bindswitchgp_success("{\"type\":\"1\",\"uid\":\""+uid+"\",\"gpuid\":\"gpuidtest12345\"}");
		}
	}
	private void on_bindswitchgp_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindswitchgp_success:" + _msg);
		LuaFun.Call ("OBRANOR.OnSwitchGoogleSuccess", _msg);
	}

	private void on_bindswitchgp_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_bindswitchgp_failed:" + _msg);
		LuaFun.Call ("OBRANOR.OnSwitchGoogleFailed", _msg);
	}

	/// <summary>
	/// Only Android sends a request, so elsewhere neither on_pay_success nor on_pay_failed fires.
	/// The Java signature is built from the C# argument types, so adjustTrackAmount must stay a
	/// double and the seven values must keep this order.
	/// </summary>
	public void pay(string adjustTrackToken, double adjustTrackAmount,string server_id,string player_id,string product_id,string productOrider ,string product_ext)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {	
				jc.CallStatic ("pay", adjustTrackToken, adjustTrackAmount, server_id, player_id, product_id, productOrider, product_ext);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	private void on_pay_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("Pay Success : " + _msg);
		LuaFun.Call ("OBRANOR.OnPaySuccess", _msg);
	}

	private void on_pay_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("Pay Failed : " + _msg);
		LuaFun.Call ("OBRANOR.OnPayFailed", _msg);
	}

	public void unbind(string uid, string thirdPartyType)
	{
		LogUtil.GetInstance().WriteGame ("unbind:" + uid + "thirdPartyType:" + thirdPartyType);
		if(Application.platform == RuntimePlatform.Android)
		{            
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {	
				jc.CallStatic ("unbind", uid,thirdPartyType);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else
		{
			// The fallback reports success with code 0 and an empty msg, whatever uid and
			// thirdPartyType were given.
			on_unbind_success("{\"code\":\"0\",\"msg\":\"\"}");
		}
	}

	private void on_unbind_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_unbind_success : " + _msg);
		LuaFun.Call ("OBRANOR.OnUnBindSuccess", _msg);

	}

	private void on_unbind_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_unbind_failed : " + _msg);
		LuaFun.Call ("OBRANOR.OnUnBindFailed", _msg);
	}

	public void adjustdata(string code)
	{
		if(Application.platform ==RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {
				jc.CallStatic ("adjustdata", code);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	/// <summary>
	/// money goes across as a Java double, and the four values keep this order in the static call.
	/// </summary>
	public void adjustdata_forpay(string code,string uid,double money,string type)
	{
		if(Application.platform ==RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {
				jc.CallStatic ("adjustdata_forpay", code, uid,money,type);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}

	}

	public void doFbOpenGraph(string objectId,string _namespace,string actionType,string objectType)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {
				jc.CallStatic ("doFbOpenGraph",objectId,_namespace,actionType,objectType);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}

	}

	/// <summary>
	/// The share handlers skip the log and go straight to Lua.
	/// </summary>
	private void on_doFbOpenGraph_success(string _msg)
	{
		LuaFun.Call ("OBRANOR.OnFBShareSuccess", _msg);
	}

	private void on_doFbOpenGraph_failed(string _msg)
	{
		LuaFun.Call ("OBRANOR.OnFBShareFailed", _msg);
	}

	public void gpshowAchievements()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {
				jc.CallStatic ("gpshowAchievements");
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	public void gpunlockAchievement(string achievement_id)
	{
		if(Application.platform ==RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {
				jc.CallStatic ("gpunlockAchievement", achievement_id);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}

	}

	/// <summary>
	/// increment is sent as a Java int, so the Java method is matched on an int parameter.
	/// </summary>
	public void gpincrementAchievement(string achievement_id,int increment)
	{
		if(Application.platform ==RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {
				jc.CallStatic ("gpincrementAchievement", achievement_id,increment);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}


	public void gcreportComplete(double percent,string identifier, int showing)
	{
		if(Application.platform ==RuntimePlatform.Android)
		{
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}

	private void on_reportComplete_success(string _msg)
	{

	}

	private void on_reportComplete_failed(string _msg)
	{

	}



	private void on_resume(string _msg){
	}
	private void on_pause(string _msg){

	}
	
	/// <summary>
	/// Runs on Android only. Its outcome comes back through the two handlers that follow.
	/// </summary>
	public void loginWithNewTempInGame()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc"))
			{
				jc.CallStatic("loginWithNewTempInGame");
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	private void on_loginWithNewTempInGame_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_loginWithNewTempInGame_success:"  + _msg);
		LuaFun.Call ("OBRANOR.OnLoginWithNewTempInGameSuccess", _msg);
	}
	
	private void on_loginWithNewTempInGame_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_loginWithNewTempInGame_failed:" +_msg);
		LuaFun.Call ("OBRANOR.OnLoginWithNewTempInGameFailed", _msg);
	}
}
