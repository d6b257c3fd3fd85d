using UnityEngine;

public class getAttacked : MonoBehaviour {
	Rigidbody rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Names must match exactly. The push goes away from the other object's centre, with a strength
	/// of 150 for "Vespa" and 200 for "Jeep".
	/// </summary>
	void OnTriggerEnter( Collider other ){
		if(other.name == "Vespa"){
			rb.AddForce( (transform.position - other.transform.position).normalized * 150, ForceMode.Impulse);
		}
		if(other.name == "Jeep"){
			rb.AddForce( (transform.position - other.transform.position).normalized * 200, ForceMode.Impulse);
		}
	}
}
