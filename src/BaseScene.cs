/*
 * Fades a UI scene's CanvasGroup in or out over a quarter second with LeanTween, or sets the alpha
 * at once, and then calls onCompleteShow or onCompleteHide. Subclasses override these hooks, and
 * hiding deactivates the object by default.
 */
using UnityEngine;

public class BaseScene : MonoBehaviour {
	public UI.Scene scene;
	public CanvasGroup group;
	protected virtual void Awake () {
		group = GetComponent<CanvasGroup>();
	}

	public virtual void onCompleteShow () {

	}

	public virtual void onCompleteHide () {
		gameObject.SetActive(false);
	}

	public virtual void show (bool isImmediatly) {
		// The comparison is <=, so a score that only ties the best is also submitted to the
		// leaderboard.
		if (GameManager.BestScore <= GameManager.Score) {
			Leaderboard.sendScore(Leaderboard.APP, Leaderboard.ID, (int)GameManager.BestScore);
		}
		gameObject.SetActive(true);
		if(isImmediatly) {
			LeanTween.cancel(gameObject);
			group.alpha = 1;
			onCompleteShow();
		} else {
			LeanTween.cancel(gameObject);
			LeanTween.value(gameObject, onUpdateTween, group.alpha, 1, .25f).setOnComplete(onCompleteShow);
		}
	}

	public virtual void hide (bool isImmediatly) {
		// Returns early when the scene is already transparent, so onCompleteHide does not run a
		// second time for a hidden scene.
		if(group == null || group.alpha == 0) {
			return;
		}
		if(isImmediatly) {
			group.alpha = 0;
			onCompleteHide();
		} else {
			LeanTween.cancel(gameObject);
			LeanTween.value(gameObject, onUpdateTween, group.alpha, 0, .25f).setOnComplete(onCompleteHide);
		}
	}

	protected virtual void onUpdateTween (float value) {
		group.alpha = value;
	}

}
