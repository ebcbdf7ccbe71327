/*
 * Shows the player's current health on a slider whose maximum is the starting health, and logs a
 * message every frame while health is zero or less.
 */
using UnityEngine.UI;
using UnityEngine;

public class PowerLost_AI : MonoBehaviour {

	public Slider power;
	public PlayerHealth obj;
	public static int health;

	void Start () {

		power.maxValue = obj.startingHealth;
	}
	
	void Update () {

		power.value = obj.currentHealth;

		if (power.value <= 0f) {
			Debug.Log("Player has died");
		}

	}


}
