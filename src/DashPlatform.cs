/*
 * Puts each new hurdle at the same local x on the platform object. If it lands within
 * distanceHurdle of another hurdle it goes straight back to the pool; otherwise it rises from y
 * -0.2 to 0 with an ease.
 */
using UnityEngine;

using MathType;

public class DashPlatform : Platform {
	const float HurdleGenX = 1.1f;
	public GameObject platform;
	float lastSpikeX = -1000;

	protected override void Awake () {
		base.Awake();
		// Reparents the shared hurdle container under the platform object, so hurdles take on that
		// object's transform.
		hurdleParent.transform.SetParent(platform.transform);
		hurdleParent.transform.localScale = Vector3.one;
	}

	protected override void onCreateHurdle (GameObject hurdle) {
		base.onCreateHurdle(hurdle);
		hurdle.transform.SetParent(hurdleParent.transform);
		hurdle.transform.localScale = Vector3.one;
		hurdle.transform.localPosition = new Vector3(HurdleGenX, hurdle.transform.localPosition.y, 0);
		// Every hurdle starts at x 1.1, so any sibling closer than distanceHurdle in 2D local
		// space rejects the new hurdle before it rises.
		for(int i = 0; i < hurdleParent.transform.childCount; i++) {
			Transform sibling = hurdleParent.transform.GetChild(i);
			if(sibling.gameObject != hurdle && 
				Vector2.Distance(hurdle.transform.localPosition, sibling.localPosition) < distanceHurdle) {
				ObjectPool.Release(hurdle);
				return;
			}
		}
		hurdle.transform.localPosition = new Vector3(hurdle.transform.localPosition.x, -0.2f, 0);
		LeanTween.moveLocalY(hurdle, 0, 0.2f).setEase(LeanTweenType.easeOutQuart);
	}
}
