/*
 * Drives the whole game through SceneBuilder and Play: each test starts a scene with Play.start,
 * feeds it text commands such as press, tap, wait and back, and checks the text that describe or
 * command returns along with static state on GameManager, Time, AudioListener and Host. Tests
 * about saving get a folder from Play.folder and call Play.start on it again, so the second start
 * shows what the first one stored. Several tests set GameManager.Score or Coin by hand to reach a
 * level-up, a rank message or a coin count without long play. Others hand Play.playUntil a
 * condition to play towards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, each through the scene as the example builds it.
/// </summary>
public class GameTests
{
	[Fact]
	public void bootLoadsSavedDataAndFadesTheSplashIntoTheMainScreen()
	{
		string data = Play.folder();
		SceneBuilder scene = Play.start(data);
		// The sound is switched off before saving, so the restart must show sound off along with
		// the coins and best score.
		scene.command("press sound");
		GameManager.Coin = 7;
		GameManager.BestScore = 1234;
		GameManager.SaveData();

		// The restart reads the same folder, so it loads what SaveData wrote; the splash starts
		// fully opaque and the game stays paused while it shows.
		scene = Play.start(data, boot: 0.05f);
		Assert.Contains("splash: 1.00", scene.describe());
		Assert.True(GameManager.Pause);
		// Half a second is enough for the splash to go and the pause to lift.
		string screen = scene.command("wait 0.5");
		Assert.DoesNotContain("splash", screen);
		Assert.StartsWith("screen: Main", screen);
		Assert.Contains("sound: off", screen);
		Assert.Contains("CoinCount: 7", screen);
		Assert.Equal(1234, GameManager.BestScore);
		Assert.False(GameManager.Pause);
	}

	[Fact]
	public void soundToggleSilencesTheGameAndIsRemembered()
	{
		string data = Play.folder();
		Assert.Contains("sound: off", Play.start(data).command("press sound"));
		// Sound off means a listener volume of 0, and a fresh start on the same folder keeps it at
		// 0 until sound is pressed again.
		Assert.Equal(0, AudioListener.volume);
		SceneBuilder scene = Play.start(data);
		Assert.Contains("sound: off", scene.describe());
		Assert.Equal(0, AudioListener.volume);
		Assert.DoesNotContain("sound: off", scene.command("press sound"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void musicTogglePausesTheMusicAndIsRemembered()
	{
		string data = Play.folder();
		SceneBuilder scene = Play.start(data);
		// Exactly one MusicPlayer is expected; Single throws if there are none or several.
		AudioSource music = Host.findAll<MusicPlayer>().Single().audio;
		Assert.True(music.isPlaying);
		Assert.Contains("music: off", scene.command("press music"));
		Assert.False(music.isPlaying);
		Assert.Contains("music: off", Play.start(data).describe());
		Assert.False(Host.findAll<MusicPlayer>().Single().audio.isPlaying);
	}

	[Fact]
	public void tapToStartMovesTheMainGameIntoPlay()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		Assert.StartsWith("screen: Game", scene.describe());
		Assert.True(GameManager.Playing);
		Assert.Equal(1, GameManager.Level);
		// Starting play sets level 1 and a time scale of 0.9 and leaves the main game without a
		// parent.
		Assert.Equal(0.9f, Time.timeScale);
		Assert.Null(scene.mainGame.transform.parent);
	}

	[Fact]
	public void aTapOnAGameMakesItsPlayerJumpOnceUntilItLands()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		Transform player = scene.mainGame.player.transform;
		scene.command("tap 0 0");
		scene.command("wait 0.2");
		// Measured 0.2 s after the first tap, the player must be more than 0.3 above rest, and 0.2
		// s after the tap in the air it must be higher still.
		float height = player.localPosition.y;
		scene.command("tap 0 0");
		scene.command("wait 0.2");
		Assert.True(height > SceneBuilder.CircleRestY + 0.3f);
		Assert.True(player.localPosition.y > height, "a second tap in the air does not jump again");
		// After another second the player has landed, within 0.05 below or 0.01 above CircleRestY,
		// and only then does a tap jump again.
		scene.command("wait 1");
		Assert.InRange(player.localPosition.y, SceneBuilder.CircleRestY - 0.05f, SceneBuilder.CircleRestY + 0.01f);
		scene.command("tap 0 0");
		scene.command("wait 0.2");
		Assert.True(player.localPosition.y > SceneBuilder.CircleRestY + 0.3f);
	}

	[Fact]
	public void hurdlesSpawnAheadAndTheScoreRuns()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		Transform hurdles = SceneBuilder.hurdles(scene.mainGame);
		// As soon as a first hurdle exists, SceneBuilder.ahead must place it between 148 and 315
		// from the player.
		Play.playUntil(() => hurdles.childCount > 0);
		Assert.InRange(SceneBuilder.ahead(scene.mainGame, hurdles.GetChild(0)), 148, 315);
		float score = GameManager.Score;
		Assert.True(score > 0);
		// The screen shows the float score rounded, hence Mathf.RoundToInt in the expected text.
		Assert.Contains("Score: " + Mathf.RoundToInt(score), scene.describe());
		scene.command("wait 0.5");
		Assert.True(GameManager.Score > score);

		// New hurdles keep their distance from one at 10° across 0°, the player being at 200°.
		GameManager.Pause = true;
		Circle circle = (Circle)scene.mainGame.platform;
		circle.reset();
		circle.playerPivot.transform.localEulerAngles = new Vector3(0, 0, 200);
		// The hurdle at 10° is the one every new hurdle must keep clear of, with the player pivot
		// at 200° far from it.
		ObjectPool.Clone(circle.hurdleTemplete, hurdles).transform.localEulerAngles = new Vector3(0, 0, 10);
		for (int i = 0; i < 100; i++)
		{
			GameObject hurdle = ObjectPool.Clone(circle.hurdleTemplete, hurdles);
			circle.gameObject.SendMessage("onCreateHurdle", hurdle);
			// The gap is taken both ways round: a new hurdle at 355° gives |355 − 10| = 345 and
			// min(345, 15) = 15, which is then held against distanceHurdle; a hurdle that
			// onCreateHurdle leaves inactive is not checked.
			float gap = Math.Abs(hurdle.transform.localEulerAngles.z - 10);
			Assert.True(!hurdle.activeSelf || Math.Min(gap, 360 - gap) >= circle.distanceHurdle, "hurdle at " + hurdle.transform.localEulerAngles.z);
			ObjectPool.Release(hurdle);
		}
	}

	[Fact]
	public void dodgingAHurdleCanEarnACoin()
	{
		SceneBuilder scene = Play.start();
		// A game may end without a coin, so up to five games are played, each one without a coin
		// is retried, and the loop stops at the first coin.
		for (int game = 0; game < 5 && GameManager.Coin == 0; game++)
		{
			Play.tapToStart(scene);
			Play.playUntil(() => GameManager.Coin > 0);
			if (GameManager.Coin == 0)
				scene.command("press retry");
			scene.command("wait 0.5");
		}
		Assert.Equal(1, GameManager.Coin);
		Assert.Contains("coin +1", scene.describe());
	}

	[Fact]
	public void hittingAHurdleEndsTheGameWithTheRankMessageAndSavesTheBest()
	{
		string data = Play.folder();
		SceneBuilder scene = Play.start(data);
		Play.tapToStart(scene);
		GameManager.Score = 1200;
		Play.hitHurdle(scene);
		// The cast truncates the float score after the hit, and that int is what ScoreText,
		// BestText and the saved best must show.
		int score = (int)GameManager.Score;
		// The level-up countdown that 1200 started neither adds a game nor resumes play.
		string screen = scene.command("wait 5");
		Assert.Contains("ScoreText: " + score, screen);
		Assert.Contains("BestText: " + score, screen);
		Assert.Single(Play.games());
		Assert.Contains("PopupText: Good run", screen);
		// Starting again on the same folder reloads the saved best.
		Play.start(data);
		Assert.Equal(score, GameManager.BestScore);
	}

	[Fact]
	public void levelUpCountsDownThenAddsAGameAndSpeedsUp()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		GameManager.Score = 500;
		List<string> counts = new List<string>();
		TMPro.TextMeshPro countdown = Host.findAll<GameLayout>().Single().addGameReadyText;
		// Each new countdown text is recorded while the countdown is shown, so the list must read
		// 3, 2, 1 before the second game appears.
		Play.playUntil(() => {
			if (countdown.gameObject.activeSelf && !counts.Contains(countdown.text))
				counts.Add(countdown.text);
			return Play.games().Length == 2;
		});
		Assert.Equal(new[] { "3", "2", "1" }, counts);
		scene.command("wait 1");
		// A dash game takes the bottom row under the circle; a circle game sits beside it.
		GameRoot added = Play.games().Single(game => game != scene.mainGame);
		Vector3 place = added.transform.position, main = scene.mainGame.transform.position;
		// A Landscape game goes to (0, −1.2) and moves the main game to (0, 1.2); any other type
		// goes to (2, 0) and moves the main game to (−2, 0).
		Assert.Equal(added.type == GameLayout.Type.Landscape ? new[] { 0f, -1.2f, 0f, 1.2f } : new[] { 2f, 0f, -2f, 0f }, new[] { place.x, place.y, main.x, main.y });
		Assert.Equal(0.9f, Time.timeScale);
		// 2500 brings a third game, and the time scale then rises from 0.9 to 1.
		GameManager.Score = 2500;
		Play.playUntil(() => Play.games().Length == 3);
		Assert.Equal(3, Play.games().Length);
		Assert.Equal(1f, Time.timeScale);

		// A game over while the new game slides in keeps the game paused.
		Play.hitHurdle(scene);
		// The score read just after the hit must not change over the next second.
		float score = GameManager.Score;
		scene.command("wait 1");
		Assert.Equal(score, GameManager.Score);
	}

	[Fact]
	public void retryReturnsToTheMainScreenWithTheLayoutReset()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		GameManager.Score = 500;
		Play.playUntil(() => Play.games().Length == 2);
		// Play.hitHurdle with 0.6 must leave the player in the air, as the next line checks, and
		// retry must still put everything back.
		Play.hitHurdle(scene, 0.6f);
		Assert.True(scene.mainGame.player.transform.localPosition.y > SceneBuilder.CircleRestY + 0.3f);
		scene.command("wait 1");
		scene.command("press retry");
		string screen = scene.command("wait 0.5");
		Assert.StartsWith("screen: Main", screen);
		// A newline is added to the screen text, so the circle game's line, which ends in an empty
		// hurdle list, matches even when it is the last line.
		Assert.Contains("game circle at (0.00, 0.00) size 8.00 x 4.80 colour #FFFFFF player 0.00 hurdles:\n", screen + "\n");
		Transform pivot = ((Circle)scene.mainGame.platform).playerPivot.transform;
		float angle = pivot.localEulerAngles.z;
		scene.command("wait 0.2");
		// The pivot angle changes within 0.2 s, so the circle's player keeps moving on the main
		// screen.
		Assert.NotEqual(angle, pivot.localEulerAngles.z);

		// After retry, a score of 500 must once more bring a second game, so the reset layout
		// still levels up.
		Play.tapToStart(scene);
		GameManager.Score = 500;
		Play.playUntil(() => Play.games().Length == 2);
		Assert.Equal(2, Play.games().Length);
	}

	[Fact]
	public void backKeyLeavesAGameClosesTheRankBoardAndQuitsFromTheMainScreen()
	{
		SceneBuilder scene = Play.start();
		Play.tapToStart(scene);
		// Back during play returns to the main screen and lifts the pause.
		scene.command("back");
		Assert.StartsWith("screen: Main", scene.command("wait 0.5"));
		Assert.False(GameManager.Pause);

		Play.tapToStart(scene);
		Play.hitHurdle(scene);
		scene.command("back");
		Assert.StartsWith("screen: Main", scene.command("wait 0.5"));

		// Back first closes the rank board, and only a back on the bare main screen sets
		// quitRequested.
		scene.command("press rank");
		Assert.True(scene.rankBoard.gameObject.activeSelf);
		scene.command("back");
		Assert.False(scene.rankBoard.gameObject.activeSelf);
		Assert.False(Host.quitRequested);
		scene.command("back");
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void rankBoardListsTheAccountsInScoreOrderAndShowsItsErrors()
	{
		string data = Play.folder();
		// Players alice and bob share one data folder, so bob's board can list alice's saved
		// score.
		SceneBuilder scene = Play.start(data, "alice");
		Play.tapToStart(scene);
		GameManager.Score = 1200;
		Play.hitHurdle(scene);
		scene.command("wait 1");
		scene.command("press retry");
		scene.command("wait 0.5");
		scene.command("press rank");

		scene = Play.start(data, "bob");
		Play.tapToStart(scene);
		GameManager.Score = 2000;
		Play.hitHurdle(scene);
		scene.command("wait 1");
		scene.command("press retry");
		scene.command("wait 0.5");
		string screen = scene.command("press rank");
		// The last two digits may vary, since play between setting the score and the hit adds a
		// little; the player's own row reads You and is highlighted.
		Assert.Matches("rank 1 You 20\\d\\d \\(highlighted\\)\nrank 2 alice 12\\d\\d$", screen);

		scene = Play.start(data);
		// With no name the board shows the sign-in error, and once Leaderboard.ID is set,
		// rank-retry must list a highlighted You row second.
		Assert.Contains("ErrorText: Sign in to see the ranking", scene.command("press rank"));
		Leaderboard.ID = "carol";
		Assert.Matches("rank 2 You 20\\d\\d \\(highlighted\\)", scene.command("press rank-retry"));
	}

	[Fact]
	public void languageSwitchChangesTheRankMessage()
	{
		SceneBuilder scene = Play.start();
		scene.command("press japanese");
		// Applying French must leave the language at Japanese.
		SetLanguage unknown = new GameObject("French").AddComponent<SetLanguage>();
		unknown._Language = "French";
		unknown.ApplyLanguage();
		Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
		Play.tapToStart(scene);
		Play.hitHurdle(scene);
		Assert.Contains("PopupText: がんばろう！", scene.command("wait 1"));
	}

	[Fact]
	public void mainScreenShowsTheCoinsOnceThereAreAny()
	{
		string data = Play.folder();
		SceneBuilder scene = Play.start(data);
		Play.tapToStart(scene);
		Play.hitHurdle(scene);
		scene.command("wait 1");
		scene.command("press retry");
		// With no coins the main screen has no CoinCount line at all.
		Assert.DoesNotContain("CoinCount", scene.command("wait 0.5"));

		Play.tapToStart(scene);
		// The 3 coins added during play show after retry and again after a fresh start on the
		// folder, so they were saved.
		GameManager.Coin += 3;
		Play.hitHurdle(scene);
		scene.command("wait 1");
		scene.command("press retry");
		Assert.Contains("CoinCount: 3", scene.command("wait 0.5"));
		Assert.Contains("CoinCount: 3", Play.start(data).describe());
	}
}
