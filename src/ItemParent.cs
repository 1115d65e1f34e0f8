/*
 * Slides a panel up into place while fading its CanvasGroup in over half a second. It holds the
 * panel for four seconds, then slides it down and fades it out before deactivating it.
 */
using UnityEngine;

public class ItemParent : MonoBehaviour {
	public CanvasGroup group;
	public void show() {
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;

		LeanTween.value(gameObject, onUpdateTween, 0, 1, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnComplete(onCompleteTween);
	}

	public void hide() {
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, onUpdateTween, 1, 0, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnComplete(onCompleteHide);
	}

	void onUpdateTween(float value) {
		group.alpha = value;
		// Position follows alpha, so value 0 gives y -1 and value 1 gives y 0.
		transform.localPosition = new Vector3(0, value - 1, 0);
	}

	void onCompleteTween() {
		LeanTween.delayedCall(4, hide);
	}

	void onCompleteHide() {
		gameObject.SetActive(false);
	}
}
