/*
 * Picks the two waypoint objects an enemy patrols between, using the current level and the enemy's
 * Etype. Awake sets a starting child offset for the level. Start, which Unity runs after Awake,
 * gathers the children of a waypoint container, copies a consecutive block of them into a
 * temporary array, and takes one pair from that block by type. It then resets wayPointNumber to 0
 * and sets length to the pair count.
 */
using UnityEngine;

public class EnemyWayPoints : MonoBehaviour {

	public Etype type;

	private GameObject[] AllEWaypointCont;

	public GameObject[] WayPoints;
	private GameObject[] TempWaypoints;
	public int wayPointNumber;
	public int length;
	private GameObject WaypointsContainer;
	private int EstartPt;
	public int index;

	void Awake () {
		// Only levels 1 to 10 set an offset; any other level leaves EstartPt at its default 0.
		// Levels 3 and 7 start at child 12, levels 4 and 8 at child 24, and the rest at child 0,
		// so several levels share the same twelve-child blocks.
		if (Menu.Levelno >= 1 && Menu.Levelno <= 10) {

			if(Menu.Levelno==1){//for level 1

				EstartPt=0;

			}
			
			else if(Menu.Levelno==2){//for level 2
				
				EstartPt=0; 
				
			}
			
			else if(Menu.Levelno==3){//for level 3
				
				EstartPt=12;
				
			}
			
			else if(Menu.Levelno==4){//for level 4
				
				EstartPt=24;
				
			}

			else if(Menu.Levelno==5){//for level 5
				
				EstartPt=0;
				
			}

			else if(Menu.Levelno==6){//for level 6
				
				EstartPt=0;
				
			}

			else if(Menu.Levelno==7){//for level 7
				
				EstartPt=12;
				
			}

			else if(Menu.Levelno==8){//for level 8
				
				EstartPt=24;
				
			}

			else if(Menu.Levelno==9){//for level 9
				
				EstartPt=0;
				
			}

			else if(Menu.Levelno==10){//for level 10
				
				EstartPt=0;
				
			}
		}
	}

	/// <summary>
	/// Depends on Awake having already set EstartPt for levels 1 to 10.
	/// </summary>
	void Start () {

		if (Menu.Levelno >= 1 && Menu.Levelno <= 10) {

			WayPoints = new GameObject[2];
			TempWaypoints= new GameObject[12];
			
			// If no object with this name exists, Find returns null and the next line throws.
			WaypointsContainer=GameObject.Find("WaypointsContainer");
			AllEWaypointCont=new GameObject[WaypointsContainer.transform.childCount];
			
			for(int i=0;i<WaypointsContainer.transform.childCount;i++){
				
				AllEWaypointCont[i]=WaypointsContainer.transform.GetChild(i).gameObject;
				
			}
			
			// Copies twelve consecutive children starting at EstartPt. For example, level 4 copies
			// children 24 to 35, so the container needs at least EstartPt + 12 children.
			for(int i=0;i<12;i++){
				
				TempWaypoints[i]=AllEWaypointCont[EstartPt]; 
				EstartPt++;
			}
			
			// SNAKE reads block entries 0 and 1, E2 reads entries 2 and 3, and each later type
			// reads the next pair. On level 4, E2 therefore gets children 26 and 27.
			if (type == Etype.SNAKE) {
				WayPoints [0] = TempWaypoints[0];		
				WayPoints [1] = TempWaypoints[1];		
			} else if (type == Etype.E2) {
				WayPoints [0] = TempWaypoints[2];		
				WayPoints [1] = TempWaypoints[3];		
			} else if (type == Etype.E3) {
				WayPoints [0] = TempWaypoints[4];		
				WayPoints [1] = TempWaypoints[5];		
			} else if (type == Etype.E4) {
				WayPoints [0] = TempWaypoints[6];		
				WayPoints [1] = TempWaypoints[7];		
			} else if (type == Etype.E5) {
				WayPoints [0] = TempWaypoints[8];		
				WayPoints [1] = TempWaypoints[9];		
			} else if (type == Etype.E6) {
				WayPoints [0] = TempWaypoints[10];		
				WayPoints [1] = TempWaypoints[11];		
			} else if (type == Etype.E7) {
				WayPoints [0] = TempWaypoints[12];	
				WayPoints [1] = TempWaypoints[13];		
			} else if (type == Etype.E8) {
				WayPoints [0] = TempWaypoints[14];		
				WayPoints [1] = TempWaypoints[15];		
			} else if (type == Etype.E9) {
				WayPoints [0] = TempWaypoints[16];		
				WayPoints [1] = TempWaypoints[17];		
			} else if (type == Etype.E10) {
				WayPoints [0] = TempWaypoints[18];		
				WayPoints [1] = TempWaypoints[19];		
			}
			
			// Patrolling starts at the first waypoint of the pair. length is always 2 here.
			wayPointNumber = 0;
			length = WayPoints.Length;

		} else if (Menu.Levelno >= 11 && Menu.Levelno <= 20) {

			WayPoints = new GameObject[2];
			TempWaypoints= new GameObject[14];

			// Reaches the container by position: the third child of GameManager's second child.
			// Reordering GameManager's hierarchy changes which object is used.
			WaypointsContainer=GameObject.Find("GameManager").transform.GetChild(1).GetChild(2).gameObject;

			AllEWaypointCont=new GameObject[WaypointsContainer.transform.childCount];

			for(int i=0;i<WaypointsContainer.transform.childCount;i++){
				
				AllEWaypointCont[i]=WaypointsContainer.transform.GetChild(i).gameObject;
				
			}
			
			// Always takes the first fourteen children, with no per-level offset, so EstartPt
			// plays no part for levels 11 to 20.
			for(int i=0;i<14;i++){
				
				TempWaypoints[i]=AllEWaypointCont[i]; 
			}
			
			if (type == Etype.SNAKE) {
				WayPoints [0] = TempWaypoints[0];		
				WayPoints [1] = TempWaypoints[1];		
			} else if (type == Etype.E2) {
				WayPoints [0] = TempWaypoints[2];		
				WayPoints [1] = TempWaypoints[3];		
			} else if (type == Etype.E3) {
				WayPoints [0] = TempWaypoints[4];		
				WayPoints [1] = TempWaypoints[5];		
			} else if (type == Etype.E4) {
				WayPoints [0] = TempWaypoints[6];		
				WayPoints [1] = TempWaypoints[7];		
			} else if (type == Etype.E5) {
				WayPoints [0] = TempWaypoints[8];		
				WayPoints [1] = TempWaypoints[9];		
			} else if (type == Etype.E6) {
				WayPoints [0] = TempWaypoints[10];		
				WayPoints [1] = TempWaypoints[11];		
			} else if (type == Etype.E7) {
				WayPoints [0] = TempWaypoints[12];	
				WayPoints [1] = TempWaypoints[13];		
			} else if (type == Etype.E8) {
				WayPoints [0] = TempWaypoints[14];		
				WayPoints [1] = TempWaypoints[15];		
			} else if (type == Etype.E9) {
				WayPoints [0] = TempWaypoints[16];		
				WayPoints [1] = TempWaypoints[17];		
			} else if (type == Etype.E10) {
				WayPoints [0] = TempWaypoints[18];		
				WayPoints [1] = TempWaypoints[19];		
			}

			wayPointNumber = 0;
			length = WayPoints.Length;

		}

	}

	void OnDisable() {
	}

	void Update () {
	
	}
}
