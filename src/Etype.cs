// The enemy kinds in spawn order: Gameplay casts the spawn index to it, and EnemyWayPoints picks two
// waypoint slots for each.
public enum Etype {
	SNAKE, E2, E3, E4, E5, E6, E7, E8, E9, E10
}
