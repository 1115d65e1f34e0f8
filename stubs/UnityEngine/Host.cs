// The stand-in's own part, not Unity's: the host that runs the frames (Awake, Start, FixedUpdate with
// 2D physics, Update, coroutines), feeds a touch or a key for one frame, sees that the game asked to
// quit, and starts afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> started = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedTime;

		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool quitRequested;

		/// <summary>
		/// Raised by reset, so that other stand-ins drop what they keep for one run.
		/// </summary>
		public static event Action afterReset;

		/// <summary>
		/// A finger touches the screen at this point during the next frame.
		/// </summary>
		public static void touch(Vector2 point)
		{
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = point });
		}

		/// <summary>
		/// The key is down during the next frame.
		/// </summary>
		public static void pressKey(KeyCode key)
		{
			Input.keys.Add(key);
		}

		/// <summary>
		/// Runs frames of FrameTime for these seconds, one frame at least.
		/// </summary>
		public static void run(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); 0 < i; i--)
				step(FrameTime);
		}

		public static void step(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			runStarts();
			fixedTime += Time.deltaTime;
			while (Time.fixedDeltaTime <= fixedTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				each("FixedUpdate");
				Physics2D.step();
			}
			each("Update");
			foreach ((MonoBehaviour owner, IEnumerator routine, int frame) coroutine in coroutines.ToArray())
			{
				if (coroutine.frame == Time.frameCount)
					continue;
				coroutines.Remove(coroutine);
				if (coroutine.owner.gameObject.activeInHierarchy && coroutine.routine.MoveNext())
					coroutines.Add((coroutine.owner, coroutine.routine, Time.frameCount));
			}
			Input.touches.Clear();
			Input.keys.Clear();
		}

		/// <summary>
		/// Forgets every object and all input, as a new start of the program would.
		/// </summary>
		public static void reset()
		{
			objects.Clear();
			coroutines.Clear();
			pending.Clear();
			started.Clear();
			Physics2D.reset();
			Input.touches.Clear();
			Input.keys.Clear();
			fixedTime = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			quitRequested = false;
			afterReset?.Invoke();
		}

		/// <summary>
		/// The components of type T on objects that are active in the hierarchy.
		/// </summary>
		public static IEnumerable<T> findAll<T>()
		{
			foreach (GameObject obj in objects.ToArray())
			{
				if (!obj.activeInHierarchy)
					continue;
				foreach (Component part in obj.parts)
				{
					if (part is T found)
						yield return found;
				}
			}
		}

		/// <summary>
		/// Runs Awake on each script of an object and its children that has become active in the
		/// hierarchy for the first time.
		/// </summary>
		internal static void wake(GameObject obj)
		{
			if (!obj.activeInHierarchy)
				return;
			foreach (Component part in obj.parts.ToArray())
			{
				if (part is MonoBehaviour script && !script.awoken)
				{
					script.awoken = true;
					pending.Add(script);
					call(script, "Awake", null);
				}
			}
			foreach (Transform child in obj.transform.children.ToArray())
				wake(child.gameObject);
		}

		static void runStarts()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour script in pending.ToArray())
				{
					if (script.enabled && script.gameObject.activeInHierarchy)
					{
						any = true;
						pending.Remove(script);
						started.Add(script);
						call(script, "Start", null);
					}
				}
			}
		}

		static void each(string message)
		{
			foreach (MonoBehaviour script in started.ToArray())
			{
				if (script.enabled && script.gameObject.activeInHierarchy)
					call(script, message, null);
			}
		}

		/// <summary>
		/// Calls a script's method by name, private ones and those of base classes included, with the
		/// argument where it takes one.
		/// </summary>
		internal static void call(MonoBehaviour script, string name, object arg)
		{
			Type type = script.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1)
							method = m;
					}
				}
				methods[(type, name)] = method;
			}
			if (method != null)
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { arg }, null);
		}
	}
}
