/*
 * Checks the game's rules against the static state in GameManager and the scene that Play.start
 * builds. Tests that need a scene, saved data or a layout call Play.start first, which resets the
 * statics and picks a fresh data folder; the level and speed tests just assign the statics they
 * read. Because all tests share that static state, the assembly runs them one at a time.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that play rests on: levels, speed, saved data, the layout, messages, rank errors and
/// the pool.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// A level-up happens once the score reaches the threshold: level 1 levels up at 500 but not at
	/// 499. Levels 0 and 4 stay false even at 20000.
	/// </summary>
	[Theory]
	[InlineData(0, 20000, false, 30)]
	[InlineData(1, 499, false, 15)]
	[InlineData(1, 500, true, 15)]
	[InlineData(2, 2499, false, 25)]
	[InlineData(2, 2500, true, 25)]
	[InlineData(3, 8999, false, 30)]
	[InlineData(3, 9000, true, 30)]
	[InlineData(4, 20000, false, 30)]
	public void levelUpThresholdsAndHurdleChanceFollowTheLevel(int level, float score, bool isLevelUp, int hurdlePercent)
	{
		GameManager.Level = level;
		GameManager.Score = score;
		Assert.Equal(isLevelUp, GameManager.IsLevelUp);
		Assert.Equal(hurdlePercent, GameManager.HurdlePercent);
	}

	[Fact]
	public void speedUpStepsByAQuarterOfTheStartSpeedAndStopsAtOne()
	{
		// One step from 0.5 adds 0.125 to give 0.625. From 0.9 the step would overshoot, so it
		// stops at 1. At 1 the call returns false and leaves timeScale unchanged.
		GameManager.Speed = 0.5f;
		Assert.True(GameManager.SpeedUP());
		Assert.Equal(0.625f, Time.timeScale);
		GameManager.Speed = 0.9f;
		Assert.True(GameManager.SpeedUP());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameManager.SpeedUP());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void bestScoreFoldsInTheScoreAndCoinsSurviveSaveAndLoad()
	{
		Play.start();
		GameManager.BestScore = 100;
		// A higher score raises BestScore, and the lower score of 50 leaves it at 150.
		GameManager.Score = 150;
		Assert.Equal(150, GameManager.BestScore);
		GameManager.Score = 50;
		Assert.Equal(150, GameManager.BestScore);

		// The encoding must change the stored value but decode back exactly, negatives included.
		Assert.NotEqual(42, SimpleEnc.encInt(42));
		Assert.Equal(-7, SimpleEnc.decInt(SimpleEnc.encInt(-7)));
		GameManager.Coin = 42;
		GameManager.SaveData();
		// Coin is zeroed and Init is run before LoadData, so the 42 can only come from the saved
		// file.
		GameManager.Coin = 0;
		GameManager.Init();
		GameManager.LoadData();
		Assert.Equal(42, GameManager.Coin);
		Assert.Equal(150, GameManager.BestScore);
	}

	[Fact]
	public void layoutFillsTheTopRowThenTheBottomAndHoldsFourGamesAtMost()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		GameLayout layout = Host.findAll<GameLayout>().Single();
		GameRoot template = layout.portraitGames[0];
		layout.add(template);
		Host.run(1);
		// Positions are sorted, so the order findAll returns does not matter. Two games sit side
		// by side, a third goes to bottom centre, and four fill a two-by-two grid.
		Assert.Equal(new[] { "(-2.0, 0.0)", "(2.0, 0.0)" }, slots());
		layout.add(template);
		Host.run(1);
		Assert.Equal(new[] { "(-2.0, 1.2)", "(0.0, -1.2)", "(2.0, 1.2)" }, slots());
		layout.add(template);
		Host.run(1);
		Assert.Equal(new[] { "(-2.0, -1.2)", "(-2.0, 1.2)", "(2.0, -1.2)", "(2.0, 1.2)" }, slots());
		layout.add(template);
		Host.run(1);
		// A fifth add still leaves four games.
		Assert.Equal(4, Play.games().Length);

		GameLayout.Reset();
		Assert.Equal(new[] { scene.mainGame }, Play.games());
	}

	[Fact]
	public void aLandscapeGameBesideAPortraitOneTakesTheBottomRow()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		GameLayout layout = Host.findAll<GameLayout>().Single();
		layout.add(layout.landscapeGames[0]);
		Host.run(1);
		// A landscape game and a portrait one stack in the centre column; a third game splits the
		// bottom row.
		Assert.Equal(new[] { "(0.0, -1.2)", "(0.0, 1.2)" }, slots());
		layout.add(layout.landscapeGames[0]);
		Host.run(1);
		Assert.Equal(new[] { "(-2.0, -1.2)", "(0.0, 1.2)", "(2.0, -1.2)" }, slots());
	}

	static string[] slots()
	{
		// Invariant culture and one decimal keep the text the same whatever the locale, and hide
		// small float noise.
		return Play.games().Select(game => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", game.transform.position.x, game.transform.position.y)).OrderBy(slot => slot).ToArray();
	}

	[Theory]
	[InlineData(499, "DieMsg2")]
	[InlineData(500, "DieMsg3")]
	[InlineData(749, "DieMsg3")]
	[InlineData(750, "DieMsg4")]
	[InlineData(1499, "DieMsg5")]
	[InlineData(1500, "DieMsg6")]
	[InlineData(19999, "DieMsg19")]
	[InlineData(20000, "DieMsg20")]
	public void gameOverMessageFollowsTheScoreBand(float score, string term)
	{
		SceneBuilder scene = Play.start();
		GameManager.Score = score;
		scene.gameOver.onCompleteShow();
		Assert.Equal(ScriptLocalization.Get(term), Host.findAll<PopupMessage>().Single().text.text);
		// A term with no translation would return its key, so this proves the message was actually
		// localized.
		Assert.NotEqual(term, ScriptLocalization.Get(term));
	}

	[Theory]
	[InlineData("not json", "ErrorServer", "")]
	[InlineData("{\"status\":5}", "Error", " 5")]
	[InlineData("{\"status\":0}", "ErrorUnregiRank", "")]
	public void rankBoardShowsAnErrorForABadAnswer(string answer, string term, string code)
	{
		SceneBuilder scene = Play.start();
		scene.rankBoard.gameObject.SetActive(true);
		// parseRank is reached by name through SendMessage. The shown text is the localized term
		// followed by any status code.
		scene.rankBoard.gameObject.SendMessage("parseRank", answer);
		Assert.True(scene.rankBoard.error.activeSelf);
		Assert.False(scene.rankBoard.userListParent.activeSelf);
		Assert.Equal(ScriptLocalization.Get(term) + code, scene.rankBoard.errorText.text);
	}

	[Fact]
	public void poolReusesAReleasedHurdleAndTakesItOutOfItsParent()
	{
		SceneBuilder scene = Play.start();
		Transform parent = SceneBuilder.hurdles(scene.mainGame);
		GameObject template = scene.mainGame.platform.hurdleTemplete;
		GameObject hurdle = ObjectPool.Clone(template, parent);
		Assert.Same(parent, hurdle.transform.parent);
		Spike spike = hurdle.GetComponent<Spike>();
		// Alpha is set to zero so the test can check that reuse restores full opacity.
		spike.sprite.color = new Color(1, 1, 1, 0);

		ObjectPool.Release(hurdle);
		Assert.False(hurdle.activeSelf);
		Assert.Null(hurdle.transform.parent);
		Assert.Equal(0, parent.childCount);
		Assert.Same(hurdle, ObjectPool.Clone(template, parent));
		Assert.True(hurdle.activeInHierarchy);
		Assert.Equal(1, spike.sprite.color.a);
		// While the reused hurdle is active, the next clone is a new object.
		Assert.NotSame(hurdle, ObjectPool.Clone(template, parent));
	}
}
