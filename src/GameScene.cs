/*
 * Game screen scene that uses the base fade behaviour; both click handlers are empty.
 */
using UnityEngine;

using DebugUtil;

public class GameScene : BaseScene {

	public void onClickSlow() {
	}

	public void onClickHeart() {
	}
}
