/*
 * Places and scales one game area inside a block layout. setPosition maps a layout slot plus block
 * width and height to three values: a local position for this object, a scale for the parent
 * content and a scale for the background. It then tweens to them or applies them directly.
 * setPositionImmediately puts the area at fixed spots for a few slots, resetPosition tweens
 * everything back to the origin at unit scale, and reset clears the platform's hurdles and the
 * player's jump state.
 */
using UnityEngine;

using MathType;

[ExecuteInEditMode]
public class GameRoot : MonoBehaviour {
	public GameLayout.Type type;
	public GameObject background;
	public GameObject parent;
	public Platform platform;
	public Player player;
	GameLayout.Position layoutPosition;

	/// <summary>
	/// Width sets the content scale and background x first, then height may override the content
	/// scale and sets background y, then the slot picks the position. Example: Top with half width
	/// and half height. Width gives scale 0.7 and background x 0.5, height overrides the scale to
	/// 0.5 and sets background y to 0.5, and Top gives y 1.2 and x 2.
	/// </summary>
	public void setPosition (GameLayout.Position pos, float blockWidth, float blockHeight, bool isTween = true, float tweenTime = 0, LeanTweenType easeType = LeanTweenType.notUsed, System.Action onComplete = null) {
		// Stored before any tween starts, so LayoutPosition reports the new slot at once.
		layoutPosition = pos;
		Vector3 position = Vector3.zero;
		Vector3 scale = Vector3.one;
		Vector3 backgroundScale = Vector3.one;

		// The comparisons use exact float equality, so callers must pass GameLayout's block sizes.
		// For example 0.333f falls through to unit scale.
		if(blockWidth == GameLayout.BlockFullSize) {
			scale = Vector3.one;
			backgroundScale = Vector3.one;
		} else if(blockWidth == GameLayout.BlockHalfSize) {
			scale = new Vector3(0.7f, 0.7f, 0);
			backgroundScale = new Vector3(0.5f, backgroundScale.y, 0);
		} else if(blockWidth == GameLayout.BlockOneThirdSize) {
			scale = new Vector3(0.5f, 0.5f, 0);
			backgroundScale = new Vector3(0.34f, backgroundScale.y, 0);
		} else if(blockWidth == GameLayout.BlockTwoThirdsSize) {
			// Two-thirds width keeps the content at unit scale and only narrows the background to
			// 0.675.
			backgroundScale = new Vector3(0.675f, backgroundScale.y, 0);
		} else if(blockWidth == GameLayout.BlockTwoThirdsSize) {
			scale = new Vector3(0.5f, 0.5f, 0);
			backgroundScale = new Vector3(0.6775f, 0.5f, 0);
		}

		if(blockHeight == GameLayout.BlockFullSize) {
			backgroundScale = new Vector3(backgroundScale.x, 1f, 0);
		} else if(blockHeight == GameLayout.BlockHalfSize) {
			scale = new Vector3(0.5f, 0.5f, 0);
			backgroundScale = new Vector3(backgroundScale.x, 0.5f, 0);
		}

		// position starts at zero. A full-height block stays at y 0, a half-height one sits at y
		// 1.2 above or -1.2 below. Widths without a branch keep x 0.
		if(pos == GameLayout.Position.Top) {
			if(blockHeight == GameLayout.BlockFullSize) {
				position = new Vector3(0, 0, 0);
			} else {
				position = new Vector3(position.x, 1.2f, 0);
			}

			if(blockWidth == GameLayout.BlockHalfSize) {
				position = new Vector3(2, position.y, 0);

			} else if(blockWidth == GameLayout.BlockOneThirdSize) {
				position = new Vector3(0, position.y, 0);
			}

		} else if(pos == GameLayout.Position.Bottom) {
			if(blockHeight == GameLayout.BlockFullSize) {
				position = new Vector3(position.x, 0, 0);
			} else {
				position = new Vector3(position.x, -1.2f, 0);
			}

			if(blockWidth == GameLayout.BlockHalfSize) {
				position = new Vector3(2, position.y, 0);

			} else if(blockWidth == GameLayout.BlockOneThirdSize) {
				position = new Vector3(0, position.y, 0);

			} else if(blockWidth == GameLayout.BlockTwoThirdsSize) {
				position = new Vector3(1.35f, position.y, 0);

			}

		} else if(pos == GameLayout.Position.TopRight) {
			if(blockHeight == GameLayout.BlockFullSize) {
				position = new Vector3(position.x, 0, 0);
			} else {
				position = new Vector3(position.x, 1.2f, 0);
			}

			if(blockWidth == GameLayout.BlockHalfSize) {
				position = new Vector3(2, position.y, 0);

			} else if(blockWidth == GameLayout.BlockOneThirdSize) {
				position = new Vector3(2.7f, position.y, 0);

			} else if(blockWidth == GameLayout.BlockTwoThirdsSize) {
				position = new Vector3(1.35f, position.y, 0);

			}

		} else if(pos == GameLayout.Position.TopLeft) {
			// Left slots mirror the right ones with negative x: -2 for half, -2.7 for one third,
			// -1.35 for two thirds.
			if(blockHeight == GameLayout.BlockFullSize) {
				position = new Vector3(position.x, 0, 0);
			} else {
				position = new Vector3(position.x, 1.2f, 0);
			}

			if(blockWidth == GameLayout.BlockHalfSize) {
				position = new Vector3(-2, position.y, 0);

			} else if(blockWidth == GameLayout.BlockOneThirdSize) {
				position = new Vector3(-2.7f, position.y, 0);

			} else if(blockWidth == GameLayout.BlockTwoThirdsSize) {
				position = new Vector3(-1.35f, position.y, 0);

			}

		} else if(pos == GameLayout.Position.BottomLeft) {
			if(blockHeight == GameLayout.BlockFullSize) {
				position = new Vector3(position.x, 0, 0);
			} else {
				position = new Vector3(position.x, -1.2f, 0);
			}

			if(blockWidth == GameLayout.BlockHalfSize) {
				position = new Vector3(-2, position.y, 0);

			} else if(blockWidth == GameLayout.BlockOneThirdSize) {
				position = new Vector3(-2.7f, position.y, 0);

			} else if(blockWidth == GameLayout.BlockTwoThirdsSize) {
				position = new Vector3(-1.35f, position.y, 0);

			}

		} else if(pos == GameLayout.Position.BottomRight) {
			if(blockHeight == GameLayout.BlockFullSize) {
				position = new Vector3(position.x, 0, 0);
			} else {
				position = new Vector3(position.x, -1.2f, 0);
			}

			if(blockWidth == GameLayout.BlockHalfSize) {
				position = new Vector3(2, position.y, 0);

			} else if(blockWidth == GameLayout.BlockOneThirdSize) {
				position = new Vector3(2.7f, position.y, 0);

			} else if(blockWidth == GameLayout.BlockTwoThirdsSize) {
				position = new Vector3(1.35f, position.y, 0);

			}

		}

		// Three separate tweens move this object and scale the content and background. onComplete
		// fires from a delayedCall of the same length, not from any tween.
		if(isTween) {
			LeanTween.moveLocal(gameObject, position, tweenTime).setEase(easeType);
			LeanTween.scale(parent, scale, tweenTime).setEase(easeType);
			LeanTween.scale(background, backgroundScale, tweenTime).setEase(easeType);
			if(onComplete != null) {
				LeanTween.delayedCall(tweenTime, onComplete);
			}
		} else {
			// The direct path applies the values but never calls onComplete.
			transform.localPosition = position;
			parent.transform.localScale = scale;
			background.transform.localScale = backgroundScale;
		}
	}

	/// <summary>
	/// Ignores width and height, leaves the content scale alone and does not store layoutPosition.
	/// Right and the two right corners sit at x 8, and the corners also get a half-height
	/// background. Any other slot except Bottom logs an error and still moves to the origin with a
	/// unit background.
	/// </summary>
	public void setPositionImmediately(GameLayout.Position pos, float width, float height) {
		Vector3 position = Vector3.zero;
		Vector3 backgroundScale = Vector3.one;

		if(pos == GameLayout.Position.Right) {
			position = new Vector3(8, 0, 0);
			backgroundScale = Vector3.one;
		} else if(pos == GameLayout.Position.Bottom) {
			position = new Vector3(0, -4.8f, 0);
			backgroundScale = new Vector3(1, 1, 0);
		} else if(pos == GameLayout.Position.TopRight) {
			position = new Vector3(8, 1.2f, 0);
			backgroundScale = new Vector3(1, 0.5f, 0);
		} else if(pos == GameLayout.Position.BottomRight) {
			position = new Vector3(8, -1.2f, 0);
			backgroundScale = new Vector3(1, 0.5f, 0);
		} else {
			Debug.LogError("Didn't define this position : " + pos);
		}

		transform.localPosition = position;
		background.transform.localScale = backgroundScale;
	}

	/// <summary>
	/// Also moves the content back to zero, which setPosition never moves. layoutPosition keeps its
	/// last value.
	/// </summary>
	public void resetPosition () {
		LeanTween.moveLocal(gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.moveLocal(parent, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.scale(parent, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.scale(background, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutQuart);
	}

	public GameLayout.Position LayoutPosition { get { return layoutPosition; } }

	public void setBackgroundColor(Color color) {
		// The background object must carry a tk2dBaseSprite component.
		background.GetComponent<tk2dBaseSprite>().color = color;
	}

	public void reset() {
		platform.reset();
		player.reset();
	}
}
