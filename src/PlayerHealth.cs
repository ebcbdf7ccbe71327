/*
 * Holds the player's health, refilled to startingHealth when the component wakes.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public int startingHealth = 100;
	public int currentHealth;

	void Awake () {

		currentHealth = startingHealth;
	}
}
