using UnityEngine;

public class Menu : MonoBehaviour {

	// The chosen level, read by Gameplay and EnemyWayPoints when the level scene loads.
	public static int Levelno;

	void Start () {

		// Home from a pause or an end panel leaves time stopped, and the menu camera would stand still.
		Time.timeScale = 1f;
	}
}
