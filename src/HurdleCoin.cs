using UnityEngine;

/// <summary>
/// The coin part of a hurdle: a dodge may earn a coin, shown as +1 where the hurdle was.
/// </summary>
public partial class Hurdle {
	public GameObject coinTemplete;

	/// <summary>
	/// rate is the chance of a coin: 0.7 gives one in 70 of 100 dodges.
	/// </summary>
	protected void addCoin(float rate) {
		if(MathUtil.random(1, 100) <= rate * 100) {
			GameManager.Coin++;
			GameObject coin = ObjectPool.Clone(coinTemplete);
			coin.transform.position = sprite.transform.position;
			coin.GetComponent<Coin>().setCoinCount(1);
		}
	}
}
