/*
 * Base hurdle spawner. Every 0.1 seconds while playing and unpaused it rolls a chance. If fewer
 * than maxHurdle hurdles are active and spawning is not paused, it clones the template from the
 * pool under the shared hurdleParent and passes it to onCreateHurdle, which subclasses override to
 * place it.
 */
using UnityEngine;

using MathType;

public class Platform : MonoBehaviour {
	public GameObject hurdleTemplete;
	protected float genTime = 0;
	protected GameObject hurdleParent = null;

	public int maxHurdle = 4;
	public int hurdlePercent = 20;
	public float distanceHurdle = 50;

	protected virtual void Awake () {
		// Creates the container only once, so a subclass Awake that calls the base can then
		// reparent it.
		if(hurdleParent == null) {
			hurdleParent = new GameObject("HurdleParent");
			hurdleParent.transform.SetParent(transform);
			hurdleParent.transform.localPosition = Vector3.zero;
			hurdleParent.transform.localScale = Vector3.one;
			hurdleParent.transform.localEulerAngles = Vector3.zero;
		}
	}

	public virtual void reset() {
		int len = hurdleParent.transform.childCount;
		for(int i = 0; i < len; i++) {
			ObjectPool.Release(hurdleParent.transform.GetChild(0).gameObject);
		}
	}

	protected virtual void Update () {
		if(GameManager.Pause || !GameManager.Playing) {
			return;
		}

		genTime += Time.deltaTime;
		if(genTime >= 0.1f) {
			genTime = 0;
			// A spawn needs MathUtil.random(1, GameManager.HurdlePercent) to return 1, so a larger
			// HurdlePercent makes spawns rarer.
			if(HurdleCount < maxHurdle && !GameManager.PauseMakeHurdle && MathUtil.random(1, GameManager.HurdlePercent) == 1) {
				onCreateHurdle(ObjectPool.Clone(hurdleTemplete, hurdleParent.transform));
			}
		}
	}

	protected virtual void onCreateHurdle (GameObject hurdle) {

	}

	public virtual void onReleaseHurdle (GameObject obj) {

	}

	/// <summary>
	/// Counts only children active in the hierarchy, so inactive objects under hurdleParent do not
	/// count toward maxHurdle.
	/// </summary>
	public int HurdleCount {
		get {
			int hurdleCount = 0;
			for(int i = 0; i < hurdleParent.transform.childCount; i++) {
				if(hurdleParent.transform.GetChild(i).gameObject.activeInHierarchy) {
					hurdleCount++;
				}
			}
			return hurdleCount;
		}
	}
}
