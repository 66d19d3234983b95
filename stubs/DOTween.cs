// Stand-in for DOTween: the Transform tweens the scripts call, with SetEase, SetLoops (yoyo),
// SetRelative and OnComplete chained after creation and applied when the tween starts on the next
// update. Tweens run on scaled time with linear easing; a tween whose target is destroyed is
// dropped without OnComplete. The updater is a hidden object kept across scenes.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, InOutQuad, InOutCubic, InOutQuint, InOutCirc, InOutFlash }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast, LocalAxisAdd }

	enum Property { LocalPosition, Position, Scale, Rotation, None }

	public class Tweener
	{
		internal Transform target;
		internal Property property;
		internal Vector3 value, from, to;
		internal float duration, elapsed;
		internal bool relative, started;
		internal int loops = 1, loopsDone;
		internal TweenCallback onComplete;

		public Tweener SetEase(Ease ease) { return this; }
		/// <summary>
		/// The loop type is ignored, so every loop plays back and forth as Yoyo does. DOTween's
		/// Restart instead jumps back to the start value at each loop.
		/// </summary>
		public Tweener SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; return this; }
		public Tweener SetRelative(bool isRelative = true) { relative = isRelative; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

		Vector3 Current
		{
			get
			{
				switch (property)
				{
					case Property.LocalPosition: return target.localPosition;
					case Property.Position: return target.position;
					case Property.Scale: return target.localScale;
					case Property.Rotation: return target.rotation.eulerAngles;
					default: return Vector3.zero;
				}
			}
			set
			{
				switch (property)
				{
					case Property.LocalPosition: target.localPosition = value; break;
					case Property.Position: target.position = value; break;
					case Property.Scale: target.localScale = value; break;
					case Property.Rotation: target.rotation = new Quaternion { eulerAngles = value }; break;
				}
			}
		}

		/// <summary>Returns false once the tween has ended or its target is gone.</summary>
		internal bool Tick(float delta)
		{
			if (target == null) return false;
			if (!started)
			{
				started = true;
				from = Current;
				to = relative ? from + value : value;
				return true;
			}
			elapsed += delta;
			float t = duration <= 0f ? 1f : Mathf.Min(elapsed / duration, 1f);
			bool backwards = loopsDone % 2 == 1;
			Current = Vector3.Lerp(backwards ? to : from, backwards ? from : to, t);
			if (t < 1f) return true;
			loopsDone++;
			elapsed = 0f;
			if (loops < 0 || loopsDone < loops) return true;
			if (onComplete != null) onComplete();
			return false;
		}
	}

	class TweenUpdater : MonoBehaviour
	{
		static TweenUpdater instance;
		readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Add(Transform target, Property property, Vector3 value, float duration)
		{
			if (instance == null)
			{
				var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideInHierarchy };
				instance = go.AddComponent<TweenUpdater>();
				DontDestroyOnLoad(go);
			}
			var tween = new Tweener { target = target, property = property, value = value, duration = duration };
			instance.tweens.Add(tween);
			return tween;
		}

		internal static void Kill(Transform target)
		{
			if (instance != null) foreach (Tweener tween in instance.tweens) if (tween.target == target) tween.target = null;
		}

		void LateUpdate()
		{
			foreach (Tweener tween in tweens.ToArray())
				if (!tween.Tick(Time.deltaTime)) tweens.Remove(tween);
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>Stops the transform's tweens where they are, without their OnComplete.</summary>
		public static void DOKill(this Transform t)
		{
			TweenUpdater.Kill(t);
		}

		/// <summary>
		/// Snapping is ignored here; DOTween rounds the values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return TweenUpdater.Add(t, Property.LocalPosition, endValue, duration);
		}

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return TweenUpdater.Add(t, Property.Position, endValue, duration);
		}

		/// <summary>The jump's arc is not drawn: it moves to the end point.</summary>
		public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return TweenUpdater.Add(t, Property.LocalPosition, endValue, duration);
		}

		public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return TweenUpdater.Add(t, Property.Position, endValue, duration);
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return TweenUpdater.Add(t, Property.Scale, endValue, duration);
		}

		public static Tweener DOScale(this Transform t, float endValue, float duration)
		{
			return TweenUpdater.Add(t, Property.Scale, new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>
		/// The mode is ignored, so LocalAxisAdd sets the given angles as the world rotation rather
		/// than adding them about the local axes as DOTween does.
		/// </summary>
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return TweenUpdater.Add(t, Property.Rotation, endValue, duration);
		}

		/// <summary>A shake or punch ends where it began, so only its time passes.</summary>
		public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			return TweenUpdater.Add(t, Property.None, Vector3.zero, duration);
		}

		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity = 1f)
		{
			return TweenUpdater.Add(t, Property.None, Vector3.zero, duration);
		}
	}
}
