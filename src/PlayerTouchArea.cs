/*
 * Touch area whose click makes the assigned player jump.
 */
using UnityEngine;

using I2.Loc;
using UpgradeType;

public class PlayerTouchArea : TouchableLayout {
	public Player player;
	public int keycode;
	void Start () {
		
	}

	public override void onClick(){
		player.jump();
	}
}
