/*
 * Turns trigger contacts of a hitbox into damage or impulses. The hitbox is a rotor, a loose
 * physics object, or a body part or held item of a Character, told apart by its name and whether
 * its root has a Character. OnTriggerEnter checks cases in order and returns at the first that
 * applies: rotor hits while character 2 rides mobile 4, objects latching onto a cart, kicks that
 * launch props, fast physics objects striking a character, and melee kicks or swings keyed to the
 * attacker's Animator states.
 */
using UnityEngine;

namespace Yandere{
    public class attack : MonoBehaviour {
        /// <summary>
        /// Values are compared against Character.state; unnumbered members continue from the
        /// previous value, so escape is 1, gotoSchool 12 and toKarateClub 25.
        /// </summary>
        enum ActionState{
            freetime,
            escape,escape2,
            gotoAccident,
            gotoCapture,
            gotoLocker,gotoLocker2,
            gotoGate,gotoGate2,
            toTennisClub,
            toSwimmingClub,
            
            toGameClub = 23,
            toKarateClub = 25,
            toBaskeClub = 29,
            gotoClassRoom = 11,
            gotoSchool,
            afterSchool,
            finStudy,finStudyAll,
            allSchoolMeetings=30,
            physicalMeasure=31,
            gotoShop = 16,waitShop,
            gotoShop2 =26,waitShop2 = 27,
            attack = 28,
            actToilet = 18,
            talking,FollowMe,
            Call,
            zombie,
            home = 24,home2 = 32,
            idle = 99,
            
        }
        Main main;
        bool firstFlag;
        Rigidbody rb;
        // Use this for initialization
        void Start () {
            firstFlag = false;
            // main stays null without /Main, and OnTriggerEnter then ignores every contact.
            if(GameObject.Find("/Main")){main = GameObject.Find("/Main").GetComponent<Main>();}
            rb = GetComponent<Rigidbody>();
        }
        
        // Update is called once per frame
        void Update () {
        }
        void OnTriggerEnter(Collider other) {
            
            if( main == null ) { return;}
            // attacker is the Character at this hitbox's root and c the one at the other
            // collider's root; either is null for objects without a Character.
            Character attacker = gameObject.transform.root.GetComponent<Character>();
            Character c = other.transform.root.gameObject.GetComponent<Character>();
            
            // Rotor contact hurts a character only while character 2 is mobile with mobileNo 4 and
            // the rotor has no Character root; damage is credited to number 2.
            if( name == "rotor" &&
                Main.Characters[2].isMobile && Main.Characters[2].mobileNo == 4 && //ヘリで
                c != null && //人間のキャラで
                attacker == null                      // 自分がキャラでなくて（即ちヘリで）
                ) {
                Debug.Log("rotoar dead");
                c.getDamage2(2,other.name,other.transform.position,transform.forward,50,50);
                return;
            }

            // An object without a Character root, other than a foot, touching the cart is parented
            // to it and made kinematic so it rides along.
            if( name != "RightFoot" && name != "Ankle_R" && other.name == "cart" &&
               attacker == null ) {
                transform.SetParent(other.transform);
                GetComponent<Rigidbody>().isKinematic = true;
                return;
            }

            
            // A character's foot touching one of these props during Kick or Kick2 on layer 0
            // pushes it with impulse forward*5 plus up. It needs both inAttack and FirstAttack,
            // and clearing FirstAttack stops further prop kicks until it is set again.
            if( c == null && attacker != null ) {
                if( main.inAttack && main.FirstAttack ){
                    if(other.name == "Cola"||other.name == "water_bottle" || other.name == "Pumpkin" || other.name == "bag" || other.name == "chair" ) {
                        AnimatorStateInfo aniInfo = attacker.anim.GetCurrentAnimatorStateInfo(0);
                        if( aniInfo.IsName("Kick") ){
                            if(name == "RightFoot" || name == "Ankle_R") {
                                other.GetComponent<Rigidbody>().AddForce((attacker.transform.forward*5+Vector3.up),ForceMode.Impulse);
                                main.FirstAttack = false;
                                return;
                            }
                        }
                        if( aniInfo.IsName("Kick2") ){
                            if(name == "RightFoot" || name == "Ankle_R") {
                                other.GetComponent<Rigidbody>().AddForce((attacker.transform.forward*5+Vector3.up),ForceMode.Impulse);
                                main.FirstAttack = false;
                                return;
                            }
                        }
                    }
                }
            }
            // A non-kinematic physics object moving faster than 4 units per second damages a
            // character other than 2 whose PhysicsBody is kinematic, credited to number 2; a Rock
            // passes 50 as the last argument instead of 5.
            if( attacker == null && c != null && rb != null && !rb.isKinematic ) {
                if( rb.velocity.magnitude > 4 && c.CharNo != 2 && c.PhysicsBody.isKinematic ) {
                    if( name != "rotor" &&
                        name != "RightFoot" &&
                        name != "Ankle_R"
                        ) {
                        Debug.Log(name+" v="+rb.velocity.magnitude);
                        if( name == "Rock" ) {
                            c.getDamage(2,other.name,other.transform.position,transform.forward,15,50);
                        } else {
                            c.getDamage(2,other.name,other.transform.position,transform.forward,15,5);
                        }
                        return;
                    }
                }
            }
            
            // Melee hits need two different characters and main.inAttack. Layer 0 holds the kick
            // states and layer 3 the swing states; swings need isItemHave of 0 or more and a
            // non-foot hitbox, kicks a foot hitbox. Checks run Swing2, Swing3, Kick, Kick2, then
            // Swing, and the first match adds blood, applies damage and clears FirstAttack.
            if( c != null && attacker != null && attacker.CharNo != c.CharNo ){ // 人間の殴り蹴るとき
                if( main.inAttack ){ // フル攻撃中
                    AnimatorStateInfo aniInfo = attacker.anim.GetCurrentAnimatorStateInfo(0);
                    AnimatorStateInfo aniInfo2 = attacker.anim.GetCurrentAnimatorStateInfo(3);

                    if(aniInfo2.IsName("Swing2") && attacker.isItemHave >= 0 && (name != "RightFoot" && name != "Ankle_R")) {
                        main.getBloodFlush(other.transform.position,other.transform.root.gameObject);
                        c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,13,80);
                        main.FirstAttack = false;
                        return;
                    }
                    if(aniInfo2.IsName("Swing3") && attacker.isItemHave >= 0 && (name != "RightFoot" && name != "Ankle_R")) {
                        main.getBloodFlush(other.transform.position,other.transform.root.gameObject);
                        c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,13,70);
                        main.FirstAttack = false;
                        return;
                    }
                    
                    if(aniInfo.IsName("Kick")) {
                        if( name == "RightFoot" || name == "Ankle_R") {
                            // A target in the toKarateClub state takes no kick damage and the
                            // contact ends here without clearing FirstAttack.
                            if( c.state == (int)ActionState.toKarateClub ) { return;}
                            main.getBloodFlush(other.transform.position,other.transform.root.gameObject);
                            // On iOS a target of type below 50 receives 0 as the last damage
                            // argument, and the karate check is skipped.
                            if( Main.iOS && c.type < 50 ) {
                                c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,13,0);
                                main.FirstAttack = false;
                                return ;
                            }
                            // A karate club attacker passes 20 and 6 instead of 16 and 3 for Kick;
                            // for Kick2 the pairs are 30 and 150 versus 30 and 100.
                            if(attacker.clubNo == (int)Club.karate ) {
                                c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,20,6);
                            }else{
                                c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,16,3);
                            }
                            main.FirstAttack = false;
                            return;
                        }
                    }
                    if( aniInfo.IsName("Kick2")) {
                        if( name == "RightFoot" || name == "Ankle_R" ) {
                            if( c.state == (int)ActionState.toKarateClub ) { return;}
                            main.getBloodFlush(other.transform.position,other.transform.root.gameObject);
                            if( Main.iOS && c.type < 50 ) {
                                c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,13,0);
                                main.FirstAttack = false;
                                return ;
                            }
                            if(attacker.clubNo == (int)Club.karate ) {
                                c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,30,150);
                            }else{
                                c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,30,100);
                            }
                            main.FirstAttack = false;
                            return;
                        }
                    }
                    if(aniInfo2.IsName("Swing") && attacker.isItemHave >= 0 && (name != "RightFoot" && name != "Ankle_R")) {
                        main.getBloodFlush(other.transform.position,other.transform.root.gameObject);
                        c.getDamage2(attacker.CharNo,other.name,other.transform.position,transform.forward,13,80);
                        main.FirstAttack = false;
                        return;
                    }
                }
            }
        }
    }
}
