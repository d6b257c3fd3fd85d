/*
 * Runs an incinerator with two sliding doors and a burn cycle that kills whoever is inside. Other
 * code sets DoorCommand, and Update acts on it only from a matching state: Close from state 0,
 * Open from state 1, Burn from either. A burn lasts 30 seconds. Once per second it destroys bags
 * and kills living characters within 0.8 of central. When it ends, dead characters within 1.7 get
 * isExit, and state goes back to 0.
 */
using UnityEngine;

namespace Yandere{
public class incinerator : MonoBehaviour {
	public GameObject doorL;
	public GameObject doorR;
	private Vector3 StartR;
	private Vector3 StartL;
	private Vector3 EndR;
	private Vector3 EndL;
	public int DoorCommand; //0:none 1:Open 2:Close 3:Burn
	public int state; //0:Open 1:Closed 2:Burning
	public ParticleSystem FlameLeft;
	public ParticleSystem FlameRight;
	public float burnTimer;
	private Main main;
	public GameObject central;

	private float timer;

	// Use this for initialization
	void Start () {
		if(GameObject.Find("/Main")==null)return;
		main = GameObject.Find("/Main").GetComponent<Main>();

		DoorCommand = 0;
		state = 0;
		StartR = doorR.transform.localPosition;
		StartL = doorL.transform.localPosition;

		// The doors each travel 0.7 along local z, in opposite directions.
		EndR = StartR - new Vector3(0f, 0f, 0.7f);
		EndL = StartL + new Vector3(0f, 0f, 0.7f);
	}
	
	// Update is called once per frame
	void Update () {

		if(state==2){

			if(timer>0f){
				timer -= Time.deltaTime;
			}else{
				timer = 1f;

				float dist = 0f;
				for( int i=0; i<Main.CharacterObjects.Count; i++){

					if(Main.CharacterObjects[i]==null)continue;

					// Bags are destroyed even when their owner is dead; the isDead check below
					// guards only the killing.
					if(Main.Characters[i].myBag != null){
						dist = Vector3.Distance(Main.Characters[i].myBag.transform.position, central.transform.position);
						if( dist<0.8f ){
							Destroy(Main.Characters[i].myBag);
							Main.Characters[i].myBag = null;
						}
					}

					if(Main.Characters[i].isDead)continue;

					dist = Vector3.Distance(Main.CharacterObjects[i].transform.position, central.transform.position);

					if( dist<0.8f ){
						if(Main.Characters[i].sex==0){
							if(Random.Range(0, 1000) < 500 ){
								Main.Characters[i].playSound(main.SoundEffect4);
							}else{
								Main.Characters[i].playSound(main.SoundEffect5);
							}
						}else{
							Main.Characters[i].playSound(main.SoundEffect29);
						}
						
						Main.Characters[i].noBloodkill(transform.forward, 10f, 0f);

						// When character 2 burns, the game ends.
						if( i==2 ){
							Main.isGameOver = true;
							main.playBGM(main.SoundEffect21);
						}
					}

				}
			}



			// Each frame during the burn, character 2 is shown the seconds left, rounded to a
			// whole number.
			if(burnTimer>0f){
				burnTimer -= Time.deltaTime;
				if(Main.English){
					Main.Characters[2].showMessage( "Burning: remaining " + string.Format("{0:f0}sec", burnTimer) );
				}else{
					Main.Characters[2].showMessage( "焼却中:残り" + string.Format("{0:f0}秒", burnTimer ));
				}
			}else{
				Main.Characters[2].showMessage( string.Empty );

				// The burn stops on the first frame burnTimer is at or below 0, and the message is
				// cleared.
				DoorCommand=0;
				state=0;
				FlameLeft.Stop();
				FlameRight.Stop();

				for( int i=0; i<Main.CharacterObjects.Count; i++){

					if(Main.CharacterObjects[i]==null)continue;

					if(Main.Characters[i].isDead == false)continue;

					float dist = Vector3.Distance(Main.CharacterObjects[i].transform.position, central.transform.position);

					if( dist<1.7f ){
						Main.Characters[i].isExit=true;
					}
				}
			}
		}


		//扉を閉める
		if(DoorCommand==2 && state==0){
			// Lerping by deltaTime eases the doors in. Both doors snap to their ends once the
			// right door is within 0.1 of its end.
			doorR.transform.localPosition = Vector3.Lerp( doorR.transform.localPosition, EndR, Time.deltaTime*1 );
			doorL.transform.localPosition = Vector3.Lerp( doorL.transform.localPosition, EndL, Time.deltaTime*1 );
			if( Vector3.Distance(doorR.transform.localPosition, EndR) <= 0.1f ){
				DoorCommand=0;
				state=1;
				doorR.transform.localPosition = EndR;
				doorL.transform.localPosition = EndL;
			}
		}
		//Open
		if(DoorCommand==1 && state==1){
			doorR.transform.localPosition = Vector3.Lerp( doorR.transform.localPosition, StartR, Time.deltaTime*1 );
			doorL.transform.localPosition = Vector3.Lerp( doorL.transform.localPosition, StartL, Time.deltaTime*1 );
			if( Vector3.Distance(doorR.transform.localPosition, StartR) <= 0.1f ){
				DoorCommand=0;
				state=0;
				doorR.transform.localPosition = StartR;
				doorL.transform.localPosition = StartL;
			}
		}

		//burn
		if( DoorCommand==3 && state<=1 ){
			// Setting timer to 1 delays the first kill check by one second after the flames start.
			FlameLeft.Play();
			FlameRight.Play();
			timer = 1f;
			burnTimer = 30f;
			state = 2;
		}

	}//update

}

}
