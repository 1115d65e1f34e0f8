/*
 * Arranges mini-games in a two-row grid with one or two games per row. When GameManager reports a
 * level-up in the game scene, Update picks a game that still fits and starts a flip countdown on
 * addGameReadyText. When the countdown ends, add clones the game into the grid and tweens every
 * placed game to its new size. After tweenTime, GameManager.Pause is cleared. Hurdle making stays
 * paused while the countdown runs. Reset empties the grid.
 */
using UnityEngine;
using System;

public class GameLayout : MonoBehaviour
{
	public enum Type
	{
		Portrait,
		Landscape,
	}

	public enum Position
	{
		TopLeft,
		Top,
		TopRight,

		BottomLeft,
		Bottom,
		BottomRight,

		Left,
		Right,

	}

	const int MaxGameCount = 4;
	const int Width = 3;
	const int Height = 2;
	public const float BlockFullSize = 1f;
	public const float BlockHalfSize = 0.5f;
	public const float BlockOneThirdSize = 0.333333334f;
	public const float BlockTwoThirdsSize = 0.6666666f;
	public TMPro.TextMeshPro addGameReadyText;

	/// <summary>
	/// Static handle set in Awake so the static Reset can reach the scene instance; Reset does
	/// nothing before that.
	/// </summary>
	static GameLayout self = null;
	/// <summary>
	/// Indexed [row, column], with row 0 at the top and row 1 at the bottom; only columns 0 and 1
	/// are ever filled here.
	/// </summary>
	GameRoot[,] layout = new GameRoot[Height, Width];

	public GameRoot[] portraitGames;
	public GameRoot[] landscapeGames;

	public float tweenTime;
	public LeanTweenType easeType;

	void Awake()
	{
		self = this;
	}

	public static void Reset()
	{
		if (self == null)
			return;

		for (int i = 0; i < Height; i++)
		{
			for (int j = 0; j < Width; j++)
			{
				if (self.layout[i, j] != null)
				{
					self.layout[i, j].reset();
					// The top-left game is handed over by movedFromUI instead of being cloned from
					// the pool, so it is reset but not released.
					if (!(j == 0 && i == 0))
						ObjectPool.Release(self.layout[i, j].gameObject);
				}

				self.layout[i, j] = null;
			}
		}

		isAddingGame = false;
		LeanTween.cancel(self.addGameReadyText.gameObject);
		self.addGameReadyText.gameObject.SetActive(false);
	}

	void Update()
	{
		if (!GameManager.IsMaxLevel)
		{
			if (GameManager.IsLevelUp)
			{
				// IsLevelUp stays true until add raises Level, so without this flag Update would
				// restart the countdown every frame.
				if (!isAddingGame)
				{
					if (UI.CurrentScene == UI.Scene.Game)
					{
						GameRoot game = getRandomGame();

						// getRandomGame returns null when no slot fits either orientation; nothing
						// starts then, and the check repeats on the next frame.
						if (game != null)
						{
							addDelay(3, game);
							isAddingGame = true;
						}
					}
				}
			}
		}
	}

	public void movedFromUI(GameRoot game)
	{
		// Raises Level and takes the game as the top-left cell as it is, detaching it from its
		// parent so it becomes a root object.
		GameManager.Level++;

		layout[0,0] = game;
		game.resetPosition();
		game.transform.SetParent(null);
		
	}

	GameRoot addDealyGameRoot;
	int leftAddGameDelay = 0;
	static bool isAddingGame = false;

	public void addDelay(int delay, GameRoot game, bool usingPool = true)
	{
		// Hurdle making stays paused one second longer than the countdown, so a delay of 3 gives 4
		// seconds.
		lockMakeHurdle(delay + 1);

		// Cancels any flip still running on the text, so its callbacks cannot fire into the new
		// countdown.
		LeanTween.cancel(addGameReadyText.gameObject);

		leftAddGameDelay = delay;
		addDealyGameRoot = game;

		addGameReadyText.gameObject.SetActive(true);
		addGameReadyText.text = leftAddGameDelay.ToString();
		// The text starts edge-on at 90° about Y and turns to 0°. Each digit gets one turn in,
		// which ends in onCompleteAddDelayCount, and one turn out, which ends in
		// onStartAddDelayCount.
		addGameReadyText.transform.localEulerAngles = new Vector3(0, 90f, 0);

		// Each half-turn lasts 0.5 × Time.timeScale seconds, which is 0.45 at the starting speed
		// of 0.9.
		LeanTween.rotateY(addGameReadyText.gameObject, 0f, 0.5f * (1f - (1f - Time.timeScale))).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteAddDelayCount);
	}

	void onStartAddDelayCount()
	{
		// Runs when the text is edge-on again, so the digit changes unseen. With a delay of 3, the
		// text shows 3, 2 and 1, and the game is added on the third pass.
		leftAddGameDelay--;

		if (leftAddGameDelay <= 0)
		{
			// A game over during the countdown has left the game scene; no game is added then.
			if (UI.CurrentScene == UI.Scene.Game)
				add(addDealyGameRoot);
			addGameReadyText.gameObject.SetActive(false);
			isAddingGame = false;
		}
		else
		{
			addGameReadyText.text = leftAddGameDelay.ToString();
			LeanTween.rotateY(addGameReadyText.gameObject, 0f, 0.5f * (1f - (1f - Time.timeScale))).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteAddDelayCount);
		}
	}

	void onCompleteAddDelayCount()
	{
		LeanTween.rotateY(addGameReadyText.gameObject, 90f, 0.5f * (1f - (1f - Time.timeScale))).setEase(LeanTweenType.easeInQuad).setOnComplete(onStartAddDelayCount);
	}

	void lockMakeHurdle(int delay)
	{
		GameManager.PauseMakeHurdle = true;
		LeanTween.delayedCall(delay, onCompleteLockMakeHurdle);
	}

	void onCompleteLockMakeHurdle()
	{
		GameManager.PauseMakeHurdle = false;
	}

	/// <summary>
	/// Placement uses Level before it is raised. From level 1 the bottom row is chosen at random
	/// only once CanSlpitTopDown holds. Levels 2 and 3 fill the top row first, then the bottom, and
	/// speed up. A landscape game goes beside a landscape game only, so while the top row's first
	/// game is portrait it always takes the bottom row, where canAddLandscape found room for it.
	/// </summary>
	public void add(GameRoot game, bool usingPool = true)
	{
		if (GameManager.IsMaxLevel)
			return;

		game.setBackgroundColor(GameColor.GetRandom());
		// Read from the top-left cell only, before placement; an empty top-left leaves it false.
		bool isLandscapeBelow = game.type == Type.Landscape && layout[0, 0] != null && layout[0, 0].type != Type.Landscape;

		switch (GameManager.Level)
		{
			case 0: // ----- 0 level
				{
					addGameToTop(game, usingPool);
					break;
				}
			case 1: // ----- 1 level
				{
					if ((MathUtil.random(1, 2) == 1 && GameManager.CanSlpitTopDown) || isLandscapeBelow)
						addGameToBottom(game, usingPool);
					else
						addGameToTop(game, usingPool);
					break;
				}
			case 2: // ----- 2 level
				{
					if (isFullTopLayout() || isLandscapeBelow)
						addGameToBottom(game, usingPool);
					else
						addGameToTop(game, usingPool);

					GameManager.SpeedUP();

					break;
				}
			case 3: // ----- 3 level
				{
					if (isFullTopLayout() || isLandscapeBelow)
						addGameToBottom(game, usingPool);
					else
						addGameToTop(game, usingPool);

					GameManager.SpeedUP();
					break;
				}
		}

		// Lv2ArrivedCount counts the adds that leave Level at 2 or more and stops at 5. It is
		// saved with the player data, and getRandomGame and CanSlpitTopDown both read it.
		GameManager.Level = GameManager.Level + 1;
		if(2 <= GameManager.Level && GameManager.Lv2ArrivedCount < 5)
			GameManager.Lv2ArrivedCount++;
	}

	GameRoot getRandomGame()
	{
		// When Lv2ArrivedCount is exactly 1, a landscape game is taken whenever one fits.
		// Otherwise landscape wins a coin flip if it fits, then portrait is taken if it fits.
		if(GameManager.Lv2ArrivedCount == 1 && canAddLandscape())
		{
			return landscapeGames[MathUtil.random(0, landscapeGames.Length - 1)];
		}
		else
		if (MathUtil.random(1, 2) == 1 && canAddLandscape())
		{
			return landscapeGames[MathUtil.random(0, landscapeGames.Length - 1)];
		}
		else
		if (canAddPortrait())
		{
			return portraitGames[MathUtil.random(0, portraitGames.Length - 1)];
		}
		else
		{
			Debug.LogError("can not get random game");
		}

		return null;
	}

	void onCompleteAddGame()
	{
		// A game over during the slide keeps the game paused.
		if (UI.CurrentScene == UI.Scene.Game)
			GameManager.Pause = false;
	}

	/// <summary>
	/// Fits if either row's first cell is empty, or if a row led by a landscape game still has its
	/// second cell free; a row led by a portrait game never takes a landscape game second.
	/// </summary>
	bool canAddLandscape()
	{
		if (landscapeGames.Length <= 0)
			return false;

		if (layout[0, 0] == null || layout[1, 0] == null)
			return true;

		if (layout[0, 0] != null && layout[0, 0].type == Type.Landscape && layout[0, 1] == null)
			return true;

		if (layout[1, 0] != null && layout[1, 0].type == Type.Landscape && layout[1, 1] == null)
			return true;

		return false;
	}

	/// <summary>
	/// Fits if any first cell is empty or any filled row has a free second cell, whatever the
	/// orientation of the game already there.
	/// </summary>
	bool canAddPortrait()
	{
		if (portraitGames.Length <= 0)
			return false;

		if (layout[0, 0] == null || layout[1, 0] == null)
			return true;

		if (layout[0, 0] != null && layout[0, 1] == null)
			return true;

		if (layout[1, 0] != null && layout[1, 1] == null)
			return true;

		return false;
	}

	bool isFullTopLayout()
	{
		return layout[0, 0] != null && layout[0, 1] != null;
	}

	void addGameToTop(GameRoot game, bool usingPool = true)
	{
		// The top row takes the full height while the bottom row is empty, and half the height
		// otherwise. Width is decided after placement and becomes half once two games share the
		// row.
		float blockHeight = layout[1, 0] == null ? BlockFullSize : BlockHalfSize;

		if (layout[0, 0] == null)
		{
			if (usingPool)
				layout[0, 0] = ObjectPool.Clone(game.gameObject, true).GetComponent<GameRoot>();
			else
				layout[0, 0] = game;
		}
		else
		{
			if (usingPool)
				layout[0, 1] = ObjectPool.Clone(game.gameObject, true).GetComponent<GameRoot>();
			else
				layout[0, 1] = game;

			// The new second game snaps to the Right position first, then tweens with the first
			// game into the TopLeft and TopRight halves below.
			layout[0, 1].setPositionImmediately(Position.Right, BlockFullSize, blockHeight);
		}

		float blockWidth = layout[0, 1] == null ? BlockFullSize : BlockHalfSize;

		if (layout[0, 1] == null)
		{
			setPosition(layout[0, 0], Position.Top, blockWidth, blockHeight, tweenTime, easeType);
		}
		else
		{
			setPosition(layout[0, 0], Position.TopLeft, blockWidth, blockHeight, tweenTime, easeType);
			setPosition(layout[0, 1], Position.TopRight, blockWidth, blockHeight, tweenTime, easeType);
		}

		// Calls onCompleteAddGame once the tweens, which all share tweenTime, are done.
		LeanTween.delayedCall(tweenTime, onCompleteAddGame);
	}

	void addGameToBottom(GameRoot game, bool usingPool = true)
	{
		if (layout[1, 0] == null)
		{
			if (usingPool)
				layout[1, 0] = ObjectPool.Clone(game.gameObject, true).GetComponent<GameRoot>();
			else
				layout[1, 0] = game;

			// A first bottom game starts full width at Bottom. A second one snaps to BottomRight,
			// and then both tween into halves.
			layout[1, 0].setPositionImmediately(Position.Bottom, BlockFullSize, BlockHalfSize);
		}
		else
		{
			if (usingPool)
				layout[1, 1] = ObjectPool.Clone(game.gameObject, true).GetComponent<GameRoot>();
			else
				layout[1, 1] = game;

			layout[1, 1].setPositionImmediately(Position.BottomRight, BlockHalfSize, BlockHalfSize);
		}

		float blockHeight = BlockHalfSize;
		float blockWidth = layout[1, 1] == null ? BlockFullSize : BlockHalfSize;

		if (layout[1, 1] == null)
		{
			setPosition(layout[1, 0], Position.Bottom, blockWidth, blockHeight, tweenTime, easeType);
		}
		else
		{
			setPosition(layout[1, 0], Position.BottomLeft, blockWidth, blockHeight, tweenTime, easeType);
			setPosition(layout[1, 1], Position.BottomRight, blockWidth, blockHeight, tweenTime, easeType);
		}

		// Adding to the bottom always halves the top row's height, so the top games are tweened
		// again too.
		if (layout[0, 1] == null)
		{
			setPosition(layout[0, 0], Position.Top, BlockFullSize, blockHeight, tweenTime, easeType);
		}
		else
		{
			setPosition(layout[0, 0], Position.TopLeft, BlockHalfSize, blockHeight, tweenTime, easeType);
			setPosition(layout[0, 1], Position.TopRight, BlockHalfSize, blockHeight, tweenTime, easeType);
		}

		LeanTween.delayedCall(tweenTime, onCompleteAddGame);
	}

	void setPosition(GameRoot gameRoot, Position position, float width, float height, float tweenTime, LeanTweenType easeType)
	{
		// Skips empty cells, so callers can pass any grid slot.
		if (gameRoot != null)
		{
			gameRoot.setPosition(position, width, height, true, tweenTime, easeType, null);
		}
	}

}
