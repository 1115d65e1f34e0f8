/*
 * Runs the boot sequence on Start. It initializes and loads GameManager, sets up ads and the
 * leaderboard ID, pauses the game, activates the dummy objects and makes inactive pool clones. A
 * coroutine then turns the dummies off a frame later and fades the splash sprite out, unpausing
 * when the fade ends.
 */
using UnityEngine;
using System.Collections;

using MathType;
using I2.Loc;
using System.Collections.Generic;

public class Init : MonoBehaviour {
	public tk2dBaseSprite sprite;
	public GameObject[] dummyList;
	public GameObject[] cloneList;
	void Awake () {
		transform.localPosition = Vector3.zero;
	}

	void Start () {
		GameManager.Init();
		GameManager.LoadData();
		GameManager.SaveDummy();
		ADManager.init();

		Leaderboard.ID = ADManager.GetAccount();
		GameManager.Pause = true;

		ScriptLocalization.Get("Init");

		for (int i = 0, len = dummyList.Length; i < len; i++) {
			dummyList[i].SetActive(true);
		}

		for (int i = 0, len = cloneList.Length; i < len; i++) {
			GameObject obj = ObjectPool.Clone(cloneList[i]);
			obj.SetActive(false);
		}
		StartCoroutine(coInactiveDummies());
	}
	void Update () {
	}

	/// <summary>
	/// The first yield keeps the dummies active for one frame before they are turned off; the
	/// second waits one more frame before the fade starts.
	/// </summary>
	IEnumerator coInactiveDummies () {
		yield return null;
		for(int i = 0, len = dummyList.Length; i < len; i++) {
			dummyList[i].SetActive(false);
		}

		yield return null;
		LeanTween.value(gameObject, onUpdateTween, 1, 0, 0.2f).setOnComplete(onCompeleteTween);
	}

	void onUpdateTween(float value) {
		sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, value);
	}

	/// <summary>
	/// Pause is cleared only here, so the game stays paused through the 0.2-second fade.
	/// </summary>
	void onCompeleteTween() {
		gameObject.SetActive(false);
		GameManager.Pause = false;
	}

}
