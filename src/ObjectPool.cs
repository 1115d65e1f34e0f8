using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the clones of each template. Clone reuses an inactive clone before it instantiates a new one;
/// a parent keeps the template's local placement unless worldPositionStays says otherwise.
/// </summary>
public class ObjectPool {
	static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject Clone(GameObject template) {
		return Clone(template, null, false);
	}

	public static GameObject Clone(GameObject template, bool worldPositionStays) {
		return Clone(template, null, worldPositionStays);
	}

	public static GameObject Clone(GameObject template, Transform parent) {
		return Clone(template, parent, false);
	}

	public static GameObject Clone(GameObject template, Transform parent, bool worldPositionStays) {
		List<GameObject> pool;
		if(!pools.TryGetValue(template, out pool)) {
			pool = new List<GameObject>();
			pools.Add(template, pool);
		}
		GameObject obj = pool.Find(item => !item.activeSelf);
		bool isReused = obj != null;
		if(!isReused) {
			obj = Object.Instantiate(template);
			pool.Add(obj);
		}
		obj.transform.SetParent(parent, worldPositionStays);
		obj.SetActive(true);
		// A reused object's scripts are not started again, so they are told here.
		IPoolItem item = obj.GetComponent<IPoolItem>();
		if(isReused && item != null) {
			item.AwakePoolItem();
		}
		return obj;
	}

	/// <summary>
	/// Deactivates the object and takes it out of its parent, so the parent's child indices shift.
	/// </summary>
	public static void Release(GameObject obj) {
		IPoolItem item = obj.GetComponent<IPoolItem>();
		if(item != null) {
			item.OnReleasePoolItem();
		}
		obj.SetActive(false);
		obj.transform.SetParent(null, false);
	}
}
