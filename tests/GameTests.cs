/*
 * xUnit checks of the game's scripts, run through EngineLoop in frames of Program.Step: enemy
 * waves and counts, the win and fail panels, pause, the scene buttons, spawn and waypoint choice,
 * ground alignment, the menu camera, the loading screen and the health bar. Engine state is
 * static, so each test's constructor calls Scenes.Register and sets timeScale back to 1, which
 * panels and Pause leave at 0. Level loads a level scene, and KillAll clears it through
 * Program.LiveEnemies, which covers both stages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Engine state is static (scene, time, prefs, Gameplay.enemy): the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
    public GameTests ()
    {
        Scenes.Register ();
        Time.timeScale = 1;
    }

    private static Gameplay Level (int level)
    {
        Menu.Levelno = level;
        SceneManager.LoadScene (1);
        EngineLoop.Frame (Program.Step);
        // One frame performs the load and runs Awake and Start on the scene's objects before
        // GameManager is fetched.
        return GameObject.Find ("GameManager").GetComponent<Gameplay> ();
    }

    private static Vector3 Position (string name)
    {
        return GameObject.Find (name).transform.position;
    }

    // Kills every live enemy, one a frame, until no kill is owed; returns the kills.
    private static int KillAll ()
    {
        int kills = 0;
        // Capped at 5000 frames, about 166.7 s of game time, so a level that never clears ends
        // with a short count and a failed assertion rather than a hang.
        for (int frame = 0; Gameplay.TotalEnemy > 0 && frame < 5000; frame++) {
            List<GameObject> live = Program.LiveEnemies ();
            if (live.Count > 0) {
                live [0].GetComponent<vp_DamageHandler> ().Damage (1);
                kills++;
            }
            EngineLoop.Frame (Program.Step);
        }
        return kills;
    }

    [Fact]
    public void Stage1LevelAlternatesPrefabsCountsDownAndIsWonAfterItsWaves ()
    {
        Gameplay gameplay = Level (3);
        // Splitting each name at '_' and '(' drops the "(Clone)" suffix; the third piece names the
        // prefab, alternating over level 3's first six enemies.
        Assert.Equal (new[] { "gun", "rifle", "gun", "rifle", "gun", "rifle" }, Gameplay.enemy.Select (e => e.name.Split ('_', '(') [2]));
        // Stage 1 owes six enemies per level number: 18 for level 3 here, 30 for level 5 in the
        // scene-button test.
        Assert.Equal ("18", gameplay.ECount.text);
        Gameplay.enemy [0].GetComponent<vp_DamageHandler> ().Damage (1);
        EngineLoop.Frame (Program.Step);
        Assert.Equal ("17", gameplay.ECount.text);
        Assert.Equal (17, KillAll ());
        // The panel comes between 2.9 and 3.2 s after the last kill: 87 frames are too few, 96 are
        // enough.
        Program.Run (2.9f);
        Assert.False (gameplay.CompletePanel.activeSelf);
        Program.Run (0.3f);
        Assert.True (gameplay.CompletePanel.activeSelf);
        Assert.Equal (0, Time.timeScale);
        // Winning sets the level's key to the next level number, 3 to 4.
        Assert.Equal (4, PlayerPrefs.GetInt ("Level3"));
    }

    [Theory]
    [InlineData (12, "CompletePanel")]
    [InlineData (20, "ComingSoon")]
    public void Stage2LevelSpawnsWavesOfSevenAndIsWon (int level, string panel)
    {
        Gameplay gameplay = Level (level);
        Assert.True (gameplay.transform.GetChild (1).gameObject.activeSelf);
        Assert.False (gameplay.transform.GetChild (0).gameObject.activeSelf);
        // Stage 2 spawns are numbered from level 11: level 12 uses Stage2PlayerSpawns1, level 20
        // Stage2PlayerSpawns9.
        Assert.Equal (Position ("Stage2PlayerSpawns" + (level - 11)), Position ("HeroHDWeapons"));
        Program.Run (0.2f);
        Assert.Equal (7, GameObject.Find ("Stage2Enemies").transform.childCount);
        // Seven per level past 10: 14 kills for level 12 and 70 for level 20, where the last panel
        // is ComingSoon instead.
        Assert.Equal ((level - 10) * 7, KillAll ());
        Program.Run (3.2f);
        Assert.Equal (panel == "CompletePanel", gameplay.CompletePanel.activeSelf);
        Assert.Equal (panel == "ComingSoon", gameplay.ComingSoon.activeSelf);
        Assert.Equal (level + 1, PlayerPrefs.GetInt ("Level" + level));
    }

    [Fact]
    public void NoEnergyHidesTheHudAndShowsTheFailPanel ()
    {
        Gameplay gameplay = Level (2);
        vp_FPPlayerDamageHandler.energy = 0;
        // One frame of zero energy hides the HUD and the crosshair at once, while the FailPanel
        // waits about 3 s.
        EngineLoop.Frame (Program.Step);
        Assert.All (gameplay.Gui, go => Assert.False (go.activeSelf));
        Assert.False (GameObject.Find ("HeroHDWeapons").GetComponent<vp_SimpleCrosshair> ().enabled);
        Program.Run (2.9f);
        Assert.False (gameplay.FailPanel.activeSelf);
        Program.Run (0.2f);
        Assert.True (gameplay.FailPanel.activeSelf);
        Assert.Equal (0, Time.timeScale);
    }

    [Fact]
    public void PauseHoldsTheNextWaveUntilResume ()
    {
        Gameplay gameplay = Level (2);
        foreach (GameObject enemy in Program.LiveEnemies ())
            enemy.GetComponent<vp_DamageHandler> ().Damage (1);
        gameplay.Pause ();
        // Sixty frames at timeScale 0 add no game time, so no new wave comes while paused.
        Program.Run (2);
        Assert.Equal (0, Time.timeScale);
        Assert.True (gameplay.PausePanel.activeSelf);
        Assert.Empty (Program.LiveEnemies ());
        gameplay.Resume ();
        Assert.All (gameplay.Gui, go => Assert.True (go.activeSelf));
        Assert.True (GameObject.Find ("HeroHDWeapons").GetComponent<vp_SimpleCrosshair> ().enabled);
        Assert.False (gameplay.PausePanel.activeSelf);
        Program.Run (0.2f);
        // Six frames after Resume, the next wave of six is live.
        Assert.Equal (6, Program.LiveEnemies ().Count);
    }

    [Fact]
    public void NextRestartAndHomeLoadTheirScenesWithTimeRunning ()
    {
        Gameplay gameplay = Level (4);
        // Set to 0 first, so the assertions show that loading the next level starts time again.
        Time.timeScale = 0;
        gameplay.Next ();
        EngineLoop.Frame (Program.Step);
        Assert.Equal ((1, 5, "30", 1f), (Application.loadedLevel, Menu.Levelno, GameObject.Find ("EnemyCount").GetComponent<Text> ().text, Time.timeScale));
        Assert.Equal (6, Gameplay.enemy.Count);
        // The old GameManager went with the previous scene, so it is found again before each
        // button.
        GameObject.Find ("GameManager").GetComponent<Gameplay> ().Restart ();
        EngineLoop.Frame (Program.Step);
        Assert.Equal ((1, 5), (Application.loadedLevel, Menu.Levelno));
        Time.timeScale = 0;
        GameObject.Find ("GameManager").GetComponent<Gameplay> ().Home ();
        EngineLoop.Frame (Program.Step);
        Assert.Equal ((0, 1f), (Application.loadedLevel, Time.timeScale));
    }

    [Fact]
    public void Stage1LevelPicksItsSpawnsAndWaypointsByOffset ()
    {
        Level (4);
        Assert.Equal (Position ("PlayerSpawns3"), Position ("HeroHDWeapons"));
        Assert.Equal (Position ("Espawn12").x, Gameplay.enemy [0].transform.position.x);
        // Clones made in the loading frame wake only on this one, so their waypoints are read
        // after it.
        EngineLoop.Frame (Program.Step);
        GameObject[] waypoints = Gameplay.enemy [5].GetComponent<EnemyWayPoints> ().WayPoints;
        Assert.Equal (new[] { "WaypointsContainer34", "WaypointsContainer35" }, waypoints.Select (w => w.name));
    }

    [Fact]
    public void Stage2EnemiesTakeWaypointsFromGameManagersStage2 ()
    {
        Level (11);
        Program.Run (0.2f);
        // Child 6 is spawn index 6, cast to E7; its waypoint slots 12 and 13 are twice that index
        // and one more.
        GameObject e7 = GameObject.Find ("Stage2Enemies").transform.GetChild (6).gameObject;
        Assert.Equal (Etype.E7, e7.GetComponent<EnemyWayPoints> ().type);
        Assert.Equal (new[] { "Stage2Waypoints12", "Stage2Waypoints13" }, e7.GetComponent<EnemyWayPoints> ().WayPoints.Select (w => w.name));
    }

    [Fact]
    public void AlignAIKeepsAnEnemyOnTheGroundAndTurnsItToTheSlope ()
    {
        Level (1);
        Transform enemy = Gameplay.enemy [0].transform;
        // Enemies spawn at height 3; one frame later the ground alignment has brought this one
        // down to 0.1.
        Assert.Equal (3, enemy.position.y);
        EngineLoop.Frame (Program.Step);
        Assert.Equal (0.1f, enemy.position.y, 3);
        Transform ground = GameObject.Find ("Ground").transform;
        // Tilts the ground 20 degrees about x; after 3 s the enemy's up must lie within about 2.6
        // degrees of the new normal, and its forward along the slope.
        ground.rotation = Quaternion.Euler (20, 0, 0);
        Program.Run (3);
        Vector3 normal = ground.rotation * Vector3.up;
        Assert.True (Vector3.Dot (enemy.rotation * Vector3.up, normal) > 0.999f);
        Assert.True (Vector3.Dot (enemy.forward, normal) < 0.01f);
    }

    [Fact]
    public void MenuCameraFliesWaypointsForStage1AndOrbitsForStage2 ()
    {
        SceneManager.LoadScene (0);
        EngineLoop.Frame (Program.Step);
        LiveMenuCamera camera = GameObject.Find ("MenuCamera").GetComponent<LiveMenuCamera> ();
        Assert.True (Vector3.Distance (Position ("CamWaypoints0"), camera.transform.position) < 0.1f);
        float farthest = 0;
        // Twenty seconds of flight: the camera gets within 0.5 of CamWaypoints8's x without
        // passing it, then heads back more than 2 units.
        for (int frame = 0; frame < 600; frame++) {
            EngineLoop.Frame (Program.Step);
            farthest = Math.Max (farthest, camera.transform.position.x);
        }
        Assert.InRange (farthest, Position ("CamWaypoints8").x - 0.5f, Position ("CamWaypoints8").x);
        Assert.True (camera.transform.position.x < farthest - 2);

        camera.Stage1Levels.SetActive (false);
        camera.Stage2Levels.SetActive (true);
        LiveMenuCamera.isPositioned = false;
        EngineLoop.Frame (Program.Step);
        Assert.InRange (camera.transform.eulerAngles.y, 269, 271);
        float radius = Vector3.Distance (Position ("CampSpawnStage2"), Position ("CenterPt"));
        Program.Run (3);
        Assert.True (Vector3.Distance (Position ("CampSpawnStage2"), camera.transform.position) > 5);
        // The orbit keeps the start distance from CenterPt to three decimals while moving more
        // than 5 away from CampSpawnStage2.
        Assert.Equal (radius, Vector3.Distance (camera.transform.position, Position ("CenterPt")), 3);
    }

    [Fact]
    public void LoadingScreenLoadsTheLevelAfter15Seconds ()
    {
        Menu.Levelno = 1;
        SceneManager.LoadScene (2);
        // After 447 frames, 14.9 s, the loading screen still shows; 6 more, 15.1 s in all, have
        // loaded scene 1.
        Program.Run (14.9f);
        Assert.Equal (2, Application.loadedLevel);
        Program.Run (0.2f);
        Assert.Equal (1, Application.loadedLevel);
    }

    [Fact]
    public void HealthBarFollowsThePlayersHealthAndLogsTheDeath ()
    {
        Level (1);
        Slider bar = GameObject.Find ("HealthBar").GetComponent<Slider> ();
        PlayerHealth health = GameObject.Find ("HeroHDWeapons").GetComponent<PlayerHealth> ();
        Assert.Equal ((100f, 100f), (bar.maxValue, bar.value));
        health.currentHealth = 40;
        EngineLoop.Frame (Program.Step);
        Assert.Equal (40, bar.value);
        StringWriter output = new StringWriter ();
        TextWriter console = Console.Out;
        // Debug.Log writes to the console, so its output is caught here, and the console is
        // restored before asserting.
        Console.SetOut (output);
        health.currentHealth = 0;
        EngineLoop.Frame (Program.Step);
        Console.SetOut (console);
        Assert.Contains ("Player has died", output.ToString ());
    }
}
