/*
 * When joystick button 0 is pressed, computes a NavMesh path from this object to the object named
 * GOAL. It draws the path with the LineRenderer and moves the objects named NAV1 to NAV3 onto the
 * first three corners.
 */
using UnityEngine;
using UnityEngine.AI;

public class navtest : MonoBehaviour {
	LineRenderer LR;
   	private NavMeshAgent agent;
   	private NavMeshPath path;
	public int index;
	public int length;

	// Use this for initialization
	void Start () {
		LR = GetComponent<LineRenderer>();
		path = new NavMeshPath();
   	    agent = GetComponent<NavMeshAgent>();
		index=0;
		LR.enabled = true;
		LR.SetWidth(0.1f, 0.1f);
		// The agent does not move the transform; only the path query is used.
		agent.updatePosition = false;
	}
	
	// Update is called once per frame
	void Update () {

		if( Input.GetKeyDown( "joystick button 0")){
			Vector3 goal = GameObject.Find("GOAL").transform.position;
			NavMesh.CalculatePath(transform.position, goal,-1, path);
			length = path.corners.Length;
			LineRender();

			GameObject ob1 = GameObject.Find("NAV1");
			GameObject ob2 = GameObject.Find("NAV2");
			GameObject ob3 = GameObject.Find("NAV3");
			// Each NAV object is moved only if the path has that many corners.
			if(path.corners.Length>=1) ob1.transform.position=path.corners[0];
			if(path.corners.Length>=2) ob2.transform.position=path.corners[1];
			if(path.corners.Length>=3) ob3.transform.position=path.corners[2];
		}
	}

    void LineRender(){
        if (LR == null) return;
        if (path == null) return;
        if (path.corners == null) return;
        LR.SetVertexCount(path.corners.Length);
        for (var i = 0; i < path.corners.Length; i++){
			Vector3 pos = path.corners[i];
			// Corners before index collapse onto this object's position. Every point is raised 0.5
			// so the line sits above the ground.
			if( i < index ){
				pos = transform.position;
			}
            LR.SetPosition(i, pos+0.5f*Vector3.up);
            LR.SetColors(Color.red, Color.blue);
        }
    }	
}
