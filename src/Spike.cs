/*
 * Hurdle subtype that only adds a reference to the player's transform.
 */
using UnityEngine;

public class Spike : Hurdle {
	public Transform player;
}
