/*
 * Runs one level of a wave-based shooter. Awake reads Menu.Levelno to activate one of two stage
 * objects, set the kill target TotalEnemy, place the player and gather enemy spawn points, and
 * Start spawns the first stage-one wave. The EnemyCheck coroutine then polls every 0.1 seconds,
 * spawning a full new wave whenever the current one is gone while TotalEnemy is above zero, and
 * starting Complete once both are exhausted. Update mirrors TotalEnemy into the counter text and
 * starts Fail when the player's energy reaches zero. The isComplete flag, shared by both endings,
 * lets only one of them run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class Gameplay : MonoBehaviour
{
    /// <summary>
    /// Child 0 of this object is the stage for levels 1 to 10 and child 1 the stage for levels 11
    /// to 20; Awake activates one of them and deactivates the other.
    /// </summary>
    private GameObject[] Stages = new GameObject[2];
    /// <summary>
    /// Set by either Fail or Complete; once true, neither ending can be started again.
    /// </summary>
    private bool isComplete;

    public GameObject PausePanel, CompletePanel, FailPanel, ComingSoon;
    public GameObject[] Gui;
    public Text ECount;
    /// <summary>
    /// Only slots 0 and 1 are filled, and every spawn call picks index 0 or 1.
    /// </summary>
    private GameObject[] Enemies;
    private Transform[] EnemySpawnPt;
    private Transform Player;
    private Transform PlayerSpawnpts;
    private Transform PlayerSpawn;
    /// <summary>
    /// EnemySpawnStart and enemyCount select a run of children under the Espawn object for stage
    /// one; lastSpawnIndex is the highest spawn slot refilled in each later wave.
    /// </summary>
    private int EnemySpawnStart, enemyCount, lastSpawnIndex;
    /// <summary>
    /// Kills still owed for the level, shown in ECount and compared against zero to choose between
    /// spawning a new wave and completing the level; nothing in this class lowers it after Awake.
    /// </summary>
    public static int TotalEnemy;
    private GameObject Stage2Spawn, ESpawnParent, Estage2Parent;

    /// <summary>
    /// Static, so it outlives a scene reload, which is why Awake clears it before any wave is
    /// added; an empty list is what tells EnemyCheck a stage-one wave is over.
    /// </summary>
    public static List<GameObject> enemy = new List<GameObject>();

    void Awake ()
    {
        enemy.Clear ();
        ///player object
        Player = GameObject.Find ("HeroHDWeapons").transform;
        //2 stages
        Stages [0] = gameObject.transform.GetChild (0).gameObject;
        Stages [1] = gameObject.transform.GetChild (1).gameObject;

        //enemies to load
        Enemies = new GameObject[6];
        Enemies [0] = Resources.Load ("Marine_Troop_gun") as GameObject;
        Enemies [1] = Resources.Load ("Marine_Troop_rifle") as GameObject;


        // Stage one asks for 6 kills per level number and stage two for 7 per level past 10, so
        // level 3 needs 18 and level 13 needs 21; any other number leaves the previous static
        // value in place.
        switch (Menu.Levelno) {
        case 1:
            TotalEnemy = 6;
            break;
        case 2:
            TotalEnemy = 12;
            break;
        case 3:
            TotalEnemy = 18;
            break;
        case 4:
            TotalEnemy = 24;
            break;
        case 5:
            TotalEnemy = 30;
            break;
        case 6:
            TotalEnemy = 36;
            break;
        case 7:
            TotalEnemy = 42;
            break;
        case 8:
            TotalEnemy = 48;
            break;
        case 9:
            TotalEnemy = 54;
            break;
        case 10:
            TotalEnemy = 60;
            break;
        case 11:
            TotalEnemy = 7;
            break;
        case 12:
            TotalEnemy = 14;
            break;
        case 13:
            TotalEnemy = 21;
            break;
        case 14:
            TotalEnemy = 28;
            break;
        case 15:
            TotalEnemy = 35;
            break;
        case 16:
            TotalEnemy = 42;
            break;
        case 17:
            TotalEnemy = 49;
            break;
        case 18:
            TotalEnemy = 56;
            break;
        case 19:
            TotalEnemy = 63;
            break;
        case 20:
            TotalEnemy = 70;
            break;
        }

        ECount.text = TotalEnemy.ToString ();



        //for stage 1
        if (Menu.Levelno >= 1 && Menu.Levelno <= 10) {
            // Six spawn slots for stage one and seven for stage two; the stage-two array is filled
            // from every child of stage child 3, so that object must have at most seven children.
            EnemySpawnPt = new Transform[6];
            Stages [0].SetActive (true);
            Stages [1].SetActive (false);
        } else if (Menu.Levelno >= 11 && Menu.Levelno <= 20) {

            EnemySpawnPt = new Transform[7];
            Stages [1].SetActive (true);
            Stages [0].SetActive (false);

            // Child 1 of the stage-two object holds one player spawn per level, and child 0
            // becomes the parent of live stage-two enemies, whose child count EnemyCheck polls.
            Stage2Spawn = Stages [1].transform.GetChild (1).gameObject;
            Estage2Parent = Stages [1].transform.GetChild (0).gameObject;
        }

        // Chooses which six Espawn children serve as spawn points: levels 3 and 7 use children 6
        // to 11, levels 4 and 8 use 12 to 17, and the other stage-one levels use 0 to 5.
        if (Menu.Levelno == 1) {
            EnemySpawnStart = 0;
            enemyCount = 6;



        } else if (Menu.Levelno == 2) {
            EnemySpawnStart = 0;
            enemyCount = 6;


        } else if (Menu.Levelno == 3) {
            EnemySpawnStart = 6;
            enemyCount = 6;


        } else if (Menu.Levelno == 4) {
            EnemySpawnStart = 12;
            enemyCount = 6;


        } else if (Menu.Levelno == 5) {
            EnemySpawnStart = 0;
            enemyCount = 6;

        } else if (Menu.Levelno == 6) {
            EnemySpawnStart = 0;
            enemyCount = 6;


        } else if (Menu.Levelno == 7) {
            EnemySpawnStart = 6;
            enemyCount = 6;


        } else if (Menu.Levelno == 8) {
            EnemySpawnStart = 12;
            enemyCount = 6;


        } else if (Menu.Levelno == 9) {
            EnemySpawnStart = 0;
            enemyCount = 6;


        } else if (Menu.Levelno == 10) {
            print ("enemy count called !!");
            EnemySpawnStart = 0;
            enemyCount = 6;


        } 



        if (Menu.Levelno >= 1 && Menu.Levelno <= 10) {

            PlayerSpawnpts = GameObject.Find ("PlayerSpawns").transform;
            // Runs once, taking child Levelno - 1, so level 4 places the player at the fourth
            // child of PlayerSpawns.
            for (int i = Menu.Levelno - 1; i <= Menu.Levelno - 1; i++) {
                PlayerSpawn = PlayerSpawnpts.transform.GetChild (i);
            }

            GameObject espawn = GameObject.Find ("Espawn");
            int tempCounter = 0;


            // tempCounter packs the chosen children into slots 0 to 5, so Espawn needs at least
            // EnemySpawnStart + 6 children.
            for (int i = EnemySpawnStart; i < EnemySpawnStart + enemyCount; i++) {
                EnemySpawnPt [tempCounter] = espawn.transform.GetChild (i);
                tempCounter++;
            }
        }


        if (Menu.Levelno >= 11 && Menu.Levelno <= 20) {


            // Also runs once, taking child Levelno - 11, so level 13 uses child 2 of the stage-two
            // player spawns.
            for (int i = Menu.Levelno - 11; i <= Menu.Levelno - 11; i++) {
                PlayerSpawn = Stage2Spawn.transform.GetChild (i);


            }


            ESpawnParent = Stages [1].transform.GetChild (3).gameObject;

            for (int i = 0; i < ESpawnParent.transform.childCount; i++) {
                EnemySpawnPt [i] = ESpawnParent.transform.GetChild (i);
            }
        }


        // Copies rotation as well as position, so the player starts facing the way the spawn
        // marker faces.
        Player.transform.position = PlayerSpawn.position;
        Player.transform.rotation = PlayerSpawn.rotation;
    }

    void Start ()
    {
        // Energy is static and time scale persists across scene loads; resetting both here keeps a
        // reload after a loss or pause from failing at once or staying frozen.
        vp_FPPlayerDamageHandler.energy = 1;
        Time.timeScale = 1f;
        ShowGui ();
        isComplete = false;
        if (Menu.Levelno >= 1 && Menu.Levelno <= 10) {
            int enemyCounter = 0;

            // The first stage-one wave alternates the two prefabs across the six slots (0, 1, 0,
            // 1, 0, 1); slot i also sets the enemy's waypoint type to Etype value i and its damage
            // handler index to i.
            for (int i = 0; i < EnemySpawnPt.Length; i++) {
                enemy.Insert (i, Instantiate (Enemies [enemyCounter], EnemySpawnPt [i].transform.position, EnemySpawnPt [i].transform.rotation) as GameObject);
                enemy [i].GetComponent<EnemyWayPoints> ().type = (Etype)i;//enemy waypoint + enemy type from enum Etype
                enemy [i].GetComponent<vp_DamageHandler> ().index = i;

                enemyCounter++;
                if (enemyCounter >= 2) {
                    enemyCounter = 0;
                }


            }//for
            // Always 5 for stage one, so each later wave refills slots 0 to 5.
            lastSpawnIndex = EnemySpawnPt.Length - 1;
        }//if



        // Stage two spawns nothing in Start; its first wave comes from EnemyCheck on the first
        // poll, since Estage2Parent starts with no children.
        StartCoroutine ("EnemyCheck");
    }//start

    private IEnumerator EnemyCheck ()
    {   

        while (true) {
            // A scaled wait, so checks stop while Pause, Complete or Fail hold time scale at zero.
            yield return new WaitForSeconds (0.1f);
            if (Menu.Levelno >= 1 && Menu.Levelno <= 10) {
                // A new wave is spawned only when all enemies of the last one are gone and kills
                // are still owed. The level is won when both the list is empty and TotalEnemy is
                // zero or below, unless the player has already failed it.
                if (enemy.Count == 0 && TotalEnemy > 0) {


                    // Inserting at i into the empty list rebuilds it in slot order, keeping list
                    // position, spawn slot and damage handler index equal.
                    for (int i = 0; i <= lastSpawnIndex; i++) {
                        //to instantiate enemies with weapon type and waypoint type
                        enemy.Insert (i, Instantiate (Enemies [Random.Range (0, 2)], EnemySpawnPt [i].transform.position, EnemySpawnPt [i].transform.rotation) as GameObject);
                        enemy [i].GetComponent<EnemyWayPoints> ().type = (Etype)i;

                        enemy [i].GetComponent<vp_DamageHandler> ().index = i;

                    } //for
                } else if (enemy.Count == 0 && TotalEnemy <= 0 && !isComplete) {


                    print ("Level Complete !!");
                    StartCoroutine (Complete ());
                    yield break;
                }//if



            } else if (Menu.Levelno >= 11 && Menu.Levelno <= 20) {

                // Stage two tracks its wave through the children of Estage2Parent instead of the
                // static list; every enemy spawned below is parented there, so the count falls as
                // those objects are destroyed.
                if (Estage2Parent.transform.childCount == 0 && TotalEnemy > 0) { 

                    // One enemy per child of ESpawnParent, matching the filled slots of
                    // EnemySpawnPt; stage-two enemies get no damage handler index.
                    for (int i = 0; i <= ESpawnParent.transform.childCount - 1; i++) {
                        GameObject myEnemy = Instantiate (Enemies [Random.Range (0, 2)], EnemySpawnPt [i].transform.position, EnemySpawnPt [i].transform.rotation) as GameObject;
                        myEnemy.transform.SetParent (Estage2Parent.transform);
                        myEnemy.GetComponent<EnemyWayPoints> ().type = (Etype)i;
                    }//for


                } else if (Estage2Parent.transform.childCount == 0 && TotalEnemy <= 0 && !isComplete) { 

                    print ("Level Complete !!");
                    StartCoroutine (Complete ());
                    yield break;
                }//else if
            }//if

        }//while
    }//coroutine

    /// <summary>
    /// Update keeps running while time scale is zero, so the counter and the fail check stay live
    /// during pauses.
    /// </summary>
    void Update ()
    {
        //set text
        ECount.text = TotalEnemy.ToString ();


        //fail condition
        if (vp_FPPlayerDamageHandler.energy <= 0 && !isComplete) {

            // Setting isComplete first stops later frames from starting Fail again and keeps
            // EnemyCheck from declaring the level complete.
            isComplete = true;
            StartCoroutine (Fail ());
            //adds

            AdsManager.Instance.ShownativeaddsmallTopLeft ();

        }// if
    }//update

    /// <summary>
    /// Freezes scaled time, hides the HUD and crosshair, and shows the pause panel with ads; Resume
    /// reverses the GUI, panel and time scale changes.
    /// </summary>
    public void Pause ()
    {

        HideGui ();
        Time.timeScale = 0;
        PausePanel.SetActive (true);
        AdsManager.Instance.ShowUnityAddAndHeyzapp ();
        AdsManager.Instance.ShownativeaddsmallTopLeft ();
        AdsManager.Instance.ShownativeaddsmallBottomLeft ();
        AdsManager.Instance.ShownativeaddsmallBottomRight ();


    }//pause

    /// <summary>
    /// The crosshair component on the player object is toggled together with the Gui objects.
    /// </summary>
    private void HideGui ()
    {
        foreach (GameObject go in Gui) {
            go.SetActive (false);
        }//for
        Player.GetComponent<vp_SimpleCrosshair> ().enabled = false;
    }//hide gui

    private void ShowGui ()
    {
        foreach (GameObject go in Gui) {
            go.SetActive (true);
        }//for
        Player.GetComponent<vp_SimpleCrosshair> ().enabled = true;
    }//

    /// <summary>
    /// Stores progress under the key LevelN with value N + 1, so clearing level 3 writes 4 under
    /// Level3; only levels 1 to 20 write anything.
    /// </summary>
    private IEnumerator Complete ()
    {

        isComplete = true;
        HideGui ();
        //playerprefs set
        if (Menu.Levelno == 1) {
            PlayerPrefs.SetInt ("Level1", 2);
        } else if (Menu.Levelno == 2) {
            PlayerPrefs.SetInt ("Level2", 3);
        } else if (Menu.Levelno == 3) {
            PlayerPrefs.SetInt ("Level3", 4);
        } else if (Menu.Levelno == 4) {
            PlayerPrefs.SetInt ("Level4", 5);
        } else if (Menu.Levelno == 5) {
            PlayerPrefs.SetInt ("Level5", 6);
        } else if (Menu.Levelno == 6) {
            PlayerPrefs.SetInt ("Level6", 7);
        } else if (Menu.Levelno == 7) {
            PlayerPrefs.SetInt ("Level7", 8);
        } else if (Menu.Levelno == 8) {
            PlayerPrefs.SetInt ("Level8", 9);
        } else if (Menu.Levelno == 9) {
            PlayerPrefs.SetInt ("Level9", 10);
        } else if (Menu.Levelno == 10) {
            PlayerPrefs.SetInt ("Level10", 11);
        } else if (Menu.Levelno == 11) {
            PlayerPrefs.SetInt ("Level11", 12);
        } else if (Menu.Levelno == 12) {
            PlayerPrefs.SetInt ("Level12", 13);
        } else if (Menu.Levelno == 13) {
            PlayerPrefs.SetInt ("Level13", 14);
        } else if (Menu.Levelno == 14) {
            PlayerPrefs.SetInt ("Level14", 15);
        } else if (Menu.Levelno == 15) {
            PlayerPrefs.SetInt ("Level15", 16);
        } else if (Menu.Levelno == 16) {
            PlayerPrefs.SetInt ("Level16", 17);
        } else if (Menu.Levelno == 17) {
            PlayerPrefs.SetInt ("Level17", 18);
        } else if (Menu.Levelno == 18) {
            PlayerPrefs.SetInt ("Level18", 19);
        } else if (Menu.Levelno == 19) {
            PlayerPrefs.SetInt ("Level19", 20);
        } else if (Menu.Levelno == 20) {
            PlayerPrefs.SetInt ("Level20", 21);
        }

        // The three-second wait runs in scaled time before time is frozen, so play continues
        // briefly before the panel appears.
        yield return new WaitForSeconds (3);
        Time.timeScale = 0;
        // Level 20 has no following level, so it shows ComingSoon instead of CompletePanel.
        if (Menu.Levelno != 20) { 
            CompletePanel.SetActive (true);
        } else {
            ComingSoon.SetActive (true);
        }

        AdsManager.Instance.ShowUnityAddAndAdmob ();
        AdsManager.Instance.ShownativeaddsmallBottomLeft ();

        AdsManager.Instance.ShownativeaddsmallBottomRight ();
        AdsManager.Instance.ShownativeaddsmallTopLeft ();


    }

    /// <summary>
    /// Same timing as Complete: HUD hidden at once, time frozen and panel shown after three
    /// seconds; isComplete was already set by Update.
    /// </summary>
    private IEnumerator Fail ()
    {

        HideGui ();
        yield return new WaitForSeconds (3);
        Time.timeScale = 0;
        FailPanel.SetActive (true);
        AdsManager.Instance.ShowUnityAddAndHeyzapp ();
        AdsManager.Instance.ShownativeaddsmallBottomLeft ();
        AdsManager.Instance.ShownativeaddsmallBottomRight ();
        AdsManager.Instance.ShownativeaddsmallTopLeft ();

    }//fail

    public void Resume ()
    {
        ShowGui ();
        PausePanel.SetActive (false);
        Time.timeScale = 1;
        //destroying
        AdsManager.Instance.DestroyNativeSmallTopLeft ();
        AdsManager.Instance.DestroyNativeSmallBottomLeft ();
        AdsManager.Instance.DestroyNativeSmallBottomRight ();
    }//resume
    /// <summary>
    /// Raising Menu.Levelno before reloading the current scene makes Awake configure the next
    /// level, and Start restores time scale.
    /// </summary>
    public void Next ()
    {
        Menu.Levelno++;

        Application.LoadLevel (Application.loadedLevel);
        //destroying
        AdsManager.Instance.DestroyNativeSmallTopLeft ();
        AdsManager.Instance.DestroyNativeSmallBottomLeft ();
        AdsManager.Instance.DestroyNativeSmallBottomRight ();
    }//next
    public void Restart ()
    {
        Application.LoadLevel (Application.loadedLevel);
        //destroying
        AdsManager.Instance.DestroyNativeSmallTopLeft ();
        AdsManager.Instance.DestroyNativeSmallBottomLeft ();
        AdsManager.Instance.DestroyNativeSmallBottomRight ();
    }//restart
    /// <summary>
    /// Loads scene 0; unlike the other handlers it also removes the top-right native ad.
    /// </summary>
    public void Home ()
    {
        Application.LoadLevel (0);
        //destroying
        AdsManager.Instance.DestroyNativeSmallTopLeft ();
        AdsManager.Instance.DestroyNativeSmallTopRight ();
        AdsManager.Instance.DestroyNativeSmallBottomLeft ();
        AdsManager.Instance.DestroyNativeSmallBottomRight ();
    }//home

}//gameplay
