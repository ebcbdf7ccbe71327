/*
 * Moves the menu camera according to which level list is active: with the stage-one list shown it
 * shuttles back and forth along the children of CamWaypoints, and with the stage-two list it
 * orbits the CenterPt object. Start collects the waypoints, and the static isPositioned flag makes
 * Update snap the camera to a starting pose once before motion begins.
 */
using UnityEngine;

public class LiveMenuCamera : MonoBehaviour
{

    private GameObject WaypointContainer, centrePt, CamSpawnPt;
    public GameObject[] waypoints;
    public GameObject[] tempWaypoints;
    public GameObject Stage1Levels, Stage2Levels;
    private int currPt;
    public static bool isPositioned;
    private bool pathEnd;
    // Use this for initialization
    void Start ()
    {
        centrePt = GameObject.Find ("CenterPt");
        CamSpawnPt = GameObject.Find ("CampSpawnStage2");
        pathEnd = false;
        isPositioned = false;
        currPt = 0;
        WaypointContainer = GameObject.Find ("CamWaypoints");
        waypoints = new GameObject[WaypointContainer.transform.childCount];
        tempWaypoints = new GameObject[waypoints.Length];
        for (int i = 0; i < WaypointContainer.transform.childCount; i++) {
            waypoints [i] = WaypointContainer.transform.GetChild (i).gameObject;
        }

    }

    // Update is called once per frame
    void Update ()
    {
        if (Stage1Levels.activeSelf) {
            if (!isPositioned) {
                isPositioned = true;
                transform.position = waypoints [0].transform.position;
                transform.rotation = waypoints [0].transform.rotation;

            }

            // On arriving within 0.5 units the target index steps 0, 1, through 8, then back 7
            // down to 0 and up again; pathEnd turns on at 8 and the currPt == 0 test turns it off,
            // so CamWaypoints needs at least nine children.
            if (Vector3.Distance (transform.position, waypoints [currPt].transform.position) < 0.5f) {

                if (currPt >= 8) {
                    pathEnd = true;
                    currPt--;

                } else if (!pathEnd || currPt == 0) {      
                    pathEnd = false;
                    currPt++;

                } else if (pathEnd) {
                    currPt--;		
                }
                // Using Time.deltaTime as the step moves the camera one unit per second.
                transform.position = Vector3.MoveTowards (transform.position, waypoints [currPt].transform.position, Time.deltaTime);

                transform.LookAt (waypoints [currPt].transform.position);

                print ("current point: " + currPt);
            } else {
                transform.position = Vector3.MoveTowards (transform.position, waypoints [currPt].transform.position, Time.deltaTime);

            }


		
        } else if (Stage2Levels.activeSelf) {
            if (!isPositioned) {
                isPositioned = true;
                transform.position = CamSpawnPt.transform.position;
                transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 270, transform.eulerAngles.z);
            }
            // Orbits CenterPt at 10 degrees per second about the downward axis; if both level
            // lists are active, the stage-one branch wins.
            transform.RotateAround (centrePt.transform.position, -Vector3.up, Time.deltaTime * 10);
        }


    }//update
}
