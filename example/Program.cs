/*
 * Plays one scripted session from the command line: the menu with both stage pages, the loading
 * screen, the chosen level, its end panel, one button there, and the way home, printing what it
 * sees. LoadScene only marks a scene as pending, so each load is followed by a Frame before the
 * new scene's objects are found again, and objects held from the old scene are gone. PlayLevel
 * shoots the targets that LiveEnemies gives it and pauses once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: does the engine's part for the game's scripts on the stand-in engine, in frames of 1/30 s
// of game time, and stands in for the player's clicks and shots. Lines of its own start with "[host]".
public static class Program
{
    public const float Step = 1f / 30;

    public static void Main (string[] args)
    {
        // A missing first argument or a non-number throws before any scene loads; only an exact
        // second argument "die" makes the player lose.
        int level = int.Parse (args [0]);
        bool die = args.Length > 1 && args [1] == "die";
        Scenes.Register ();

        Host ("load scene 0, the menu, with the stage 1 levels shown");
        SceneManager.LoadScene (0);
        Run (20);
        LiveMenuCamera camera = GameObject.Find ("MenuCamera").GetComponent<LiveMenuCamera> ();
        Host ("camera at " + camera.transform.position + "; show the stage 2 levels");
        camera.Stage1Levels.SetActive (false);
        camera.Stage2Levels.SetActive (true);
        LiveMenuCamera.isPositioned = false;
        Run (3);
        Host ("camera at " + camera.transform.position + ", " + Vector3.Distance (camera.transform.position, GameObject.Find ("CenterPt").transform.position).ToString ("F2") + " from CenterPt");

        Host ("pick level " + level + ", load scene 2, the loading screen");
        Menu.Levelno = level;
        SceneManager.LoadScene (2);
        // This frame carries out the pending load, so loadStart is taken once the loading screen
        // is up.
        EngineLoop.Frame (Step);
        float loadStart = Time.time;
        while (Application.loadedLevel != 1)
            EngineLoop.Frame (Step);
        Host ("scene 1 loaded after " + (Time.time - loadStart).ToString ("F1") + " s; player at " + GameObject.Find ("HeroHDWeapons").transform.position);

        Gameplay gameplay = PlayLevel (die);
        // PlayLevel returns only once a panel shows, so the last choice is FailPanel; if two show,
        // CompletePanel is named first.
        string end = gameplay.CompletePanel.activeSelf ? "CompletePanel" : gameplay.ComingSoon.activeSelf ? "ComingSoon" : "FailPanel";
        Host (end + " shows; timeScale " + Time.timeScale + "; Level" + level + " = " + PlayerPrefs.GetInt ("Level" + level));
        if (end != "ComingSoon") {
            Host (end == "FailPanel" ? "press Restart" : "press Next");
            if (end == "FailPanel")
                gameplay.Restart ();
            else
                gameplay.Next ();
            // Restart and Next only ask for a load, which this frame performs; the old Gameplay
            // went with its scene, so GameManager is found anew.
            EngineLoop.Frame (Step);
            gameplay = GameObject.Find ("GameManager").GetComponent<Gameplay> ();
            Host ("loaded: Levelno " + Menu.Levelno + ", ECount " + gameplay.ECount.text);
        }

        Host ("press Home");
        gameplay.Home ();
        EngineLoop.Frame (Step);
        camera = GameObject.Find ("MenuCamera").GetComponent<LiveMenuCamera> ();
        Vector3 before = camera.transform.position;
        Run (2);
        Host ("loaded scene " + Application.loadedLevel + "; camera from " + before + " to " + camera.transform.position);
    }

    // Shoots one live enemy every 0.5 s until an end panel shows.
    private static Gameplay PlayLevel (bool die)
    {
        Gameplay gameplay = GameObject.Find ("GameManager").GetComponent<Gameplay> ();
        HashSet<GameObject> reported = new HashSet<GameObject> ();
        GameObject watched = null;
        string count = null;
        float nextShot = Time.time + 0.5f;
        bool firstKill = true;
        while (!gameplay.CompletePanel.activeSelf && !gameplay.ComingSoon.activeSelf && !gameplay.FailPanel.activeSelf) {
            if (gameplay.ECount.text != count)
                Host ("ECount " + (count = gameplay.ECount.text));
            foreach (GameObject enemy in LiveEnemies ()) {
                if (watched == null)
                    Host ((watched = enemy).name + " spawned at " + enemy.transform.position + ", above the ground");
                EnemyWayPoints path = enemy.GetComponent<EnemyWayPoints> ();
                if (path.WayPoints != null && reported.Add (enemy))
                    Host (enemy.name + " at " + enemy.transform.position + ": " + path.type + ", waypoints " + path.WayPoints [0].name + " and " + path.WayPoints [1].name);
            }
            EngineLoop.Frame (Step);
            List<GameObject> live = LiveEnemies ();
            // In die mode only the first enemy is shot; after that the loop just runs frames until
            // the fatal hit brings up the FailPanel.
            if (Time.time < nextShot || live.Count == 0 || (die && !firstKill))
                continue;
            nextShot = Time.time + 0.5f;
            Host ("shoot " + live [0].name);
            live [0].GetComponent<vp_DamageHandler> ().Damage (1);
            if (firstKill) {
                firstKill = false;
                Host ("press Pause at " + Time.time.ToString ("F2") + " s, " + LiveEnemies ().Count + " enemies live");
                gameplay.Pause ();
                // Pause stops timeScale, as the pause test expects, so these 60 frames add nothing
                // to Time.time and both printed times match.
                Run (2);
                Host ("after 2 s paused: " + Time.time.ToString ("F2") + " s, " + LiveEnemies ().Count + " enemies live; press Resume");
                gameplay.Resume ();
                if (die) {
                    Host ("the player takes a fatal hit");
                    vp_FPPlayerDamageHandler.energy = 0;
                    GameObject.Find ("HeroHDWeapons").GetComponent<PlayerHealth> ().currentHealth = 0;
                }
            }
        }
        return gameplay;
    }

    // Stage 1 keeps its live enemies in Gameplay's list, stage 2 under its live-enemy parent.
    public static List<GameObject> LiveEnemies ()
    {
        // A copy, since Damage removes the dead enemy from Gameplay.enemy while callers still walk
        // the returned list.
        List<GameObject> live = new List<GameObject> (Gameplay.enemy);
        GameObject parent = GameObject.Find ("Stage2Enemies");
        // Find skips missing and inactive objects, so in stage 1 parent is null and only
        // Gameplay's list counts.
        for (int i = 0; parent != null && i < parent.transform.childCount; i++)
            live.Add (parent.transform.GetChild (i).gameObject);
        return live;
    }

    public static void Run (float seconds)
    {
        // Rounds the quotient rather than comparing times, so 2 s gives 60 frames, 0.2 s gives 6
        // and 2.9 s gives 87; game time grows by less when timeScale is below 1.
        for (int frame = 0; frame < Math.Round (seconds / Step); frame++)
            EngineLoop.Frame (Step);
    }

    private static void Host (string line)
    {
        Console.WriteLine ("[host] " + line);
    }
}
