/*
 * Floating text label. Start nudges it up to 0.1 on each axis and copies text and col into the
 * TextMesh. Update then drifts it upward at 0.15 per second and turns it to point away from the
 * main camera. Once its 3-second timer runs out, it is destroyed 0.3 seconds later.
 */
using UnityEngine;

namespace Yandere {
public class point : MonoBehaviour {
	public string text;
	public Color col;
	private float timer;
	private Transform mainCameraTransform;

	// Use this for initialization
	void Start () {
		transform.position += new Vector3(Random.Range(-0.1f,0.1f), Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f));
		timer = 3f;
		mainCameraTransform = Camera.main.transform;
		GetComponent<TextMesh>().text = text;
		GetComponent<TextMesh>().color = col;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += Vector3.up * Time.deltaTime * 0.15f;
		transform.rotation = Quaternion.LookRotation(transform.position - mainCameraTransform.position);

		if(timer>0f){
			timer -= Time.deltaTime;
		}else{
			Destroy(gameObject, 0.3f);
		}
	}
}

}
