/*
 * Moves a projectile along MoveDirection at 18 units per second, destroying it after 16 seconds,
 * and resolves what it touches. OnTriggerEnter ignores weapon, effect and water colliders and
 * several character roots, sets off time bombs and mines, damages npc, Sakura or Naoko characters
 * that aren't mobile, and otherwise destroys itself and spawns an Explosion. firstFlag limits a
 * bullet to one bomb, mine or character hit.
 */
using UnityEngine;


namespace Yandere {
public class bullet : MonoBehaviour {
    public Vector3 MoveDirection;
    public int owner;
    float timer;
        public float damage;
        GameObject explosion;
        bool firstFlag;

        Vector3 shootPos;
        // Use this for initialization
        void Start () {
            // shootPos is character 2's position when the bullet starts, used later to measure how
            // far the shot travelled.
            shootPos = Main.CharacterObjects[2].transform.position;
            firstFlag = true;
            timer = 16;
        }
	
	// Update is called once per frame
	void Update () {
		    transform.position += MoveDirection * Time.deltaTime*18;
            if( timer > 0 ) {timer -= Time.deltaTime;} else { Destroy(gameObject);}
        }
    
    void OnTriggerEnter(Collider other) {
        if(other.name == "Explosion(Clone)") { return;}
        if(other.name == "GunFire(Clone)") { return;}
        if(other.name == "cartridge") { return;}
        if(other.name == "Bullet") { return;}
        if(other.name == "Ak-47") { return;}
        if(other.name == "UZI") { return;}
        if(other.name == "Shotgun") { return;}
        if(other.name == "M4_Rifle") { return;}
        if(other.name == "M4_Rifile2") { return;}
        if(other.name == "Pistol") { return;}
        
        if(other.name == "swimCollider") { return;}
        if(other.name == "waterCollider") { return;}
        if(other.name == "poolInTrigger") { return;}
        if(other.name == "poolNavMesh") { return;}
        GameObject ob = other.gameObject.transform.root.gameObject;
        if(ob.name == "f02_h_tomoka" || ob.name == "f05_h_satomi" || ob.name == "m01_h_satosi" || ob.name == "p_Naoko" || ob.name == "p_Sakura") { return;}

        if(firstFlag) {
            if(other.name == "TimeBomb" || other.name == "BigTimeBomb")  {
                other.GetComponent<TimeBomb>().Explore();
                Destroy(gameObject);
                firstFlag = false;
                return;
            }
        }
        if(firstFlag) {
            if(other.name == "Mine" || other.name == "BigMine" )  {
                Mime mime = other.GetComponent<Mime>();
                mime.safetyTimer = 0;
                mime.Explore();
                Destroy(gameObject);
                firstFlag = false;
                return;
            }
        }
        if(firstFlag && other.name != "shield") {
            if(ob.name == "npc" || ob.name == "Sakura" || ob.name == "Naoko") {
                Character c = ob.GetComponent<Character>();
                // A mobile character is not hurt and the bullet keeps flying; timer3 is reset only
                // for characters that are hit.
                if(c.isMobile ) { return;}
                c.timer3 = 0;
                
                // Targets 30 or more units from shootPos get getDamage2b instead of getDamage2,
                // e.g. a target 35 units away.
                float dist = Vector3.Distance(shootPos,ob.transform.position);
                if( dist >= 30f) {
                    Debug.Log("隠密");
                    c.getDamage2b(owner,other.name,transform.position,transform.forward,damage,damage);
                }else{
                c.getDamage2(owner,other.name,transform.position,transform.forward,damage,damage);
                }
                firstFlag = false;
                Destroy(gameObject,0.2f);

                return;
            }
        }
        
        // Any other contact, including any contact after firstFlag is cleared, destroys the bullet
        // and leaves an Explosion from Resources 0.2 units behind it, removed after 2 seconds.
        Destroy(gameObject);
        explosion = (GameObject)Resources.Load("Explosion");
        GameObject clone = Instantiate (explosion,transform.position - transform.forward*0.2f,transform.rotation);
        
        Destroy(clone , 2f);
        
    }
}
}
