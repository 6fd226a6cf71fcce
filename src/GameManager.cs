using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LuaInterface;

/// <summary>
/// The boot scene's root. On start it fills fruit with the game's managers, starts the Lua VM,
/// runs the Lua entry and binds the LuaFun functions; Lua drives the game from there.
/// </summary>
public class GameManager : MonoBehaviour
{
	public delegate void LuaExecute(object param);

	/// <summary>
	/// The Lua entry run at start, relative to the game's folder.
	/// </summary>
	public static string luaEntry = "Lua/Main.lua";

	public LuaScriptMgr uluaMgr;
	public LuaExecute delayExecute;
	public LuaExecute luaCoroutineFunc;

	Dictionary<string, Coroutine> _Invokes = new Dictionary<string, Coroutine>();
	float _SecondTime;

	void Start()
	{
		fruit.manager = gameObject;
		fruit.gameManager = this;
		fruit.scenceManager = gameObject.AddComponent<ScenceManager>();
		fruit.resourceManager = gameObject.AddComponent<ResourceManager>();
		fruit.audioManager = gameObject.AddComponent<AudioManager>();
		fruit.photoManager = gameObject.AddComponent<PhotoManager>();
		fruit.voiceManager = gameObject.AddComponent<VoiceManager>();
		fruit.serverTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		LogUtil.GetInstance().WriteGame("<GameManager> Boot");

		uluaMgr = new LuaScriptMgr();
		uluaMgr.DoFile(Path.Combine(AppContext.BaseDirectory, luaEntry));
		LuaFun.timeFormat = uluaMgr.GetLuaFunction("timeFormat");
		LuaFun.buildingSetTime = uluaMgr.GetLuaFunction("buildingSetTime");
		LuaFun.buildingSetTransfrom = uluaMgr.GetLuaFunction("buildingSetTransfrom");
		LuaFun.buildingSelect = uluaMgr.GetLuaFunction("buildingSelect");
		LuaFun.buildingHeadAction = uluaMgr.GetLuaFunction("buildingHeadAction");
		LuaFun.npcTouch = uluaMgr.GetLuaFunction("LoaclNPCTouch");
		LuaFun.numFormat = uluaMgr.GetLuaFunction("numFormat");
		LuaFun.photoCustomHead = uluaMgr.GetLuaFunction("photoCustomHead");
		LuaFun.ping = uluaMgr.GetLuaFunction("ping");
		LuaFun.gameManagerPlayVoice = uluaMgr.GetLuaFunction("gameManagerPlayVoice");
		LuaFun.gameManagerStopVoice = uluaMgr.GetLuaFunction("gameManagerStopVoice");
	}

	void Update()
	{
		// The server clock moves on by whole seconds.
		_SecondTime += Time.deltaTime;
		while (_SecondTime >= 1f)
		{
			_SecondTime -= 1f;
			fruit.serverTime++;
		}
	}

	/// <summary>
	/// Lua reports that its scripts have finished starting.
	/// </summary>
	public void OnInited()
	{
		LogUtil.GetInstance().WriteGame("<GameManager> Lua Inited");
	}

	/// <summary>
	/// Calls delayExecute(param) after delay seconds, unless GameInvoke_Stop(key) comes first; a call
	/// still waiting under key is replaced.
	/// </summary>
	public void GameInvoke(float delay, object param, string key)
	{
		GameInvoke_Stop(key);
		_Invokes[key] = StartCoroutine(DelayInvoke(delay, param, key));
	}

	public void GameInvoke_Stop(string key)
	{
		Coroutine co;
		if (_Invokes.TryGetValue(key, out co))
		{
			StopCoroutine(co);
			_Invokes.Remove(key);
		}
	}

	IEnumerator DelayInvoke(float delay, object param, string key)
	{
		yield return new WaitForSeconds(delay);
		_Invokes.Remove(key);
		delayExecute(param);
	}

	/// <summary>
	/// Hands id to luaCoroutineFunc from a coroutine, on the next frame.
	/// </summary>
	public void LuaStartCoroutine(int id)
	{
		StartCoroutine(LuaCoroutine(id));
	}

	IEnumerator LuaCoroutine(int id)
	{
		yield return null;
		luaCoroutineFunc(id);
	}

	/// <summary>
	/// Posts the file as the form's "file" field. Progress goes to Lua's UpLoadProgress, and the
	/// result to the log and to Lua's UpLoad.
	/// </summary>
	public void UploadFile(string url, string filePath, string fileName)
	{
		StartCoroutine(Upload(url, filePath, fileName));
	}

	IEnumerator Upload(string url, string filePath, string fileName)
	{
		WWWForm form = new WWWForm();
		form.AddBinaryData("file", File.ReadAllBytes(filePath), fileName);
		WWW www = new WWW(url, form);
		while (!www.isDone)
		{
			LuaFun.Call(NotifyConst.UPLOAD_PROGRESS, fileName, www.progress);
			yield return null;
		}
		LogUtil.GetInstance().WriteGame("<GameManager> " + NotifyConst.UPLOAD + " " + fileName + ": " + (www.error ?? www.text));
		LuaFun.Call(NotifyConst.UPLOAD, fileName, www.error == null, www.error ?? www.text);
	}

	/// <summary>
	/// The design resolution's content scale belongs to the screen, which the desktop build does
	/// not scale.
	/// </summary>
	public static void setDesignContentScale()
	{
	}

	/// <summary>
	/// A message from the voice plugin.
	/// </summary>
	public void LatMessage(string msg)
	{
		LogUtil.GetInstance().WriteGame("<GameManager> LatMessage: " + msg);
	}
}
