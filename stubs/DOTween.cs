// Stand-in for the DOTween plug-in (DG.Tweening): the tweens that the scripts start on transforms,
// sprites and text. Each runs linearly in scaled game time (the ease is kept, not applied), loops
// (-1 forever, Yoyo or Restart), waits its delay, calls back at each loop's end and at its end, and
// stops when its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutSine, InOutBack, OutBounce }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { FastBeyond360 }

	public delegate void TweenCallback();

	public class Tweener
	{
		internal static readonly List<Tweener> all = new List<Tweener>();
		readonly UnityEngine.Object target;
		readonly Action<float> apply;
		readonly float duration;
		float delay, elapsed;
		int loops = 1, done;
		LoopType loopType;
		Ease ease;
		TweenCallback onComplete, onStepComplete;

		internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			all.Add(this);
		}

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tweener OnStepComplete(TweenCallback action) { onStepComplete = action; return this; }

		internal static void UpdateAll(float deltaTime)
		{
			foreach (Tweener tween in all.ToArray())
			{
				bool running = false;
				try { running = tween.Update(deltaTime); }
				catch (Exception error) { Engine.Report(error, tween.target, "tween"); }
				if (!running) all.Remove(tween);
			}
		}

		bool Update(float deltaTime)
		{
			if (target == null) return false;
			delay -= deltaTime;
			if (delay > 0) return true;
			elapsed += -delay;
			delay = 0;
			while (elapsed >= duration)
			{
				elapsed -= duration;
				done++;
				apply(Backward(done - 1) ? 0 : 1);
				onStepComplete?.Invoke();
				if (loops != -1 && done >= loops)
				{
					onComplete?.Invoke();
					return false;
				}
			}
			apply(Backward(done) ? 1 - elapsed / duration : elapsed / duration);
			return true;
		}

		bool Backward(int loop) => loopType == LoopType.Yoyo && loop % 2 == 1;
	}

	public static class TweenShortcuts
	{
		static Vector3 Lerp(Vector3 from, Vector3 to, float f) => from + (to - from) * f;

		public static Tweener DOLocalMoveX(this Transform transform, float to, float duration)
		{
			Vector3 from = transform.localPosition;
			return new Tweener(transform, duration, f => transform.localPosition = new Vector3(from.x + (to - from.x) * f, transform.localPosition.y, transform.localPosition.z));
		}

		public static Tweener DOLocalMove(this Transform transform, Vector3 to, float duration)
		{
			Vector3 from = transform.localPosition;
			return new Tweener(transform, duration, f => transform.localPosition = Lerp(from, to, f));
		}

		/// <summary>
		/// The snapping flag is ignored here, and in DOMoveY and DOJump too, whereas in DOTween
		/// true rounds the tweened values to whole numbers.
		/// </summary>
		public static Tweener DOMoveX(this Transform transform, float to, float duration, bool snapping = false)
		{
			float from = transform.position.x;
			return new Tweener(transform, duration, f => transform.position = new Vector3(from + (to - from) * f, transform.position.y, transform.position.z));
		}

		public static Tweener DOMoveY(this Transform transform, float to, float duration, bool snapping = false)
		{
			float from = transform.position.y;
			return new Tweener(transform, duration, f => transform.position = new Vector3(transform.position.x, from + (to - from) * f, transform.position.z));
		}

		/// <summary>Moves to the end point while hopping numJumps times, jumpPower high.</summary>
		public static Tweener DOJump(this Transform transform, Vector3 to, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Vector3 from = transform.position;
			return new Tweener(transform, duration, f => transform.position = Lerp(from, to, f) + new Vector3(0, jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * f)), 0));
		}

		public static Tweener DORotate(this Transform transform, Vector3 to, float duration, RotateMode mode)
		{
			Vector3 from = transform.eulerAngles;
			return new Tweener(transform, duration, f => transform.eulerAngles = Lerp(from, to, f));
		}

		public static Tweener DOScale(this Transform transform, Vector3 to, float duration)
		{
			Vector3 from = transform.localScale;
			return new Tweener(transform, duration, f => transform.localScale = Lerp(from, to, f));
		}

		public static Tweener DOScale(this tk2dSprite sprite, Vector3 to, float duration)
		{
			Vector3 from = sprite.scale;
			return new Tweener(sprite, duration, f => sprite.scale = Lerp(from, to, f));
		}

		public static Tweener DOScale(this tk2dTextMesh textMesh, Vector3 to, float duration)
		{
			Vector3 from = textMesh.scale;
			return new Tweener(textMesh, duration, f => textMesh.scale = Lerp(from, to, f));
		}
	}
}
