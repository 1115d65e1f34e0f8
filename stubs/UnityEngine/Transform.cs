// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform. World values compose
// translation, scale and rotation about z.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 _localPosition;
		Vector3 _localEulerAngles;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		/// <summary>
		/// Each angle reads back in [0, 360).
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return _localEulerAngles; }
			set { _localEulerAngles = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
		}

		public Transform parent { get { return _parent; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		internal float worldAngle { get { return (_parent == null ? 0 : _parent.worldAngle) + _localEulerAngles.z; } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = _parent == null ? Vector3.one : _parent.lossyScale;
				return new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (_parent == null)
					return _localPosition;
				Vector3 s = _parent.lossyScale;
				// Only the parent's z angle turns the offset, so x and y rotations of parents have
				// no effect here, unlike Unity's full rotation.
				Vector3 r = rotate(new Vector3(_localPosition.x * s.x, _localPosition.y * s.y, _localPosition.z * s.z), _parent.worldAngle);
				Vector3 p = _parent.position;
				return new Vector3(p.x + r.x, p.y + r.y, p.z + r.z);
			}
			set
			{
				if (_parent == null)
				{
					_localPosition = value;
					return;
				}
				Vector3 p = _parent.position;
				Vector3 r = rotate(new Vector3(value.x - p.x, value.y - p.y, value.z - p.z), -_parent.worldAngle);
				Vector3 s = _parent.lossyScale;
				_localPosition = new Vector3(divide(r.x, s.x, 0), divide(r.y, s.y, 0), divide(r.z, s.z, 0));
			}
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == _parent)
				return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			float angle = worldAngle;
			Vector3 scale = lossyScale;
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = parent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays)
			{
				Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
				_localScale = new Vector3(divide(scale.x, s.x, _localScale.x), divide(scale.y, s.y, _localScale.y), divide(scale.z, s.z, _localScale.z));
				localEulerAngles = new Vector3(_localEulerAngles.x, _localEulerAngles.y, angle - (parent == null ? 0 : parent.worldAngle));
				position = worldPosition;
			}
			if (!wasActive)
				Host.wake(gameObject);
		}

		static float wrap(float angle)
		{
			return (angle % 360 + 360) % 360;
		}

		static float divide(float value, float by, float otherwise)
		{
			return by == 0 ? otherwise : value / by;
		}

		static Vector3 rotate(Vector3 v, float degrees)
		{
			double radians = degrees * Math.PI / 180;
			float cos = (float)Math.Cos(radians);
			float sin = (float)Math.Sin(radians);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Plain fields here: setting them moves and sizes nothing, whereas in Unity
		/// anchoredPosition and sizeDelta change the rect's position and size.
		/// </summary>
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}
