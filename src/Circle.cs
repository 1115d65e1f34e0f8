using UnityEngine;
using System.Collections.Generic;

using MathType;

/// <summary>
/// A platform whose hurdles are placed by rotation angle around a circle.
/// </summary>
public class Circle : Platform {
	public GameObject playerPivot;
	List<float> tempPositionList = new List<float>();
	void Start () {

	}
	
	protected override void onCreateHurdle (GameObject hurdle) {
		base.onCreateHurdle(hurdle);
		hurdle.transform.localScale = Vector3.one;
		// A new hurdle drops from 0.5 to rest height 0.7. If no free angle is found it is returned
		// to the pool straight away.
		setHurdlePosition((float angleZ)=>{
			hurdle.transform.localEulerAngles = new Vector3(0, 0, angleZ);
			hurdle.transform.GetChild(0).localPosition = new Vector3(hurdle.transform.GetChild(0).localPosition.x, 0.5f, 0);
			LeanTween.moveLocalY(hurdle.transform.GetChild(0).gameObject, 0.7f, 0.2f).setEase(LeanTweenType.easeOutQuart);
		}, ()=>{
			ObjectPool.Release(hurdle);
		}, 10);
	}

	/// <summary>
	/// Picks an angle 150–315° ahead of the player, normalised to 0–360. The 360 added before the
	/// modulo keeps the sum non-negative. It retries until it is at least distanceHurdle degrees
	/// from every existing hurdle, and the value shifted by -360 or +360 covers the wrap past 0°.
	/// For example, an existing hurdle at 350 and a candidate at 10: 10-(-10)=20, which is below 50,
	/// so they overlap; so do an existing hurdle at 10 and a candidate at 350: 370-350=20.
	/// </summary>
	void setHurdlePosition(System.Action<float> onSuccess, System.Action onFail, int retryCount = 10) {
		float z = (playerPivot.transform.localEulerAngles.z + MathUtil.random(150, 315) + 360) % 360;
		// This checks this object's own children, not hurdleParent, before taking the first
		// candidate.
		if(transform.childCount <= 0) {
			onSuccess(z);
			return;
		}
		tempPositionList.Clear();
		for(int i = 0; i < hurdleParent.transform.childCount; i++) {
			tempPositionList.Add(hurdleParent.transform.GetChild(i).localEulerAngles.z % 360);
		}
		tempPositionList.Sort();

		for(int i = 0; i < retryCount; i++) {
			z = (playerPivot.transform.localEulerAngles.z + MathUtil.random(150, 315) + 360) % 360;
			bool isOverlap = false;
			for(int j = 0; j < tempPositionList.Count; j++) {
				if(Mathf.Max(tempPositionList[j], z) - Mathf.Min(tempPositionList[j], z) < distanceHurdle ||
					Mathf.Max(tempPositionList[j] - 360, z) - Mathf.Min(tempPositionList[j] - 360, z) < distanceHurdle ||
					Mathf.Max(tempPositionList[j] + 360, z) - Mathf.Min(tempPositionList[j] + 360, z) < distanceHurdle) {
					isOverlap = true;
					break;
				}
			}
			if(!isOverlap) {
				onSuccess(z);
				return;
			}
		}
		onFail();
	}
}
