using UnityEngine;

namespace Yandere {
/// <summary>
/// reserveNo is always reset to -1 in Start, so any value set in the inspector is overwritten.
/// </summary>
public class chair : MonoBehaviour {
	public int reserveNo;

	// Use this for initialization
	void Start () {
		reserveNo = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
}

}
