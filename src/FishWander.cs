/*
 * Moves an object toward a random point on the horizontal plane while it is at or below a height
 * of -0.8, and picks a new point once it gets close to the old one. Start sets the first goal,
 * then launches stateMove. That coroutine runs every frame for the object's lifetime and handles
 * both choosing goals and steering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Yandere{

public class FishWander : MonoBehaviour {
	public Vector3 goal;
	private RaycastHit hit;
	private Rigidbody rb;
	private float speed = 1f;
	private float timer;

	// Use this for initialization
	void Start () {
		goal = transform.position + new Vector3( 
			Random.Range( -10, 10), 0,
			Random.Range( -10, 10));
		rb = GetComponent<Rigidbody>();
		StartCoroutine(stateMove());

		timer = 0.3f;
	}

	//state
	private IEnumerator stateMove(){
		while( true ){

			yield return null;

			timer -= Time.deltaTime;
			if(timer<=0f){
				// The goal is renewed only when two things hold: the object is low enough and it
				// is within 0.6 of the current goal. This check runs at most every 0.3 seconds.
				if( transform.position.y <= -0.8f && Vector3.Distance( goal, transform.position ) < 0.6f ){
					timer = 0.3f;
					if( Random.Range( 0f, 1000f ) < 100f ){
						yield return new WaitForSeconds(Random.Range(0f, 1f));
					}
					goal = transform.position + new Vector3(
						Random.Range(-15f, 15f), 0, Random.Range(-15f, 15f));

					for(int i=0; i!=100; i++){
						// Tries up to 100 goals, one per frame, and keeps the first whose straight
						// line from here hits nothing on layer mask 1. If every try is blocked,
						// the last blocked goal stays.
						if(Physics.Linecast( transform.position, goal, out hit, 1)){
							goal = transform.position + new Vector3(
								Random.Range(-15f, 15f), 0, Random.Range(-15f, 15f));
						}else{break;}
						yield return null;
					}
				}

			}//timer

			// Steering is skipped while character 2 holds this object in either hand. On the first
			// frame it runs, the rigidbody becomes kinematic and the rotation is reset, so physics
			// stops moving it.
			if( transform.position.y <= -0.8f && Main.Characters[2].holdItem != gameObject && Main.Characters[2].holdItem2 != gameObject ){
				if(rb && !rb.isKinematic){
					rb.isKinematic = true;
					transform.rotation = Quaternion.identity;
				}

				transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.LookRotation( goal - transform.position ), speed * Time.deltaTime);
				transform.position += transform.forward * speed * Time.deltaTime;
			}
		}
	}



}

}//namespace
