// Stand-in for the DOTween tween library (DG.Tweening): tweens advance with the engine's frames,
// in linear motion whatever the Ease, with delays, From, loops, sequences, delayed calls and
// callbacks. A tween whose target is destroyed dies without calling back.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, InBack, InQuad, OutBack, OutBounce, OutQuad, OutQuint }
	public enum RotateMode { Fast, WorldAxisAdd }
	public enum LoopType { Restart, Yoyo }

	public class Tween
	{
		internal UnityEngine.Object target;
		internal float delay, duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenCallback onStart, onComplete;
		internal bool started, done, nested;

		internal bool TargetGone { get { return !ReferenceEquals(target, null) && target == null; } }
		internal float Total { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		internal virtual void Begin() { }
		internal virtual void Apply(float t) { }

		/// <summary>Moves the tween to a time from its own start.</summary>
		internal void Goto(float at)
		{
			if (done) return;
			if (TargetGone) { done = true; return; }
			elapsed = at;
			if (at < delay) return;
			if (!started)
			{
				started = true;
				Begin();
				if (onStart != null) onStart();
				if (done || TargetGone) { done = true; return; }
			}
			float run = at - delay;
			int loop = duration <= 0 ? 0 : (int)(run / duration);
			bool finished = loops >= 0 && run >= duration * loops;
			float t = finished || duration <= 0 ? 1 : run / duration - loop;
			if (finished) loop = loops - 1;
			Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
			if (finished)
			{
				done = true;
				if (onComplete != null) onComplete();
			}
		}
	}

	public class Tweener : Tween
	{
		internal Func<Action<float>> setup, setupFrom;
		Action<float> apply;
		internal override void Begin() { if (apply == null) apply = setup(); }
		internal override void Apply(float t) { apply(t); }
		internal void MakeFrom() { apply = setupFrom(); apply(0); }
	}

	public class Sequence : Tween
	{
		struct Item { public float at; public Tween tween; public TweenCallback callback; }
		List<Item> items = new List<Item>();
		float end;

		public Sequence Append(Tween t)
		{
			t.nested = true;
			if (ReferenceEquals(target, null)) target = t.target;
			items.Add(new Item { at = end, tween = t });
			end += t.Total;
			duration = end;
			return this;
		}
		public Sequence AppendInterval(float interval) { end += interval; duration = end; return this; }
		public Sequence AppendCallback(TweenCallback callback) { items.Add(new Item { at = end, callback = callback }); return this; }
		public Sequence PrependInterval(float interval)
		{
			for (int i = 0; i < items.Count; i++) { Item it = items[i]; it.at += interval; items[i] = it; }
			end += interval;
			duration = end;
			return this;
		}

		internal override void Apply(float t)
		{
			float now = t * duration;
			// Finished tweens and fired callbacks stay finished, so a looped sequence does not
			// replay them; DOTween replays the whole sequence on each loop.
			for (int i = 0; i < items.Count; i++)
			{
				Item it = items[i];
				if (now < it.at - 1e-5f) continue;
				if (it.tween != null) it.tween.Goto(now - it.at);
				else if (it.callback != null) { items[i] = new Item { at = it.at }; it.callback(); }
			}
		}
	}

	public static class DOTween
	{
		static List<Tween> tweens = new List<Tween>();

		static DOTween() { Engine.frameHooks.Add(Update); }

		internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

		public static Sequence Sequence() { return Add(new Sequence()); }
		public static void KillAll() { tweens.Clear(); }

		static void Update(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.nested) { tweens.Remove(t); continue; }
				try { t.Goto(t.elapsed + dt); }
				catch (Exception e) { t.done = true; Engine.Out.WriteLine("EXCEPTION in tween: " + e); }
				if (t.done) tweens.Remove(t);
			}
		}

		internal static Tweener To<T>(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, T> end, float duration, Func<T, T, float, T> lerp)
		{
			Tweener tw = new Tweener { target = target, duration = duration };
			tw.setup = () => { T a = get(), b = end(a); return t => set(lerp(a, b, t)); };
			tw.setupFrom = () => { T b = get(), a = end(b); return t => set(lerp(a, b, t)); };
			return Add(tw);
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback)
		{
			return DOTween.Add(new Tween { delay = delay, onComplete = callback });
		}
	}

	public static class TweenExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return Vector3.Lerp(a, b, t); }
		static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

		public static Tweener DOMove(this Transform t, Vector3 to, float duration)
		{
			return DOTween.To(t, () => t.position, v => t.position = v, a => to, duration, Lerp);
		}
		public static Tweener DOScale(this Transform t, Vector3 to, float duration)
		{
			return DOTween.To(t, () => t.localScale, v => t.localScale = v, a => to, duration, Lerp);
		}
		public static Tweener DOScale(this Transform t, float to, float duration) { return t.DOScale(new Vector3(to, to, to), duration); }
		/// <summary>
		/// Lerps each Euler angle on its own: with Fast, going from 350 to 10 degrees on y turns
		/// 340 degrees back through 180, where DOTween takes the short 20-degree way.
		/// </summary>
		public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
		{
			return DOTween.To(t, () => t.rotation.eulerAngles, v => t.rotation = new Quaternion { eulerAngles = v },
				a => mode == RotateMode.WorldAxisAdd ? a + to : to, duration, Lerp);
		}
		public static Tweener DOFade(this Image image, float to, float duration)
		{
			return DOTween.To(image, () => image.color.a, v => image.color = new Color(image.color.r, image.color.g, image.color.b, v), a => to, duration, Lerp);
		}
		public static Tweener DOFade(this SpriteRenderer sprite, float to, float duration)
		{
			return DOTween.To(sprite, () => sprite.color.a, v => sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, v), a => to, duration, Lerp);
		}
		public static Tweener DOFillAmount(this Image image, float to, float duration)
		{
			return DOTween.To(image, () => image.fillAmount, v => image.fillAmount = v, a => to, duration, Lerp);
		}

		/// <summary>
		/// Ignored here, so every tween moves linearly; DOTween applies the chosen curve, and
		/// without SetEase it uses its default ease, OutQuad.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T OnStart<T>(this T t, TweenCallback callback) where T : Tween { t.onStart = callback; return t; }
		public static T OnComplete<T>(this T t, TweenCallback callback) where T : Tween { t.onComplete = callback; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}
		/// <summary>Jumps to the given value at once and tweens back to the current one.</summary>
		public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
	}
}
