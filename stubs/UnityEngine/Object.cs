// Stand-in for the Unity engine (UnityEngine): objects, components and Instantiate, so that the
// game's scripts run without Unity. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		public string name;

		/// <summary>
		/// Copies a whole hierarchy: transforms, each component's public fields and the active flags. A
		/// field that points into the copied hierarchy is pointed at the copy.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a GameObject original works here, because a component would fail this cast;
			// Unity also accepts a component, clones its whole object and returns the copied
			// component.
			GameObject copy = copyTree(((GameObject)(Object)original).transform, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component source)
					copyFields(source, (Component)pair.Value, map);
				else
					((GameObject)pair.Value).active = ((GameObject)pair.Key).active;
			}
			copy.name = original.name + "(Clone)";
			Host.wake(copy);
			return (T)(Object)copy;
		}

		static GameObject copyTree(Transform source, Dictionary<Object, Object> map)
		{
			GameObject copy = source is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			copy.active = false;
			copy.tag = source.gameObject.tag;
			map[source.gameObject] = copy;
			foreach (Component part in source.gameObject.parts)
			{
				Component partCopy = part is Transform ? copy.transform : (Component)Activator.CreateInstance(part.GetType(), true);
				if (partCopy != copy.transform)
					copy.attach(partCopy);
				map[part] = partCopy;
			}
			foreach (Transform child in source.children)
				copyTree(child, map).transform.SetParent(copy.transform, false);
			copy.transform.localPosition = source.localPosition;
			copy.transform.localEulerAngles = source.localEulerAngles;
			copy.transform.localScale = source.localScale;
			return copy;
		}

		static void copyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
			{
				// Only public fields are copied, of any type; Unity clones serialized state
				// instead, which also takes in private fields marked SerializeField.
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					field.SetValue(copy, remap(field.GetValue(source), map));
			}
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object obj)
				return map.TryGetValue(obj, out Object copy) ? copy : value;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(remap(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> parts = new List<Component>();

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Only a RectTransform entry in the list matters here; Unity adds every listed
			// component type to the new object.
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			attach(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal void attach(Component part)
		{
			part.gameObject = this;
			parts.Add(part);
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Host.wake(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component part in parts)
			{
				if (part is T found)
					return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			T part = (T)Activator.CreateInstance(typeof(T), true);
			attach(part);
			Host.wake(this);
			return part;
		}

		/// <summary>
		/// Calls the named method, with the argument where it takes one, on every script of an active
		/// object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component part in parts.ToArray())
			{
				if (part is MonoBehaviour script)
					Host.call(script, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		/// <summary>
		/// Runs the routine up to its first yield now; Host resumes it after a later frame's Update.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Returns nothing here, where Unity's StartCoroutine returns a Coroutine handle that
			// can be yielded on or stopped.
			if (routine.MoveNext())
				Host.coroutines.Add((this, routine, Time.frameCount));
		}
	}
}
