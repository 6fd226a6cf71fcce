// Stand-in for the Unity engine's MonoBehaviour, its messages, coroutines and Invoke, and the player loop, whose render step hands cameras' image effects blank screen images.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] bool _Awoken, _Enabled;
		[NonSerialized] internal bool started;

		static readonly Dictionary<Tuple<Type, string>, MethodInfo> s_Messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

		// Calls a method by name with the given arguments, private and inherited ones included; errors are logged.
		internal void Send(string message, params object[] args)
		{
			var key = Tuple.Create(GetType(), message);
			MethodInfo m;
			if (!s_Messages.TryGetValue(key, out m))
			{
				for (Type t = GetType(); m == null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.GetTypeArray(args), null);
				s_Messages[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Console.Error.WriteLine(e); }
		}

		internal void SetLive(bool on)
		{
			if (on)
			{
				if (!_Awoken)
				{
					_Awoken = true;
					EngineLoop.behaviours.Add(this);
					Send("Awake");
				}
				if (!_Enabled && gameObject.activeInHierarchy && !destroyed)
				{
					_Enabled = true;
					Send("OnEnable");
				}
				return;
			}
			EngineLoop.coroutines.RemoveAll(c => c.owner == this);
			if (_Enabled)
			{
				_Enabled = false;
				Send("OnDisable");
			}
		}

		internal void Kill()
		{
			SetLive(false);
			if (_Awoken) Send("OnDestroy");
			destroyed = true;
		}

		// Runs the routine to its first yield; fails on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			EngineLoop.coroutines.Add(c);
			EngineLoop.Step(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine) { EngineLoop.coroutines.Remove(routine); }

		public void StopCoroutine(IEnumerator routine) { EngineLoop.coroutines.RemoveAll(c => c.owner == this && c.routine == routine); }

		// Fires after the delay even while the object is inactive.
		public void Invoke(string methodName, float time) { EngineLoop.After(time, () => { if (this) Send(methodName); }, Tuple.Create(this, methodName)); }

		public void CancelInvoke(string methodName) { EngineLoop.Cancel(Tuple.Create(this, methodName)); }

		/// <summary>
		/// Writes straight to standard output, whereas Unity's print goes through Debug.Log into
		/// the player log and console.
		/// </summary>
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int frame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Not engine API: the player loop, for the host and the tests.
	public static class EngineLoop
	{
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Tuple<float, Action, object>> s_Timers = new List<Tuple<float, Action, object>>();

		// key names the timer for Cancel.
		internal static void After(float delay, Action action, object key = null) { s_Timers.Add(Tuple.Create(Time.time + delay, action, key)); }

		internal static void Cancel(object key) { s_Timers.RemoveAll(t => key.Equals(t.Item3)); }

		// Advances one frame of deltaTime seconds: pending Starts, Update, coroutines waiting on null, seconds or a
		// WWW, due Invokes and delayed Destroys, LateUpdate, tweens, cameras' OnRenderImage, end-of-frame coroutines, then
		// deferred Destroys.
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			MonoBehaviour[] pending;
			while ((pending = behaviours.Where(b => !b.started && Live(b)).ToArray()).Length > 0)
				foreach (MonoBehaviour b in pending)
				{
					b.started = true;
					b.Send("Start");
				}
			SendAll("Update");
			Resume(c => c.frame < Time.frameCount && !(c.wait is WaitForEndOfFrame)
				&& (c.wait is WaitForSeconds ? Time.time >= c.resumeAt : !(c.wait is WWW) || ((WWW)c.wait).isDone));
			foreach (var timer in s_Timers.Where(t => t.Item1 <= Time.time).ToArray())
			{
				s_Timers.Remove(timer);
				timer.Item2();
			}
			SendAll("LateUpdate");
			DG.Tweening.Tween.TickAll(deltaTime);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b) && b.GetComponent<Camera>() != null) b.Send("OnRenderImage", new RenderTexture(Screen.width, Screen.height, 0), new RenderTexture(Screen.width, Screen.height, 0));
			Resume(c => c.wait is WaitForEndOfFrame);
			for (int i = 0; i < pendingDestroy.Count; i++) DestroyNow(pendingDestroy[i]);
			pendingDestroy.Clear();
			behaviours.RemoveAll(b => b.destroyed);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

		static void SendAll(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) b.Send(message);
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (Coroutine c in coroutines.Where(due).ToArray())
				if (coroutines.Contains(c)) Step(c);
		}

		internal static void Step(Coroutine c)
		{
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine(e); }
			if (!more) coroutines.Remove(c);
			if (!coroutines.Contains(c)) return;
			c.wait = c.routine.Current;
			c.frame = Time.frameCount;
			if (c.wait is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.wait).seconds;
		}

		static void DestroyNow(Object o)
		{
			if (!o) return;
			var go = o as GameObject;
			if (go != null)
			{
				go.transform.Attach(null);
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
			}
			var b = o as MonoBehaviour;
			if (b != null) b.Kill();
			var comp = o as Component;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
			o.destroyed = true;
		}
	}
}
