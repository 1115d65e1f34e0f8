/*
 * Shows GameManager.Coin on a label, checking it every 0.05 seconds and rewriting the text only
 * when the count has changed.
 */
using UnityEngine;

using TMPro;
public class CoinButton : MonoBehaviour {
	public TextMeshProUGUI coinText;
	float time = 0;
	int lastCointCount = 0;
	void Start () {
		coinText.text = GameManager.Coin.ToString();
	}

	void Update () {
		time += Time.deltaTime;
		if(time > 0.05f) {
			time = 0;
			if(lastCointCount != GameManager.Coin) {
				lastCointCount = GameManager.Coin;
				coinText.text = GameManager.Coin.ToString();
			}
		}
	}
}
