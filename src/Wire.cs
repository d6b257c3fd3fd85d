/*
 * Moves a grabbing projectile that flies straight, latches onto the first chair collider or f02_h
 * object it touches, and reels that target back toward character 2's playerHipmaster. While rev is
 * false Update moves it along MoveDirection; once a target is parented to it, rev turns on and it
 * pulls back instead. Touching f02_h_tomoka or m01_h_satosi while pulling releases the target and
 * destroys the wire.
 */
using UnityEngine;


namespace Yandere {
    public class Wire : MonoBehaviour {
        public Vector3 MoveDirection;
        public int owner;
        float timer;
        GameObject ps;
        bool firstFlag;
        
        GameObject target;
        bool rev;
        
        // Use this for initialization
        void Start () {
            rev = false;
            firstFlag = true;
        }
        
        // Update is called once per frame
        void Update () {
            
            float dist = Vector3.Distance(transform.position,Main.Characters[2].playerHipmaster.transform.position);
            
            // Pull speed is dist*5 per second, so it slows as it nears; at 4 units it moves 20
            // units per second, and within 1 unit it stops.
            if( rev && dist > 1 ) {
                transform.position += (Main.Characters[2].playerHipmaster.transform.position-transform.position).normalized * Time.deltaTime*dist*5;
            }
            
            if( !rev ) {
                transform.position += MoveDirection * Time.deltaTime*15;}
            
        }
        
        void OnTriggerEnter(Collider other) {
            
            GameObject ob = other.gameObject.transform.root.gameObject;
            
            if( ob.name == "f02_h_tomoka" || ob.name == "m01_h_satosi" ) {
                if( rev )  {
                    target.transform.parent = null;
                    // The target is unparented and made non-kinematic so physics takes it over
                    // again before the wire is destroyed.
                    target.GetComponent<Rigidbody>().isKinematic = false;
                    Destroy(gameObject);
                }
                return;
            }
            
            if( firstFlag ) {
                
                if( other.name == "chair" ) {
                    firstFlag = false;
                    target = other.gameObject;
                    // Kinematic, the target follows the wire as a child instead of being pushed by
                    // physics; clearing firstFlag prevents a second grab.
                    target.GetComponent<Rigidbody>().isKinematic = true;
                    rev = true;
                    
                    other.transform.SetParent(transform);
                    return;
                }
                
                if( ob.name == "f02_h" ) {
                    firstFlag = false;
                    rev = true;
                    target = ob.gameObject;
                    target.GetComponent<Rigidbody>().isKinematic = true;
                    
                    target.transform.SetParent(transform);
                    return;
                }
            }
        }
    }
}
