/*
 * Holds the data for one purchasable entry: itemName, price and no are public fields set from
 * outside, and three fixed tables group food, weapon and other item names. Start and Update do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Yandere{
//#############################################################
	public class buy : MonoBehaviour {
		
		/// <summary>
		/// Entries match object names such as Cola and chair that attack.cs compares collider names
		/// against.
		/// </summary>
		string[] foods = {  "Cola","water_bottle","Cake","Donuts","Hambuger","HamEgg","IceCream","Milk","Waffle","conserv","fish","Cauldron","Pumpkin","medicine"};
		string[] weapons = {  "Sword","chair","Knife","Axe","Bat","tacticKnife","katana","M4_Rifle","Pistol","Broom","Rock","Neko01","Neko02","lowball","Lighter","Mine","BigMine","TimeBomb","BigTimeBomb","RocketLauncher","trashbox","syringe","Anbumask","shield","cart"};
		string[] items = { "vaulting horse","item" };
		
		public string itemName;
        public int price;
        public int no;
        // Use this for initialization
        void Start () {
        }
        // Update is called once per frame
        void Update () {
        }
        
        
    }
}
