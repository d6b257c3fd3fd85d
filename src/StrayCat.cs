/*
 * Drives a cat that either trails character 2 at an offset or wanders between a home waypoint and
 * random nearby points. The stateCat coroutine decides where to go: it sets goal, goalPos and
 * goalBias, clears isGoal, and builds a NavMesh path with calcPath. Update then walks the
 * transform along the path corners by hand and sets isGoal once it is within 0.25 of goalPos. The
 * coroutine waits on isGoal for at most 10 seconds before maybe crying and pausing. A
 * Main.catCount of 0 hides the mesh and idles both loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Yandere{

public class StrayCat : MonoBehaviour {
	public AudioSource audioSource;
	private Main main;
	private Animator anim;
	public GameObject goal;
	public Vector3 goalPos;
   	private NavMeshPath path;
   	private NavMeshAgent agent;
	public int index;
	public int Length;
	private Vector3 homePos;
	public int state;
	private bool flag;
	/// <summary>
	/// False while Update is still moving the cat; Update sets it true on arrival, and stateCat
	/// polls it.
	/// </summary>
	public bool isGoal;
 	/// <summary>
 	/// Offset from the followed object, so the destination tracks that object as it moves.
 	/// </summary>
 	private Vector3 goalBias;
	public float distHome;
	public float distOwn;
	private Camera _camera;

	private int TexIndex;
	public SkinnedMeshRenderer mesh;
	public Texture[] tex;

	private float timer2;

	// Use this for initialization
	void Start () {
		if(GameObject.Find("/Main")){
			main = GameObject.Find("/Main").GetComponent<Main>();
		}

		// Without a Main object, nothing is set up, and Update returns at once.
		if(main==null)return;

		audioSource = GetComponent<AudioSource>();

		TexIndex = 0;

		mesh = GameObject.Find("/cat/cu_cat_mesh").GetComponent<SkinnedMeshRenderer>();
		path = new NavMeshPath();
   	    agent = GetComponent<NavMeshAgent>();
		index=0;
		anim = GetComponent<Animator>();
		goal = null;
		homePos = GameObject.Find("/WayPoint/home").transform.position;
		state = 0;
		flag = false;
		_camera = Camera.main;
		isGoal = true;
		StartCoroutine(stateCat());

		timer2 = 3f;
	}
	
	// Update is called once per frame
	void Update () {
		if(main==null)return;
		if(Main.CharacterObjects==null)return;
		if(Main.CharacterObjects[2]==null)return;

		if(Main.pause)return;
		if(Main.isTopMenu)return;

		//texture
		if(Main.catCount==0){
			mesh.enabled=false;
			return;
		}else{
			if(Main.catCount>0 && mesh.enabled==false){
				mesh.enabled=true;
			}
		}

		anim.SetBool("Walk", false);
		anim.SetBool("Run", false);

		//計算
		distOwn = Vector3.Distance(transform.position,Main.CharacterObjects[2].transform.position); 
		distHome = Vector3.Distance(transform.position,homePos);


		if(isGoal)return;

		//移動
		Vector3 nowpos = transform.position;
        // A height gap under 1.5 is ignored, so steps or slopes do not keep the cat from counting
        // as arrived.
        if (Mathf.Abs(nowpos.y - goalPos.y) < 1.5f) {
            nowpos.y = goalPos.y;
        }
        float landingDistance = Vector3.Distance(nowpos, goalPos);
        if (landingDistance < 0.25f) {
            transform.position = goalPos;
			isGoal = true;
			return;
        }



		//目的地の刷新
		if( timer2>0f ){
			timer2 -= Time.deltaTime;
		}else{
			if(goal != null){
				timer2 = 3f;
				float dist3 = Vector3.Distance( goalPos, goal.transform.position + goalBias);
				if(dist3>1f){
					goalPos = goal.transform.position + goalBias;
					calcPath();
					return;
				}
				
			}
		}

		//ゴールがない場合
		if (path.corners.Length==0)return;


		nowpos = transform.position;
        if (Mathf.Abs(nowpos.y - path.corners[index].y) < 1.5f) {
            nowpos.y = path.corners[index].y;
        }
		float nowdis = Vector3.Distance(nowpos, path.corners[index]);
		// Reaching a corner snaps the cat onto it and advances index, but never past the last
		// corner.
		if(nowdis<0.25f){
			transform.position = path.corners[index];
			if(index < path.corners.Length-1){
				index++;
			}
			return;
		}


		// Speed follows the remaining distance to goalPos, clamped to [1, 3]. For example, 5 away
		// gives 3 and the Run animation, while 2 away gives 2 and Walk.
		float speed = landingDistance;
		if(speed>3f)speed=3f;
		if(speed<1f)speed=1f;

		Quaternion rot = Quaternion.LookRotation( path.corners[index] - transform.position);
		// The rotation keeps pitch, drops roll, and is applied only when yaw is not exactly 0.
		if(rot.eulerAngles.y != 0){
			rot = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y, 0);
			transform.rotation = rot;
		}
		Vector3 vel = (path.corners[index] - transform.position).normalized;
		// Main.speed4 scales both this movement and every wait in stateCat.
		transform.position += vel * Time.deltaTime * Main.speed4 * speed;

		if(speed>=2.5f){
			anim.SetBool("Run", true);
		}else{
			anim.SetBool("Walk", true);
		}

	}


	/// <summary>
	/// Snaps goalPos onto the NavMesh by trying sample radii from 0.1 up to about 1.9 in steps of
	/// 0.3, keeping the first hit; with no hit, goalPos is left unchanged. It then computes a path
	/// over all areas and restarts at corner 0. The agent is enabled only for this query and
	/// switched off again, so it never moves the transform itself.
	/// </summary>
	void calcPath() {
	   	if(!agent.enabled) {
	       	agent.enabled = true;
	       	agent.updatePosition = true;
 	      	agent.updateRotation = true;
   		}

		NavMeshHit hit;
		//NavMeshのグラフから現在のマスクにあたるNavMeshの情報を取得
		for (float range = 0.1f; range < 2.0f; range+=0.3f) {
			if(NavMesh.SamplePosition(goalPos, out hit, range, NavMesh.AllAreas ) == true) {
				goalPos = hit.position;
				break;
			}
		}

		NavMesh.CalculatePath(transform.position, goalPos,-1, path);
		index = 0;
		Length = path.corners.Length;

		agent.enabled = false;
	}

 	/// <summary>
 	/// Tries 20 random points within dis on each horizontal axis and ±0.3 vertically around pos0,
 	/// rejecting any closer than dis*0.5. It returns the first point that snaps to the NavMesh
 	/// within 3 on area mask 1, or pos0 if none does.
 	/// </summary>
 	private Vector3 getEscapePos( Vector3 pos0, float dis ){
		
		if(!agent.enabled) {
			agent.enabled = true;
			agent.updatePosition = true;
			agent.updateRotation = true;
		}

		for(int i=0; i!=20; i++) {
			Vector3 goal = pos0;
			goal += Vector3.forward * Random.Range( -dis, dis);
			goal += Vector3.right * Random.Range( -dis, dis);
			goal += Vector3.up * Random.Range( -0.3f, 0.3f);

			if(Vector3.Distance( pos0, goal)<dis*0.5f)continue;

			NavMeshHit hit;
			//NavMeshのグラフから現在のマスクにあたるNavMeshの情報を取得
			if(NavMesh.SamplePosition(goal, out hit, 3f, 1) == true) {
				goal = hit.position;
				return goal;
			}
		}

		agent.enabled = false;

		return pos0;
	}

	/// <summary>
	/// Stays silent while there are no cats.
	/// </summary>
	public void playSound(AudioClip au){
		if( Main.catCount==0 )return;
		audioSource.PlayOneShot( au );
	}

	private void LookAtNow(){
		if( Main.CharacterObjects[2]==null )return;
		Quaternion rot = Quaternion.LookRotation(Main.CharacterObjects[2].transform.position - transform.position);
		transform.rotation = Quaternion.Euler( 0f, rot.eulerAngles.y, 0f);
	}

	private IEnumerator stateCat(){
		float timer = 10f;
		while(true){
			yield return null;

			if( Main.CharacterObjects[2]==null )continue;
			if( Main.catCount==0 )continue;

			distOwn = Vector3.Distance(transform.position,Main.CharacterObjects[2].transform.position); 
			distHome = Vector3.Distance(transform.position,homePos);

			// Follows character 2 only when the cat is 4 to 25 away from it and within 40 of home.
			// For example, at 10 away it follows; at 3 or 30 it wanders instead.
			if( distOwn > 4f && distOwn < 25f && distHome < 40f ){

				goal = Main.CharacterObjects[2];
				goalPos = goal.transform.position;
				// The offset comes from a NavMesh point at least 1 from character 2, or is zero
				// when getEscapePos finds no point.
				goalBias = getEscapePos( goal.transform.position, 2f ) - goal.transform.position;
				isGoal = false;
				calcPath();

				// With no path, the cat pauses 3 to 10 seconds divided by Main.speed4, then falls
				// through to the wander branch below.
				if(path.corners.Length==0){
					yield return new WaitForSeconds(Random.Range(3f, 10f) / Main.speed4 );
				}

				if(path.corners.Length>0){
					timer = 10f;
					// Gives up after 10 seconds, so a stuck cat still moves on to a new goal.
					while(isGoal==false){
						timer -= Time.deltaTime;
						if(timer <= 0f ){
							timer = 10f;
							break;
						}
						yield return null;
					}


					// Has a 100-in-1000 chance to fire Cry and face character 2. The sound plays
					// only if the last measured distance was under 5.
					if(Random.Range(0, 1000) < 100){
						anim.SetTrigger("Cry");
						if(distOwn<5f){
							playSound(main.SoundEffect27);
						}
						LookAtNow();
					}

					yield return new WaitForSeconds(Random.Range(1f, 3f) / Main.speed4 );
					continue;
				}
				
			}


			// Goes home 30% of the time; otherwise it heads to a random NavMesh point near itself.
			if( Random.Range(0, 1000) < 300 ){
				goal = null;
				goalPos = homePos;
				goalBias = Vector3.zero;
			}else{
				goal = null;
				goalPos = getEscapePos( transform.position, 2f);
				goalBias = Vector3.zero;
			}
			isGoal = false;
			calcPath();

			if(path.corners.Length == 0){
				yield return new WaitForSeconds(Random.Range(3f, 10f) / Main.speed4);
				continue;
			}

			timer = 10f;
			while(isGoal==false){
				timer -= Time.deltaTime;
				if(timer <= 0f ){
					timer = 10f;
					break;
				}
				yield return null;
			}


			//鳴き声
			if(Random.Range(0, 1000) < 100){
				anim.SetTrigger("Cry");
				if(distOwn<5f){
					playSound(main.SoundEffect27);
				}
				LookAtNow();
			}
			
			yield return new WaitForSeconds(Random.Range(3f, 10f) / Main.speed4);
		}
	}

}//class

}//namespace
