/*
 * Wraps a second native login and payment layer. On Android it is reached through methods on the
 * current Unity activity rather than through a static Java class. Each request fetches
 * UnityPlayer.currentActivity inside nested using blocks, calls one splus* method on it, and
 * returns without waiting. Results come back through private handlers that log the message and
 * hand the string to a matching Splus Lua function. getLoginType and AdjustGameLevelData instead
 * call static methods on the same helper Java class that R2SDK uses. No request here calls a
 * result handler itself, so there is no desktop fallback.
 */
using UnityEngine;

public class SplusSDK : MonoBehaviour
{
	private static SplusSDK _instance = null;
	/// <summary>
	/// Same lazy lookup as R2SDK.Instance, but with the Sdk*CallbackEntry child names. Platforms
	/// other than Android and iPhone use the iOS name.
	/// </summary>
	public static SplusSDK Instance
	{
		get
		{
			if(_instance == null)
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					_instance = fruit.gameManager.transform.FindChild("SdkAndroidCallbackEntry").GetComponent<SplusSDK>();
				}
				else if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					_instance = fruit.gameManager.transform.FindChild("SdkIosCallbackEntry").GetComponent<SplusSDK>();
				}
				else
				{
					_instance = fruit.gameManager.transform.FindChild("SdkIosCallbackEntry").GetComponent<SplusSDK>();
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Asks the activity to run splusInit. The three init handlers that follow forward any reported
	/// outcome to Lua.
	/// </summary>
	public void init()
	{
		
		LogUtil.GetInstance().WriteGame ("SplusSDK init()");
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				LogUtil.GetInstance().WriteGame ("SplusSDK com.unity3d.player.UnityPlayer");
				// currentActivity is a static field of UnityPlayer. Disposing the returned object
				// frees only the local Java reference, not the activity itself.
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					
					LogUtil.GetInstance().WriteGame ("SplusSDK splusInit");
					jo.Call("splusInit");
					
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{

		}
	}
	
	private void on_init_sdk(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_init_sdk:" + _msg);
		LuaFun.Call ("Splus.OnSDKInit", _msg);
	}
	
	private void on_init_success(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_init_success:" + _msg);
		LuaFun.Call ("Splus.OnSDKInitSuccess", _msg);
	}
	
	private void on_init_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("on_init_failed:" + _msg);
		LuaFun.Call ("Splus.OnSDKInitFailed", _msg);
	}
	
	public void login()
	{
		LogUtil.GetInstance().WriteGame ("SplusSDK login()");
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				LogUtil.GetInstance().WriteGame ("SplusSDK com.unity3d.player.UnityPlayer");
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					LogUtil.GetInstance().WriteGame ("SplusSDK splusLogin");
					jo.Call("splusLogin");
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	private void on_login_success(string _msg)
	{

		LogUtil.GetInstance().WriteGame ("on_login_success:" + _msg);
		LuaFun.Call ("Splus.OnLoginSuccess", _msg);
	}
	
	private void on_login_failed(string _msg)
	{
		
		LogUtil.GetInstance().WriteGame ("on_login_failed:" + _msg);
		LuaFun.Call ("Splus.OnLoginFailed", _msg);

	}
	
	/// <summary>
	/// _money is an int, so the activity method must take an int in that position. The call passes
	/// _product_orider before _product_id, the reverse of this method's parameter order, so the
	/// order here must follow the activity method's signature.
	/// </summary>
	public void pay(int _money, string _server_id, string _server_name, string _player_id, string _player_name, 
	                string _product_id ,string _product_name, string _product_orider, string _product_ext, string _role_level, string _product_detail)
	{
		// Start is logged on every platform, but Begin and End only on Android. A log that shows
		// Begin without End means splusRecharge threw or never returned.
		LogUtil.GetInstance().WriteGame ("------------------ Pay Start ------------------");
		if(Application.platform == RuntimePlatform.Android)
		{

			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {					
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))					
				{
					LogUtil.GetInstance().WriteGame ("------------------ Pay Begin ------------------");
					jo.Call ("splusRecharge", _money, _server_id, _server_name, _player_id, _player_name,
					         _product_orider, _product_id, _product_name, _product_ext, _role_level, _product_detail);
					LogUtil.GetInstance().WriteGame ("------------------ Pay End ------------------");
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	private void on_pay_sucess(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("Pay Success: " + _msg);
		LuaFun.Call ("Splus.OnPaySuccess", _msg);
	}
	
	private void on_pay_failed(string _msg)
	{
		LogUtil.GetInstance().WriteGame ("Pay Failed: " + _msg);
		LuaFun.Call ("Splus.OnPayFailed", _msg);
	}
	
	private void on_get_pay_order_id(string _msg)
	{
		
	}
	
	/// <summary>
	/// Reads the login type synchronously from the helper class. Every platform but Android gets 0,
	/// which cannot be told apart from a real type 0.
	/// </summary>
	public int getLoginType()
	{
		int result = 0;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {					
				result = jc.CallStatic<int> ("getLoginType");
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
		return result;
	}
	
	/// <summary>
	/// Unlike the activity-based requests, this goes to a static method of the helper class.
	/// </summary>
	public void AdjustGameLevelData(string code)
	{	
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc =new AndroidJavaClass("com.pririrel.ghpluslib.GhFunc")) {

				jc.CallStatic ("AdjustGameLevelData", code);
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{

		}
	}
	
	public void open_user_center()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("splusEnterUser");
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	public void logout()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("splusLogout");
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	private void on_logout(string _msg)
	{
		
		LogUtil.GetInstance().WriteGame ("on_logout: " + _msg);
		LuaFun.Call("Splus.OnLogout", _msg);
	}
	
	public void bbs()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("splusBBS");
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	public void exit()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("splusExitGame");
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	/// <summary>
	/// The begin and end log lines show whether splusSwitchAccount returned.
	/// </summary>
	public void switch_account()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					LogUtil.GetInstance().WriteGame ("splusSwitchAccount begin");
					jo.Call("splusSwitchAccount");
					LogUtil.GetInstance().WriteGame ("splusSwitchAccount end");
				}
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	/// <summary>
	/// All eight strings go to splusSendGameStatics in this order, and no result handler exists for
	/// this call.
	/// </summary>
	public void upload_stats(string _server_id, string _server_name, string _player_id, string _player_name, string _level, string _stats_info, string _extend1, string _extend2)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("splusSendGameStatics", _server_id, _server_name, _player_id, _player_name, _level, _stats_info, _extend1, _extend2);
				}
			}
			
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
		}
	}
	
	private void on_resume(string _msg)
	{
		
	}
	private void on_pause(string _msg)
	{
		
	}
	
	void Update()
	{
		
	}
	
}
