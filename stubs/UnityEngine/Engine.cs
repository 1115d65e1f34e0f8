// Stand-in for the Unity engine (UnityEngine): time, input, camera, audio, canvas groups, logging and
// the application. No rendering and no sound; Host.cs feeds the input and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		Escape,
	}

	public enum TouchPhase
	{
		Began,
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}
	}

	/// <summary>
	/// Screen points are world units here: the camera only adds its own z.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Host.findAll<Camera>())
					return camera;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x, position.y, transform.position.z + position.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		static string dataPath;

		/// <summary>
		/// The folder in GAME_DATA_DIR, else one in the user's local application data; the host may
		/// set another.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				return dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_DIR")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "one-touch-game");
			}
			set { dataPath = value; }
		}

		public static void Quit()
		{
			Host.quitRequested = true;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.Events
{
}
