// Stand-in for the Unity engine (UnityEngine): colliders, a raycast for touches and simple 2D overlap
// physics that sends the trigger and collision messages. Bodies are not moved by it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A touch area: its XY bounds come from its world position and scale times size.
	/// </summary>
	public class BoxCollider : Behaviour
	{
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest active box (smallest z at or beyond the origin) whose XY bounds hold the
		/// origin. The ray runs along +z, as the game casts it.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Host.findAll<BoxCollider>())
			{
				Vector3 center = box.transform.position;
				Vector3 scale = box.transform.lossyScale;
				if (box.enabled && center.z >= origin.z && center.z < nearest
					&& Math.Abs(origin.x - center.x) <= Math.Abs(box.size.x * scale.x) / 2
					&& Math.Abs(origin.y - center.y) <= Math.Abs(box.size.y * scale.y) / 2)
				{
					nearest = center.z;
					hit.transform = box.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class Collision2D
	{
		public Transform transform;
	}

	static class Physics2D
	{
		static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		internal static void reset()
		{
			contacts.Clear();
		}

		/// <summary>
		/// A new overlap sends OnTriggerEnter2D (either is a trigger) or OnCollisionEnter2D to both
		/// objects; an ended trigger overlap sends OnTriggerExit2D. A disabled or inactive collider's
		/// contacts are dropped without a message.
		/// </summary>
		internal static void step()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (Collider2D collider in Host.findAll<Collider2D>())
			{
				if (collider.enabled)
					colliders.Add(collider);
			}
			Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i].id < colliders[j].id ? colliders[i] : colliders[j];
					Collider2D b = a == colliders[i] ? colliders[j] : colliders[i];
					if (!overlap(a, b))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now[(a, b)] = trigger;
					if (!contacts.ContainsKey((a, b)))
						send(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
				}
			}
			foreach (KeyValuePair<(Collider2D, Collider2D), bool> contact in contacts)
			{
				Collider2D a = contact.Key.Item1, b = contact.Key.Item2;
				if (contact.Value && !now.ContainsKey(contact.Key) && live(a) && live(b))
					send(a, b, "OnTriggerExit2D", true);
			}
			contacts = now;
		}

		static bool live(Collider2D collider)
		{
			return collider.enabled && collider.gameObject.activeInHierarchy;
		}

		static void send(Collider2D a, Collider2D b, string message, bool trigger)
		{
			a.gameObject.SendMessage(message, trigger ? b : (object)new Collision2D { transform = b.transform });
			b.gameObject.SendMessage(message, trigger ? a : (object)new Collision2D { transform = a.transform });
		}

		static bool overlap(Collider2D a, Collider2D b)
		{
			if (a is BoxCollider2D && b is CircleCollider2D)
				return overlap(b, a);
			Vector3 pa = a.transform.position, pb = b.transform.position;
			if (a is CircleCollider2D circle)
			{
				float radius = circle.radius * Math.Max(Math.Abs(a.transform.lossyScale.x), Math.Abs(a.transform.lossyScale.y));
				if (b is CircleCollider2D other)
				{
					float sum = radius + other.radius * Math.Max(Math.Abs(b.transform.lossyScale.x), Math.Abs(b.transform.lossyScale.y));
					return Vector2.Distance(pa, pb) < sum;
				}
				Vector2 half = halfSize((BoxCollider2D)b);
				float nearX = Math.Clamp(pa.x, pb.x - half.x, pb.x + half.x);
				float nearY = Math.Clamp(pa.y, pb.y - half.y, pb.y + half.y);
				return Vector2.Distance(pa, new Vector2(nearX, nearY)) < radius;
			}
			Vector2 ha = halfSize((BoxCollider2D)a), hb = halfSize((BoxCollider2D)b);
			return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
		}

		static Vector2 halfSize(BoxCollider2D box)
		{
			Vector3 scale = box.transform.lossyScale;
			return new Vector2(Math.Abs(box.size.x * scale.x) / 2, Math.Abs(box.size.y * scale.y) / 2);
		}
	}
}
