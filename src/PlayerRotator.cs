/*
 * Spins its transform around z at speed degrees per second on each physics step, and stops while
 * paused.
 */
using UnityEngine;

public class PlayerRotator : MonoBehaviour {
	public float speed = 10;
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(GameManager.Pause) {
			return;
		}
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + speed * Time.fixedDeltaTime);
	}
}
