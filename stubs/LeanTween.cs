// Stand-in for the LeanTween tweening library: tweens advance by Time.deltaTime every frame (driven by
// a LeanTween object of the scene, as the library does), start from the object's value when they
// start, end exactly on the target and then call their completion.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enum has only six members, where LeanTween's LeanTweenType has many more (linear,
/// easeInQuart, easeOutBounce and others). This stub's ease() runs every member except the five
/// named cases, including notUsed, as linear.
/// </summary>
public enum LeanTweenType
{
	notUsed,
	easeOutQuart,
	easeOutQuad,
	easeInQuad,
	easeInOutQuart,
	easeOutSine,
}

public class LTDescr
{
	internal GameObject target;
	internal float time;
	internal float delay;
	internal float passed;
	internal int frame;
	internal bool pingPong;
	internal bool forward = true;
	internal bool cancelled;
	internal LeanTweenType ease;
	internal Func<Action<float>> begin;
	internal Action<float> apply;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	/// <summary>
	/// Runs there and back until the tween is cancelled.
	/// </summary>
	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween runner;

	static LeanTween()
	{
		Host.afterReset += () => {
			tweens.Clear();
			runner = null;
		};
	}

	public static LTDescr value(GameObject obj, Action<float> callback, float from, float to, float time)
	{
		return add(obj, time, () => ratio => callback(lerp(from, to, ratio)));
	}

	public static LTDescr moveLocal(GameObject obj, Vector3 to, float time)
	{
		return add(obj, time, () => {
			Vector3 from = obj.transform.localPosition;
			return ratio => obj.transform.localPosition = new Vector3(lerp(from.x, to.x, ratio), lerp(from.y, to.y, ratio), lerp(from.z, to.z, ratio));
		});
	}

	public static LTDescr moveLocalY(GameObject obj, float to, float time)
	{
		return add(obj, time, () => {
			float from = obj.transform.localPosition.y;
			return ratio => {
				Vector3 p = obj.transform.localPosition;
				obj.transform.localPosition = new Vector3(p.x, lerp(from, to, ratio), p.z);
			};
		});
	}

	public static LTDescr scale(GameObject obj, Vector3 to, float time)
	{
		return add(obj, time, () => {
			Vector3 from = obj.transform.localScale;
			return ratio => obj.transform.localScale = new Vector3(lerp(from.x, to.x, ratio), lerp(from.y, to.y, ratio), lerp(from.z, to.z, ratio));
		});
	}

	public static LTDescr rotateY(GameObject obj, float to, float time)
	{
		return add(obj, time, () => {
			float from = obj.transform.localEulerAngles.y;
			return ratio => {
				Vector3 e = obj.transform.localEulerAngles;
				obj.transform.localEulerAngles = new Vector3(e.x, lerp(from, to, ratio), e.z);
			};
		});
	}

	/// <summary>
	/// Belongs to no object, so cancel(obj) never drops it.
	/// </summary>
	public static LTDescr delayedCall(float delay, Action callback)
	{
		return add(null, delay, () => ratio => { }).setOnComplete(callback);
	}

	/// <summary>
	/// Drops the object's tweens without completing them.
	/// </summary>
	public static void cancel(GameObject obj)
	{
		foreach (LTDescr tween in tweens)
		{
			if (tween.target == obj)
				tween.cancelled = true;
		}
		tweens.RemoveAll(tween => tween.cancelled);
	}

	static LTDescr add(GameObject target, float time, Func<Action<float>> begin)
	{
		if (runner == null)
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		LTDescr tween = new LTDescr { target = target, time = time, begin = begin, frame = Time.frameCount };
		tweens.Add(tween);
		return tween;
	}

	/// <summary>
	/// A tween made during this frame starts on the next one.
	/// </summary>
	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.cancelled || tween.frame == Time.frameCount)
				continue;
			float delta = Time.deltaTime;
			if (tween.apply == null)
			{
				tween.delay -= delta;
				if (0 < tween.delay)
					continue;
				tween.apply = tween.begin();
				delta = -tween.delay;
			}
			tween.passed += delta;
			float ratio = tween.time <= 0 ? 1 : Math.Min(tween.passed / tween.time, 1);
			tween.apply(ease(tween.ease, tween.forward ? ratio : 1 - ratio));
			if (ratio < 1)
				continue;
			if (tween.pingPong)
			{
				tween.forward = !tween.forward;
				tween.passed = 0;
				continue;
			}
			tweens.Remove(tween);
			if (tween.onComplete != null)
				tween.onComplete();
		}
	}

	static float lerp(float from, float to, float ratio)
	{
		return ratio == 1 ? to : from + (to - from) * ratio;
	}

	static float ease(LeanTweenType type, float r)
	{
		switch (type)
		{
			case LeanTweenType.easeOutQuart:
				return 1 - (float)Math.Pow(1 - r, 4);
			case LeanTweenType.easeOutQuad:
				return 1 - (1 - r) * (1 - r);
			case LeanTweenType.easeInQuad:
				return r * r;
			case LeanTweenType.easeInOutQuart:
				return r < 0.5f ? 8 * r * r * r * r : 1 - (float)Math.Pow(2 - 2 * r, 4) / 2;
			case LeanTweenType.easeOutSine:
				return (float)Math.Sin(r * Math.PI / 2);
			default:
				return r;
		}
	}
}
