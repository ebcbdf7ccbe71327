// Stand-in for the first-person kit (the vp_ classes): not the kit, only the members the game's
// scripts use.
using UnityEngine;

// The player's health as a fraction: 1 is full, 0 is dead.
public class vp_FPPlayerDamageHandler : MonoBehaviour
{
    public static float energy = 1;
}

// An enemy's health. At zero the enemy dies: it leaves Gameplay's list, counts as a kill and is destroyed.
public class vp_DamageHandler : MonoBehaviour
{
    public int index;
    public float health = 1;

    public void Damage (float damage)
    {
        health -= damage;
        if (health <= 0) {
            Gameplay.enemy.Remove (gameObject);
            Gameplay.TotalEnemy--;
            Destroy (gameObject);
        }
    }
}

// The crosshair that Gameplay shows and hides.
public class vp_SimpleCrosshair : MonoBehaviour
{
}
