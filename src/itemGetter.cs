/*
 * Tells character 2 which pickable object is inside this trigger by writing a code and the object
 * into its pickup fields. Names are matched exactly against three lists. The code is the list
 * index for foods, 100 plus the index for weapons, and 200 plus the index for other items; for
 * example, "Knife" gives 102 and "bag" gives 204. OnTriggerStay fills the fields, and
 * OnTriggerExit clears them when the leaving object's name matches the current code.
 */
using UnityEngine;

namespace Yandere{
public class itemGetter : MonoBehaviour {
	private float distMin;
	private string[] foods = {
		"Cola","water_bottle","Cake","Donuts","Hambuger","HamEgg",
		"IceCream","Milk","Waffle","conserv","fish","Cauldron",
		"Pumpkin","medicine","Tuna","Shark"
	};
	private string[] weapons = { 
		"Sword","chair","Knife","Axe","Bat","tacticKnife","katana","M4_Rifle","Pistol",
		"Broom","Rock","Neko01","Neko02","lowball","Lighter",
		"Mine","BigMine","TimeBomb","BigTimeBomb","RocketLauncher","trashbox",
		"syringe","Anbumask","shield","cart","notepc",
		"UZI", "Ak-47", "Shotgun", "Revolver"
	};
	private string[] items = { 
		"vaulting horse","item","Chair","Ski","bag"//school
	};

	private float timer;

	// Use this for initialization
	void Start () {
		timer = 0.2f;
	}

	void OnTriggerStay(Collider other){

		if(Main.CharacterObjects==null)return;

		// A single timer is decremented once per staying collider per call. With several objects
		// inside, it therefore runs out sooner than 0.2 seconds.
		timer -= Time.deltaTime;
		if( timer > 0f ){
			return;
		}else{
			timer = 0.2f;
		}

		if (Main.Characters[2] == null) return;
		// An existing pickup is never overwritten; matching resumes only once pickupItem is -1
		// again.
		if (Main.Characters[2].pickupItem != -1) return;
		if (Main.Characters[2].holdItem == other.gameObject) return;
		if (Main.Characters[2].holdItem2 == other.gameObject) return;
		
		string s = other.name;
		for( int i=0; i<foods.Length; i++ ){
			if (Main.Characters[2].holdItem == other.gameObject) continue;
			if (Main.Characters[2].holdItem2 == other.gameObject) continue;
			if(s==foods[i]){
				// Only "medicine" also records its Medicine component. For other foods, pickupMed
				// is left as it was.
				Main.Characters[2].pickupItem = i;
				Main.Characters[2].pickupItemObj = other.gameObject;
				Main.Characters[2].pickupBuy = null;
				if(other.gameObject.name == "medicine"){
					Main.Characters[2].pickupMed = other.gameObject.GetComponent<Medicine>();
				}
				return;
			}
		}
		for( int i=0; i<weapons.Length; i++ ){
			if (Main.Characters[2].holdItem == other.gameObject) continue;
			if (Main.Characters[2].holdItem2 == other.gameObject) continue;
			if(s==weapons[i]){
				// Weapons clear pickupMed and pickupBuy so no stale food or shop reference
				// remains.
				Main.Characters[2].pickupItem = 100 + i;
				Main.Characters[2].pickupItemObj = other.gameObject;
				Main.Characters[2].pickupMed = null;
				Main.Characters[2].pickupBuy = null;
				return;
			}
		}
		for( int i=0; i<items.Length; i++ ){
			if (Main.Characters[2].holdItem == other.gameObject) continue;
			if (Main.Characters[2].holdItem2 == other.gameObject) continue;
			if(s==items[i]){
				Main.Characters[2].pickupItem = 200 + i;
				Main.Characters[2].pickupItemObj = other.gameObject;
				Main.Characters[2].pickupMed = null;

				Main.Characters[2].pickupBuy = null;
				// "item" stores its buy component and "Chair" stores its chair component. The
				// other names only store the object and code.
				if(other.gameObject.name == "item"){
					Main.Characters[2].pickupBuy = other.gameObject.GetComponent<buy>();
				}else{
					if(other.gameObject.name == "Chair"){
						Main.Characters[2].pickupChair = other.gameObject.GetComponent<chair>();
					}
				}
				return;
			}
		}
	}

	/// <summary>
	/// The code must also match, so an unrelated object leaving does not drop the current pickup.
	/// Only the name is compared, not the object itself.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(Main.CharacterObjects==null)return;
		if(Main.Characters[2]==null)return;

		for(int i=0; i<foods.Length; i++ ){
			if(other.name==foods[i] && Main.Characters[2].pickupItem==i){
				Main.Characters[2].pickupItem = -1;
				Main.Characters[2].pickupItemObj = null;
				Main.Characters[2].pickupMed = null;
				return;
			}
		}
		for(int i=0; i<weapons.Length; i++){
			if(other.name==weapons[i] && Main.Characters[2].pickupItem==100+i){
				Main.Characters[2].pickupItem = -1;
				Main.Characters[2].pickupItemObj = null;
				Main.Characters[2].pickupMed = null;
				return;
			}
		}
		for(int i=0; i<items.Length; i++){
			if(other.name==items[i] && Main.Characters[2].pickupItem==200+i){
				Main.Characters[2].pickupItem = -1;
				Main.Characters[2].pickupItemObj = null;
				Main.Characters[2].pickupMed = null;
				return;
			}
		}
	}	
}

}//namespace
