/*
 * Moves a ball by impulses when certain characters touch it. A collision with an f02_h_tomoka root
 * kicks it along that character's facing, tilted upward; a trigger contact with an f02_h_ragdoll
 * root that is not character 2 passes it to the nearest living character ahead of the toucher.
 * Each contact with either root starts a 0.4 second cooldown, counted down in Update, that ignores
 * further contacts, and a kick or pass stores the toucher's CharNo in preNo.
 */
using UnityEngine;

namespace Yandere {
    public class ball : MonoBehaviour {

        Rigidbody rb;
        int preNo;
        float timer;
        // Use this for initialization
        void Start () {
            rb = GetComponent<Rigidbody>();
            timer = 0;
        }
        
        // Update is called once per frame
        void Update () {
            
            if( timer > 0 ) { timer -= Time.deltaTime;}
        }
        void OnCollisionEnter(Collision col) {
            if( timer > 0 ) { return ;}
            
            if( (col.gameObject.transform.root).name == "f02_h_tomoka" ) {
                timer = 0.4f;
                float power = 4f;
                // Forward plus half of up, normalized: for forward (0,0,1) this is about
                // (0,0.45,0.89), then scaled by power 4.
                Vector3 dir = (col.gameObject.transform.root.transform.forward + Vector3.up*0.5f).normalized;
                rb.AddForce(dir*power,ForceMode.Impulse);
                preNo = (col.gameObject.transform.root).gameObject.GetComponent<Character>().CharNo;
            }
            
        }
        
        void OnTriggerEnter(Collider col) {
            
            if( timer > 0 ) { return ;}
            
            if( (col.transform.root).name == "f02_h_ragdoll" ) {
                timer = 0.4f;
                // The cooldown is set before this check, so a touch by character 2 still blocks
                // passes for 0.4 seconds.
                if( (col.transform.root.gameObject).GetComponent<Character>().CharNo == 2 ) { return ;}
                
                float minDist = 999;
                int minId = -1;
                for( int cnt = 0;cnt < Main.CharacterObjects.Count;cnt++) {
                    Character c = Main.Characters[cnt];
                    if( c == null ) { continue;}
                    if( c.isDead ) { continue;}
                    
                    // dt uses the unnormalized offset, so it grows with distance; a candidate
                    // qualifies 3 to 10 units from the ball with dt above 0.6, and the nearest one
                    // wins. The toucher has dt 0, so it never qualifies.
                    float dt = Vector3.Dot((col.transform.root.gameObject.transform.forward),(Main.CharacterObjects[cnt].transform.position - col.transform.root.gameObject.transform.position));
                    
                    
                    float dist = Vector3.Distance(transform.position,Main.CharacterObjects[cnt].transform.position);
                    if( dist < minDist && dist < 10 && dist > 3 && dt > 0.6f ) {
                        minDist = dist;
                        minId = cnt;
                    }
                }
                if( minId != -1 ) {
                    float power = 5f;
                    // Aims at the chosen character with half of up added, normalized, and applies
                    // an impulse of 5.
                    Vector3 dir = (Main.Characters[minId].transform.position - transform.position+Vector3.up*0.5f).normalized;
                    rb.AddForce(dir*power,ForceMode.Impulse);
                    preNo = (col.transform.root.gameObject).GetComponent<Character>().CharNo;
                }
            }
        }
    }
}
