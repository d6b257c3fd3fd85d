/*
 * Shows a desk's two linked props and its owner's ob1 object only while the owner stands at the
 * desk during one of six fixed windows of main.datetime. Start hides the props and takes the owner
 * to be the first of 48 student chairs within 0.5 of the desk. Update repeats the check every 2
 * seconds, hiding everything whenever the window, distance or taikuNo test fails.
 */
using UnityEngine;

namespace Yandere {
public class ScheduledDesk : MonoBehaviour {
	private Main main;
	public GameObject linkedPropPrimary;
	public GameObject linkedPropSecondary;
	private int owner = -1;
	private float timer = 2f;

	// Use this for initialization
	void Start () {
		main = GameObject.Find("/Main").GetComponent<Main>();
		if(linkedPropPrimary){
			linkedPropPrimary.SetActive(false);
		}
		if(linkedPropSecondary){
			linkedPropSecondary.SetActive(false);
		}
		// If no chair lies within 0.5, owner stays -1, and the desk never shows its props.
		for(int i=0; i<48; i++){
			float dist = Vector3.Distance( Main.studentChair[i].transform.position, transform.position );
			if( dist < 0.5f ){
				owner = i;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The timer gates the work, so the schedule and distance checks run once per 2 seconds
		// rather than every frame.
		if( timer > 0f ){
			timer -= Time.deltaTime;
			return;
		}else{
			timer = 2f;
		}

		// Each window is 1800 long and half-open, e.g. [28800, 30600). Outside all six windows,
		// enable stays -1 and the else branch hides everything.
		int enable = -1;
		if( main.datetime>=28800f && main.datetime < 30600f ){ enable=1;}
		if( main.datetime>=32400f && main.datetime < 34200f ){ enable=1;}
		if( main.datetime>=36000f && main.datetime < 37800f ){ enable=1;}	
		if( main.datetime>=39600f && main.datetime < 41400f ){ enable=1;}		
		if( main.datetime>=46800f && main.datetime < 48600f ){ enable=1;}	
		if( main.datetime>=50400f && main.datetime < 52200f ){ enable=1;}		

		if(enable==1 && owner!=-1){
			float dist = Vector3.Distance( Main.Characters[owner].transform.position, transform.position );
			// Showing needs both conditions: the owner within 0.6 of the desk, and taikuNo equal
			// to 0.
			if( dist < 0.6f && Main.Characters[owner].taikuNo == 0 ){
				if(linkedPropPrimary){ linkedPropPrimary.SetActive(true); }
				if(linkedPropSecondary){ linkedPropSecondary.SetActive(true); }
				if(Main.Characters[owner].ob1){ Main.Characters[owner].ob1.SetActive(true); }
			}else{
				// The .active checks mean SetActive(false) is called only on objects that are
				// currently active.
				if(linkedPropPrimary && linkedPropPrimary.active){ linkedPropPrimary.SetActive(false); }
				if(linkedPropSecondary && linkedPropSecondary.active){ linkedPropSecondary.SetActive(false); }
				if(Main.Characters[owner].ob1 && Main.Characters[owner].ob1.active){ Main.Characters[owner].ob1.SetActive(false); }
			}
		}else{
			if(linkedPropPrimary && linkedPropPrimary.active){ linkedPropPrimary.SetActive(false); }
			if(linkedPropSecondary && linkedPropSecondary.active){ linkedPropSecondary.SetActive(false); }
			if(owner!=-1 && Main.Characters[owner].ob1 && Main.Characters[owner].ob1.active){ Main.Characters[owner].ob1.SetActive(false); }
		}
	}
}

}
