using UnityEngine;
using UnityEngine.UI;

// The game's three scenes as code, in place of the engine's scene files: plain blank objects, each
// with its own name, named as the scripts look them up.
public static class Scenes
{
    // Build indices as the scripts load them: Gameplay.Home loads 0, LoadingScript loads 1.
    public static void Register ()
    {
        // Register must run before the first load, because Frame looks the builder up by index
        // directly and an unregistered index throws.
        EngineLoop.AddScene (0, MenuScene);
        EngineLoop.AddScene (1, LevelScene);
        EngineLoop.AddScene (2, LoadingScene);
        // AddPrefab takes each enemy out of the scene and stores it under its name, so these names
        // are the prefab lookup keys.
        EngineLoop.AddPrefab (Enemy ("Marine_Troop_gun"));
        EngineLoop.AddPrefab (Enemy ("Marine_Troop_rifle"));
    }

    public static void MenuScene ()
    {
        new GameObject ("MenuScript").AddComponent<Menu> ();
        Group ("CamWaypoints", null, 9, 5);
        new GameObject ("CenterPt").transform.position = new Vector3 (0, 0, 20);
        new GameObject ("CampSpawnStage2").transform.position = new Vector3 (0, 5, 0);
        LiveMenuCamera camera = new GameObject ("MenuCamera").AddComponent<LiveMenuCamera> ();
        camera.Stage1Levels = new GameObject ("Stage1Levels");
        camera.Stage2Levels = Hidden ("Stage2Levels");
    }

    public static void LoadingScene ()
    {
        new GameObject ("LoadingScreen").AddComponent<LoadingScript> ();
    }

    // Spawn points stand 3 above the ground at y 0, so that AlignAI brings the enemies down.
    public static void LevelScene ()
    {
        new GameObject ("Ground").AddComponent<Collider> ();
        GameObject manager = new GameObject ("GameManager");
        // With a count of 0, Group makes a bare parent with no children. For example, Espawn below
        // gets Espawn0 to Espawn17 at x 0, 2, … 34, y 3, z 10.
        GameObject stage1 = Group ("Stage1", manager, 0, 0);
        Group ("PlayerSpawns", stage1, 10, 3);
        Group ("Espawn", stage1, 18, 3);
        Group ("WaypointsContainer", stage1, 36, 0);
        GameObject stage2 = Group ("Stage2", manager, 0, 0);
        Group ("Stage2Enemies", stage2, 0, 0);
        Group ("Stage2PlayerSpawns", stage2, 10, 3);
        Group ("Stage2Waypoints", stage2, 14, 0);
        Group ("Stage2EnemySpawns", stage2, 7, 3);

        GameObject player = new GameObject ("HeroHDWeapons");
        player.AddComponent<vp_SimpleCrosshair> ();
        player.AddComponent<vp_FPPlayerDamageHandler> ();
        PowerLost_AI healthBar = new GameObject ("HealthBar").AddComponent<PowerLost_AI> ();
        // The health bar's slider and the player's PlayerHealth are linked here, so the bar reads
        // the player it belongs to.
        healthBar.power = healthBar.gameObject.AddComponent<Slider> ();
        healthBar.obj = player.AddComponent<PlayerHealth> ();

        Gameplay gameplay = manager.AddComponent<Gameplay> ();
        gameplay.PausePanel = Hidden ("PausePanel");
        gameplay.CompletePanel = Hidden ("CompletePanel");
        gameplay.FailPanel = Hidden ("FailPanel");
        gameplay.ComingSoon = Hidden ("ComingSoon");
        gameplay.ECount = new GameObject ("EnemyCount").AddComponent<Text> ();
        gameplay.Gui = new GameObject[] { gameplay.ECount.gameObject, new GameObject ("PauseButton") };
    }

    private static GameObject Enemy (string name)
    {
        GameObject enemy = new GameObject (name);
        enemy.AddComponent<EnemyWayPoints> ();
        enemy.AddComponent<vp_DamageHandler> ();
        enemy.AddComponent<AlignAI> ();
        return enemy;
    }

    private static GameObject Hidden (string name)
    {
        GameObject hidden = new GameObject (name);
        // Send skips objects that are not active in the hierarchy, so this object and its children
        // get no Awake, Start or Update until it is activated.
        hidden.SetActive (false);
        return hidden;
    }

    // A parent with count children named after it, 2 apart along x at the given height.
    private static GameObject Group (string name, GameObject parent, int count, float height)
    {
        GameObject group = new GameObject (name);
        group.transform.SetParent (parent == null ? null : parent.transform);
        for (int i = 0; i < count; i++) {
            GameObject child = new GameObject (name + i);
            // Children sit 2 apart along x at a fixed z of 10. For example, i = 3 gives x 6.
            child.transform.position = new Vector3 (2 * i, height, 10);
            child.transform.SetParent (group.transform);
        }
        return group;
    }
}
