/*
 * Pooled obstacle drawn with a tk2d sprite. On reuse it replays Awake and Start to restore full
 * alpha. On a dodge it adds coins, raises the sprite, plays its sound and returns itself to the
 * pool.
 */
using UnityEngine;

public partial class Hurdle : MonoBehaviour, IPoolItem {
	public tk2dBaseSprite sprite;

	protected virtual void Awake() {
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1);
	}

	protected virtual void Start () {

	}

	/// <summary>
	/// Unity calls Awake and Start only once per object, so a pooled object reused later needs them
	/// replayed here.
	/// </summary>
	public virtual void AwakePoolItem() {
		Awake();
		Start();
	}

	public virtual void OnReleasePoolItem() {

	}

	public virtual void onCollisionHurdle(GameObject obj) {
		Debug.Log("Collision!");
	}

	public virtual void onCompleteDodge(GameObject obj) {
		addCoin(0.7f);
		LeanTween.moveLocalY(sprite.gameObject, 0.5f, 0.3f).setEase(LeanTweenType.easeOutQuart).setOnComplete(onCompleteDodgeEffect);
		audio.Play();

	}

	public virtual void onCompleteDodgeEffect () {
		ObjectPool.Release(gameObject);
		// Puts the sprite back at y 0.7 after release, so the next reuse starts at that height.
		sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, 0.7f, sprite.transform.localPosition.z);
	}
}
