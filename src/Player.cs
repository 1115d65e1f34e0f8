/*
 * Moves the player vertically by its own rules. jump sets an upward velocity only when grounded,
 * each physics step subtracts localGravity while airborne and moves local y, and landing on a
 * Platform-tagged collider grounds it. While Playing, the score grows by 100 per second of physics
 * time. Touching a Hurdle trigger pauses the game and shows game over.
 */
using UnityEngine;
using System;

using DebugUtil;
using MathType;
using I2.Loc;

public class Player : MonoBehaviour {
	float originY;
	float velocityY;
	public float jumpAbility = 1.5f;
	public float localGravity = 1f;
	bool isGround = true;

	void Start () {
		originY = transform.localPosition.y;
	}

    public void reset () {
		transform.localPosition = new Vector3(transform.localPosition.x, originY, transform.localPosition.z);
		velocityY = 0;
		isGround = true;
	}

	public void jump () {
		if (isGround) {
			isGround = false;
			velocityY = jumpAbility;
			audio.pitch = 2;
			audio.Play();
		}
	}

	void FixedUpdate () {
		if(GameManager.Pause) {
			// While paused, the collider is off and the rigidbody kinematic, so neither collisions
			// nor physics act on the player.
			collider2D.enabled = false;
			rigidbody2D.isKinematic = true;
			return;
		}
		collider2D.enabled = true;
		rigidbody2D.isKinematic = false;
		if(!isGround) {
			// With jumpAbility 1.5 and localGravity 1, the upward speed reaches zero after about
			// 1.5 seconds and the rise is about 1.125 units.
			velocityY -= localGravity * Time.fixedDeltaTime;
		}

		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(position.x, position.y + velocityY * Time.fixedDeltaTime, position.z);

		if(GameManager.Playing) {
			GameManager.Score += Time.fixedDeltaTime * 100;
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if(collision.transform.tag.Equals("Platform")) {
			isGround = true;
			velocityY = 0;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The IsGameOver check and setting Pause before die keep a second hurdle contact from
		// reopening the game-over scene.
		if(other.tag.Equals("Hurdle") && !GameManager.IsGameOver) {
			GameManager.Pause = true;
			die();
		}
	}

	void die () {
		UI.ShowScene(UI.Scene.GameOver, false);
	}
}
