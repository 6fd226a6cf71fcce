// Stand-in for the DOTween tween library: the shortcut tweens the game calls, linear, ticked by EngineLoop.RunFrame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public abstract class Tween
	{
		static readonly List<Tween> s_Playing = new List<Tween>();

		protected Tween() { s_Playing.Add(this); }

		public void Kill() { s_Playing.Remove(this); }

		internal abstract void Tick(float deltaTime);

		internal static void TickAll(float deltaTime)
		{
			foreach (Tween t in s_Playing.ToArray()) t.Tick(deltaTime);
		}
	}

	// Reads its start value on its first tick, then moves to the end value over the duration; killed when done
	// or when its target is destroyed.
	public class Tweener : Tween
	{
		readonly UnityEngine.Object _Target;
		readonly float _Duration;
		readonly Func<Action<float>> _Begin;
		Action<float> _Apply;
		float _Elapsed;

		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			_Target = target;
			_Duration = duration;
			_Begin = begin;
		}

		internal override void Tick(float deltaTime)
		{
			if (!_Target)
			{
				Kill();
				return;
			}
			if (_Apply == null) _Apply = _Begin();
			_Elapsed += deltaTime;
			// Progress goes straight into the lerp, so motion is linear; DOTween itself applies
			// its default ease, OutQuad, unless another is set.
			float t = _Duration > 0 ? Math.Min(1, _Elapsed / _Duration) : 1;
			_Apply(t);
			if (t >= 1) Kill();
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 from = target.position; return t => target.position = Vector3.Lerp(from, endValue, t); });
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 from = target.localPosition; return t => target.localPosition = Vector3.Lerp(from, endValue, t); });
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 from = target.localScale; return t => target.localScale = Vector3.Lerp(from, endValue, t); });
		}

		// Fast turns each angle the short way; FastBeyond360 turns by the full difference of the angles.
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localEulerAngles, by = endValue - from;
				if (mode != RotateMode.FastBeyond360) by = new Vector3(Short(by.x), Short(by.y), Short(by.z));
				return t => target.localEulerAngles = from + by * t;
			});
		}

		static float Short(float angle)
		{
			angle %= 360;
			return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => { float from = target.alpha; return t => target.alpha = from + (endValue - from) * t; });
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector2 from = target.anchoredPosition; return t => target.anchoredPosition = Vector2.Lerp(from, endValue, t); });
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			return new Tweener(target, duration, () => { Vector2 from = target.sizeDelta; return t => target.sizeDelta = Vector2.Lerp(from, endValue, t); });
		}
	}
}
