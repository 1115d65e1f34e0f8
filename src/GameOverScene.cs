/*
 * Runs the game-over screen. It fills the score labels, fades in after half a second and hides the
 * game scene at once. When the fade ends it picks a message key by score band, shows it as a
 * popup, raises BestScore if needed and saves.
 */
using UnityEngine;

using TMPro;
using I2.Loc;

public class GameOverScene : BaseScene {
	public GameObject scorePanel;
	public GameObject retryPanel;
	public TextMeshProUGUI scoreText;
	public TextMeshProUGUI bestScoreText;

	/// <summary>
	/// Does not call base.show, so the leaderboard submission in BaseScene does not happen here.
	/// </summary>
	public override void show (bool isImmediatly) {
		scoreText.text = GameManager.Score.ToString();
		bestScoreText.text = GameManager.BestScore.ToString();
		gameObject.SetActive(true);
		if(isImmediatly) {
			LeanTween.cancel(gameObject);
			group.alpha = 1;
			onCompleteShow();
		} else {
			// Alpha is reset to 0, so the delayed fade always starts from fully transparent
			// instead of the current alpha.
			group.alpha = 0;
			LeanTween.cancel(gameObject);
			// Chains to the override below, with its message and save.
			LeanTween.value(gameObject, onUpdateTween, group.alpha, 1, .25f).setOnComplete(onCompleteShow).setDelay(0.5f);
		}

		UI.HideScene(UI.Scene.Game, true);
	}

	public override void onCompleteShow() {
		string msg = "DieMsg1";
		// The cast truncates and each band is half-open. For example 249.9 becomes 249 and gives
		// DieMsg1, 250 gives DieMsg2, and 20000 or more gives DieMsg20.
		int score = (int)GameManager.Score;
		if (score < 250) {
			msg = "DieMsg1";
		} else if (score < 500) {
			msg = "DieMsg2";
		} else if (score < 750) {
			msg = "DieMsg3";
		} else if (score < 1000) {
			msg = "DieMsg4";
		} else if (score < 1500) {
			msg = "DieMsg5";
		} else if (score < 2000) {
			msg = "DieMsg6";
		} else if (score < 3000) {
			msg = "DieMsg7";
		} else if (score < 4000) {
			msg = "DieMsg8";
		} else if (score < 5000) {
			msg = "DieMsg9";
		} else if (score < 6000) {
			msg = "DieMsg10";
		} else if (score < 7000) {
			msg = "DieMsg11";
		} else if (score < 8000) {
			msg = "DieMsg12";
		} else if (score < 9000) {
			msg = "DieMsg13";
		} else if (score < 10000) {
			msg = "DieMsg14";
		} else if (score < 12000) {
			msg = "DieMsg15";
		} else if (score < 14000) {
			msg = "DieMsg16";
		} else if (score < 16000) {
			msg = "DieMsg17";
		} else if (score < 18000) {
			msg = "DieMsg18";
		} else if (score < 20000) {
			msg = "DieMsg19";
		} else {
			msg = "DieMsg20";
		}
		UI.ShowPopupMessage(msg);
		// BestScore is raised only here, after the fade, so the bestScoreText filled in show still
		// holds the previous best.
		GameManager.BestScore = Mathf.Max(GameManager.BestScore, score);
		GameManager.SaveData();
	}

	/// <summary>
	/// Retry hides game over at once, fades the main scene in, then resets GameManager.
	/// </summary>
	public void onClickRetry () {
		UI.HideScene(UI.Scene.GameOver, true);
		UI.ShowScene(UI.Scene.Main, false);
		GameManager.Reset();
	}
}
