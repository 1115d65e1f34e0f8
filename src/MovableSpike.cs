/*
 * Spike that slides along local x at speed units per second on each physics step unless paused. On
 * a dodge it gives half of Hurdle's coin amount, fades its sprite out over 0.15 seconds and
 * returns to the pool.
 */
using UnityEngine;

using MathType;

public class MovableSpike : Spike {
	public float speed = 1;

	void FixedUpdate () {
		if(GameManager.Pause) {
			return;
		}
		transform.localPosition = new Vector3(transform.localPosition.x + speed * Time.fixedDeltaTime, transform.localPosition.y, transform.localPosition.z);
	}

	public override void onCompleteDodge (GameObject obj) {
		addCoin(0.35f);
		LeanTween.value(gameObject, onUpdateTween, 1, 0, 0.15f).setOnComplete(onCompleteTween);
		audio.Play();
	}

	void onUpdateTween(float value) {
		sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, value);
	}

	void onCompleteTween () {
		ObjectPool.Release(gameObject);
	}
}
