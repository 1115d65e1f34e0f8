/*
 * Runs the main menu. On Awake it records the game area's original content position and scale. On
 * show it reparents the game area under this scene and tweens it back to those values while fading
 * in, or sets them at once when immediate. Finishing the show resets the layout and clears Pause
 * and Playing. The sound and music buttons toggle GameManager flags, update their overlay icons
 * and save.
 */
using UnityEngine;

using DebugUtil;

public class MainScene : BaseScene {
	public GameRoot circleGameObject;
	public GameObject disableSound;
	public GameObject disableMusic;
	public GameObject cointObject;
	
	Vector3 originCirclePosition = Vector3.zero;
	Vector3 originCircleScale = Vector3.one;
	protected override void Awake () {
		base.Awake();
		// The recorded values belong to the content object that setPosition scales and
		// resetPosition moves, so show can restore them afterwards.
		if(circleGameObject != null) {
			originCirclePosition = circleGameObject.parent.transform.localPosition;
			originCircleScale = circleGameObject.parent.transform.localScale;
		}
	}

	void Start () {
		// Each overlay is active while its setting is off.
		disableSound.SetActive(!GameManager.Sound);
		disableMusic.SetActive(!GameManager.Music);
	}

	public override void show (bool isImmediatly = false) {
		// Unlike the base, show is skipped when the scene is already fully visible or has no
		// group. It also never calls base.show, so no leaderboard submission happens.
		if(group == null || group.alpha == 1 ) {
			return;
		}
		// The coin widget appears once the player holds any coins or Lv2ArrivedCount is at least
		// 1.
		cointObject.SetActive(0 < GameManager.Coin || 1 <= GameManager.Lv2ArrivedCount);

		gameObject.SetActive(true);
		if(isImmediatly) {
			LeanTween.cancel(gameObject);
			group.alpha = 1;
			circleGameObject.transform.localPosition = Vector3.zero;
			circleGameObject.parent.transform.localPosition = originCirclePosition;
			circleGameObject.parent.transform.localScale = originCircleScale;
			circleGameObject.background.transform.localScale = Vector3.one;
			onCompleteShow();
		} else {
			LeanTween.cancel(gameObject);
			// Chains to the override below, which resets the layout and the pause flags.
			LeanTween.value(gameObject, onUpdateTween, group.alpha, 1, .25f).setOnComplete(onCompleteShow);

			float time = 0.25f;
			LeanTweenType easeType = LeanTweenType.easeOutQuart;
			// Only the tweened path reparents the game area; the immediate path restores the
			// values without changing its parent.
			circleGameObject.transform.SetParent(transform);
			LeanTween.moveLocal(circleGameObject.gameObject, Vector3.zero, time).setEase(easeType);
			LeanTween.moveLocal(circleGameObject.parent, originCirclePosition, time).setEase(easeType);
			LeanTween.scale(circleGameObject.parent, originCircleScale, time).setEase(easeType);
			LeanTween.scale(circleGameObject.background, Vector3.one, time).setEase(easeType);
		}
	}

	public override void onCompleteShow () {
		GameLayout.Reset();
		GameManager.Pause = false;
		GameManager.Playing = false;
	}

	public void onClickRank() {
		UI.ShowRank();
	}

	public void onClickSound () {
		GameManager.Sound = !GameManager.Sound;
		disableSound.SetActive(!GameManager.Sound);
		GameManager.SaveData();
	}

	public void onClickMusic () {
		GameManager.Music = !GameManager.Music;
		disableMusic.SetActive(!GameManager.Music);
		GameManager.SaveData();
	}

	public void onClickShop () {
	}
}
