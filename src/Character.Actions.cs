/*
 * Character actions for boarding one of the `mobiles` and seating a nearby lover, and for dragging
 * another character's body part with a jointed right hand. They also cover buying from a vending
 * spot, holding, dropping and deleting items, hitting balls, riding the lift, and timed knife and
 * syringe attacks that can end in zombie restoration. The methods share the static
 * `Main.Characters` and `Main.CharacterObjects` arrays, indexed by character number, and use each
 * character's `freeze` and `wait` flags to hold them still while a coroutine runs. Dragging needs
 * `playerRightHandSetJoint` to have run first, because `dragConnect` and `dragDisConnect` use the
 * hand's joints. Held objects live in `holdItem` and `holdItem2`, with `isItemHave` and
 * `isItemHave2` set to -1 when a slot is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

namespace Yandere {
  public partial class Character : MonoBehaviour {
    //bike
    void mobileRide(int no2) {
        // The chosen mobile gets its CharacterController enabled and the character's own
        // controller disabled, so only the mobile's controller moves from here on. Each index
        // block below looks up anchor children by name and places them at fixed local offsets for
        // that model.
        Mobile = mobiles[no2];
        MobileCC = Mobile.GetComponent<CharacterController>();
        MobileRb=Mobile.GetComponent<Rigidbody>();
        if(!MobileCC.enabled)MobileCC.enabled = true;

        isMobile = true;
        if(controller.enabled)controller.enabled = false;
        mobileNo = no2;
        // Indices 1 to 4 start a looping sound, with the same effect for 1 to 3 and a different
        // one for 4; index 0 starts none.
        if (no2 == 2)
        {
            playSoundLoop(main.SoundEffect26);
            BikeRightGrip = FindDeep(mobiles[2], "RightGrip");
            BikeRightGrip.transform.localPosition = new Vector3(0.582f, 0.929f, -0.658f);
            BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(4.996f, 0, 0));
            BikeLeftGrip = FindDeep(mobiles[2], "LeftGrip");
            BikeLeftGrip.transform.localPosition = new Vector3(0.359f, 0.903f, -0.633f);
            BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            gravity = FindDeep(mobiles[2], "gravity");
            gravity.transform.localPosition = new Vector3(0.469f, 0.783f, -1.049f);
            BikeLookAt = FindDeep(mobiles[2], "BikeLookAt");
            BikeLookAt.transform.localPosition = new Vector3(0.652f, 1.175f, 0.856f);
            BikeRightFoot = FindDeep(mobiles[2], "RightFoot");
            BikeRightFoot.transform.localPosition = new Vector3(0.533f, 0.263f, -0.529f);
            BikeLeftFoot = FindDeep(mobiles[2], "LeftFoot");
            BikeLeftFoot.transform.localPosition = new Vector3(0.282f, 0.294f, -0.546f);

            // The lover is seated only if `lover` is a valid index, is not the character being
            // dragged (`isDrag2`), is alive, has a type below 50 and is within 4 units here (3 for
            // the other indices). The `lover>=0` test comes first, so the short-circuit keeps a
            // negative index out of `Main.Characters`.
            if (lover>=0&&isDrag2!=lover && !Main.Characters[lover].isDead && Main.Characters[lover].type < 50)
            {
                float dist = Vector3.Distance(transform.position, Main.Characters[lover].transform.position);
                if (dist <= 4f)
                {
                    Main.Characters[lover].freeze = true;
                    // Only this index turns off the passenger's NavMeshAgent before it is
                    // parented. The other blocks set just `freeze`, or `freeze` and `wait`.
                    Main.Characters[lover].agent.enabled = false;
                    Main.Characters[lover].transform.SetParent(mobiles[no2].transform);
                    Main.Characters[lover].transform.localPosition = new Vector3(-0.1f, 0.5f, -1f);
                    Main.Characters[lover].transform.localRotation = Quaternion.Euler(new Vector3(2f, 0, 0));

                }
            }
        }
        if (no2 == 0)
        {
            // Index 0 also stores the pedal and handle pivots, and index 0 and 1 both fill
            // `BikeZenrin` and `BikeKourin`, which other code can turn while riding.
            BikePedal = FindDeep(mobiles[0], "PedalPivot");
            BikeHandle = FindDeep(mobiles[0], "HandleSet");
            BikeZenrin = FindDeep(mobiles[0], "Cylinder098");
            BikeKourin = FindDeep(mobiles[0], "Cylinder105");
            BikeRightGrip = FindDeep(mobiles[0], "RightGrip");
            BikeRightGrip.transform.localPosition = new Vector3(0.43f, 1.07f, 1.409f);
            BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(4.996f, 0, 0));
            BikeLeftGrip = FindDeep(mobiles[0], "LeftGrip");
            BikeLeftGrip.transform.localPosition = new Vector3(-0.56f, 1.032f, 1.444f);
            BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            gravity = FindDeep(mobiles[0], "gravity");
            gravity.transform.localPosition = new Vector3(-0.85f, 3.39f, -0.25f);
            BikeLookAt = FindDeep(mobiles[0], "BikeLookAt");
            BikeLookAt.transform.localPosition = new Vector3(-0.042f, 1.021f, 3.409f);
            BikeRightFoot = FindDeep(mobiles[0], "RightFoot");
            BikeRightFoot.transform.localPosition = new Vector3(0.217f, -0.236f, 0.117f);
            BikeLeftFoot = FindDeep(mobiles[0], "LeftFoot");
            BikeLeftFoot.transform.localPosition = new Vector3(0.773f, -0.204f, -0.547f);
            if (lover >= 0&&isDrag2!=lover && !Main.Characters[lover].isDead && Main.Characters[lover].type < 50)
            {
                float dist = Vector3.Distance(transform.position, Main.Characters[lover].transform.position);
                if (dist <= 3f)
                {
                    Main.Characters[lover].freeze = true;
                    Main.Characters[lover].transform.SetParent(mobiles[no2].transform);
                    Main.Characters[lover].transform.localPosition = new Vector3(0, -0.05f, -0.48f);
                    Main.Characters[lover].transform.localRotation = Quaternion.Euler(new Vector3(2, 0, 0));
                }
            }
        }
        if (no2 == 1)
        {
            playSoundLoop(main.SoundEffect26);
            BikeZenrin = FindDeep(mobiles[1], "TireFront");
            BikeKourin = FindDeep(mobiles[1], "TireBack");
            BikeRightGrip = FindDeep(mobiles[1], "RightGrip");
            BikeRightGrip.transform.localPosition = new Vector3(1.065f, 2.55f, 1.37f);
            BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(4.7f, 26.18f, 0));
            BikeLeftGrip = FindDeep(mobiles[1], "LeftGrip");
            BikeLeftGrip.transform.localPosition = new Vector3(-1.25f, 2.62f, 1.42f);
            BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(22.8f, -1.6f, 0f));
            gravity = FindDeep(mobiles[1], "gravity");
            gravity.transform.localPosition = new Vector3(0.02f, 2.235f, -1.45f);
            BikeLookAt = FindDeep(mobiles[1], "BikeLookAt");
            BikeLookAt.transform.localPosition = new Vector3(-0.04f, 2.9f, 3.67f);
            BikeRightFoot = FindDeep(mobiles[1], "RightFoot");
            BikeRightFoot.transform.localPosition = new Vector3(0.52f, -0.35f, 0.12f);
            BikeLeftFoot = FindDeep(mobiles[1], "LeftFoot");
            BikeLeftFoot.transform.localPosition = new Vector3(-0.55f, -0.29f, 0.12f);
            if (lover >= 0&&isDrag2!=lover && !Main.Characters[lover].isDead && Main.Characters[lover].type < 50)
            {
                float dist = Vector3.Distance(transform.position, Main.Characters[lover].transform.position);
                if (dist <= 3f)
                {
                    // `wait` plus the SitDown animation bool puts the passenger in a seated pose
                    // before it is parented to the mobile's seat offset.
                    Main.Characters[lover].wait = true;
                    Main.Characters[lover].anim.SetBool("SitDown", true);
                    Main.Characters[lover].freeze = true;
                    Main.Characters[lover].transform.SetParent(mobiles[no2].transform);
                    Main.Characters[lover].transform.localPosition = new Vector3(0, -1.06f, -1.82f);
                    Main.Characters[lover].transform.localRotation = Quaternion.Euler(new Vector3(14, 0, 0));
                }
            }
        }

        if (no2 == 3)
        {
            playSoundLoop(main.SoundEffect26);
            CarZenrinL = FindDeep(mobiles[3], "wheel_F_L_LOD2");
            CarZenrinR = FindDeep(mobiles[3], "wheel_F_R_LOD2");
            CarKourinL = FindDeep(mobiles[3], "wheel_B_L_LOD2");
            CarKourinR = FindDeep(mobiles[3], "wheel_B_R_LOD2");
            BikeRightGrip = FindDeep(mobiles[3], "RightGrip");
            BikeRightGrip.transform.localPosition = new Vector3(-0.176f, 0.414f, -0.128f);
            BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(-21f, 24.81f, -38.98f));
            BikeLeftGrip = FindDeep(mobiles[3], "LeftGrip");
            BikeLeftGrip.transform.localPosition = new Vector3(-0.49f, 0.448f, -0.0559f);
            BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(-9.897f, 34.65f, 41.9f));
            gravity = FindDeep(mobiles[3], "gravity");
            gravity.transform.localPosition = new Vector3(-0.33f, 0.219f, -0.365f);
            BikeLookAt = FindDeep(mobiles[3], "BikeLookAt");
            BikeLookAt.transform.localPosition = new Vector3(-0.357f, 0.85f, 1.083f);
            BikeRightFoot = FindDeep(mobiles[3], "RightFoot");
            BikeRightFoot.transform.localPosition = new Vector3(-0.279f, -0.303f, 0.218f);
            BikeLeftFoot = FindDeep(mobiles[3], "LeftFoot");
            BikeLeftFoot.transform.localPosition = new Vector3(-0.405f, -0.301f, 0.22f);
            // Indices 3 and 4 also put the rider into the SitDown animation. Indices 0 to 2 leave
            // the rider's animator state unchanged.
            anim.SetBool("SitDown", true);
            if (lover >= 0&&isDrag2!=lover && !Main.Characters[lover].isDead && Main.Characters[lover].type < 50)
            {
                float dist = Vector3.Distance(transform.position, Main.Characters[lover].transform.position);
                if (dist <= 3f)
                {
                    Main.Characters[lover].wait = true;
                    Main.Characters[lover].anim.SetBool("SitDown", true);
                    Main.Characters[lover].freeze = true;
                    Main.Characters[lover].transform.SetParent(mobiles[no2].transform);
                    Main.Characters[lover].transform.localPosition = new Vector3(0.306f, -0.491f, -0.071f);
                    Main.Characters[lover].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
            }
        }

        if (no2 == 4) {//helicopter
            playSoundLoop(main.SoundEffect36);
            BikeRightGrip = FindDeep(mobiles[no2], "RightGrip");
            BikeRightGrip.transform.localPosition = new Vector3(0.25f, 1.52f, -0.92f);
            BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(-79f, 111f, -5.6f));
            BikeLeftGrip = FindDeep(mobiles[no2], "LeftGrip");
            BikeLeftGrip.transform.localPosition = new Vector3(0.305f, 1.49f, -0.95f);
            BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(-104f, -103.9f, -7.12f));
            gravity = FindDeep(mobiles[no2], "gravity");
            gravity.transform.localPosition = new Vector3(0.26f, 1.139f, -1.041f);
            BikeLookAt = FindDeep(mobiles[no2], "BikeLookAt");
            BikeLookAt.transform.localPosition = new Vector3(0.39f, 2.95f, -0.73f);
            BikeRightFoot = FindDeep(mobiles[no2], "RightFoot");
            BikeRightFoot.transform.localPosition = new Vector3(0.127f, 1.77f, -1.21f);
            BikeLeftFoot = FindDeep(mobiles[no2], "LeftFoot");
            BikeLeftFoot.transform.localPosition = new Vector3(0.3f, 1.82f, -1.21f);
            anim.SetBool("SitDown", true);
            BikeZenrin = FindDeep(mobiles[no2], "Special_Forces_Helicopter_mainrotor8");
            BikeKourin = FindDeep(mobiles[no2], "Special_Forces_Helicopter_backrotor8");
            // Boarding index 4 turns aiming on and resets `weaponNo` to 0.
            AimWeaponOn();
            weaponNo= 0;
            if (lover >= 0 && isDrag2 != lover && !Main.Characters[lover].isDead && Main.Characters[lover].type < 50)
            {
                float dist = Vector3.Distance(transform.position, Main.Characters[lover].transform.position);
                if (dist <= 3f)
                {
                    Main.Characters[lover].wait = true;
                    Main.Characters[lover].anim.SetBool("SitDown", true);
                    Main.Characters[lover].freeze = true;
                    Main.Characters[lover].transform.SetParent(mobiles[no2].transform);
                    Main.Characters[lover].transform.localPosition = new Vector3(0.161f, 0.869f, 1.512f);
                    Main.Characters[lover].transform.localRotation = Quaternion.Euler(new Vector3(-16.6f, -6.1f, 1.765f));
                }
            }
        }

            // Whatever the index, the rider is parented to the mobile at zero local position and
            // rotation, so the rider follows it. An index outside 0 to 4 still sets `Mobile` and
            // parents the rider, but places no anchors.
            gameObject.transform.SetParent(mobiles[no2].transform);
        gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }
    void playerRightHandSetJoint() {
        // The hand gets a kinematic Rigidbody, so physics does not push it, plus a FixedJoint and
        // a CharacterJoint for `dragConnect` to attach to. This should run once, because a second
        // call adds more components while `GetComponent` keeps returning the first CharacterJoint.
        playerRightHand.AddComponent(typeof(Rigidbody));
        playerRightHand.GetComponent<Rigidbody>().isKinematic=true;
        playerRightHand.AddComponent(typeof(FixedJoint));
        playerRightHand.AddComponent(typeof(CharacterJoint));
        playerRightHand.GetComponent<CharacterJoint>().axis=new Vector3(1, 0, 0);
        playerRightHand.GetComponent<CharacterJoint>().swingAxis=new Vector3(0, 0, 1);
        playerRightHand.GetComponent<CharacterJoint>().enablePreprocessing=false;
        playerRightHand.GetComponent<CharacterJoint>().enableCollision=false;
        playerRightHand.GetComponent<CharacterJoint>().enableProjection = true;
        CharacterJoint cj = playerRightHand.GetComponent<CharacterJoint>();
        // Twist is limited to -30..30 degrees around the x axis, and both swing limits are 0, so a
        // connected part can only twist.
        cj.lowTwistLimit = setJointLimit(cj.lowTwistLimit, -30);
        cj.highTwistLimit = setJointLimit(cj.highTwistLimit, 30);
        cj.swing1Limit = setJointLimit(cj.swing1Limit, 0);
        cj.swing2Limit = setJointLimit(cj.swing2Limit, 0);
    }
    SoftJointLimit setJointLimit(SoftJointLimit jointLimit,int degrees){
                // SoftJointLimit is a struct, so this edits a copy and returns it. The caller must
                // assign the result back to the joint, as `playerRightHandSetJoint` does, or the
                // change is lost.
                jointLimit.limit=degrees;
                return jointLimit;
    }
    void dragConnect(int no2,string name) {
        // `dragPart` keeps the part name so that `dragDisConnect` can find the same bone later.
        dragPart = name;
        GameObject p;
        // The search runs inside the character's `mecanim` object when there is one, else inside
        // its root object. `FindDeep2` is tried first and `FindDeep` is the fallback.
        if (Main.Characters[no2].mecanim == null)
        {
            p = FindDeep2(Main.CharacterObjects[no2], dragPart);
            if (p == null) p = FindDeep(Main.CharacterObjects[no2], dragPart);
        }
        else {
            p = FindDeep2(Main.Characters[no2].mecanim, dragPart);
            if (p == null) p = FindDeep(Main.Characters[no2].mecanim, dragPart);
        }
        Rigidbody prb = p.GetComponent<Rigidbody>();
        if(prb==null)Debug.Log("dragConnect : rb=null error");
        // The grabbed part's collider becomes a trigger, so it no longer produces physical
        // collisions while it hangs from the hand. A CapsuleCollider is checked before a
        // BoxCollider.
        if (p.GetComponent<CapsuleCollider>()) {
            p.GetComponent<CapsuleCollider>().isTrigger = true;
        } else if (p.GetComponent<BoxCollider>()) {
            p.GetComponent<BoxCollider>().isTrigger = true;
        }
        // The dragged body first takes the dragger's rotation and is flipped 180 degrees about z.
        // Only after that is it moved by the hand-to-part offset, because the offset has to be
        // measured with the part in its final orientation or the part would not land on the hand.
        Main.CharacterObjects[no2].transform.rotation = transform.rotation;
        Main.CharacterObjects[no2].transform.Rotate(new Vector3(0, 0, 180));
        Main.CharacterObjects[no2].transform.position += (playerRightHand.transform.position - p.transform.position);
        // Only the CharacterJoint is connected. The FixedJoint is added in
        // `playerRightHandSetJoint` but not connected here.
        playerRightHand.GetComponent<CharacterJoint>().connectedBody=prb;

    }
    void dragDisConnect(int no2) {
        // A negative index means nothing is being dragged, so the joints are left as they are.
        if (no2 < 0) return;
        if (playerRightHand.GetComponent<FixedJoint>()) {
            playerRightHand.GetComponent<FixedJoint>().connectedBody = null;
        }
        if (playerRightHand.GetComponent<CharacterJoint>()) {
            playerRightHand.GetComponent<CharacterJoint>().connectedBody = null;
        }
        // The part is found by the `dragPart` stored on character `CharNo`, and only with
        // `FindDeep2`, with no `FindDeep` fallback. If no part is found, its Rigidbody constraints
        // are left untouched.
        GameObject p = FindDeep2(Main.CharacterObjects[no2], Main.Characters[CharNo].dragPart);
        if (p) {
            Rigidbody prb = p.GetComponent<Rigidbody>();
            prb.constraints = RigidbodyConstraints.None;
        }
    }
    void delayedChange() {
        // Re-applies this character's current hair, colours, glasses and costume settings through
        // `main.setupHair`, using the values held in the fields at the time of the call.
        main.setupHair(CharNo, hairNo, rev, hairColor, eyeColor, megane,cosNo);
    }
    /// <summary>
    /// Returns true whenever the character is within 1 unit of `ob`, whether or not anything is
    /// bought, so the caller knows a prompt is on screen. Returns false when farther away.
    /// </summary>
    bool autoBender(GameObject ob, string name) {
        float dist = Vector3.Distance(transform.position, ob.transform.position);
        if (dist < 1f) {
            // The price is a flat 120, shown as $1.2 in English. For example, with money 150 the
            // prompt appears, and pressing A leaves 30; with money 119 only the "not enough" text
            // shows.
            if (money < 120) {
                if (Main.English) {
                    showActionText1("Not enough money($1.2)");
                } else {
                    showActionText1("所持金が足りない(120円)");
                }
            } else {
                if (Main.English) {
                    showActionText1("(A)Buy " + name);
                } else {
                    showActionText1("(A)" + name + "を買う");
                }
                if (main.buttonA()) {
                    playSound(main.SoundEffect12);
                    money -= 120;
                    if (Main.English) {
                        pointText("-$1.2", Color.red);
                    } else {
                        pointText("-120円", Color.red);
                    }
                    // The prefab is loaded from `Resources` under "foods/" plus the name and
                    // spawned 0.5 units above `ob`. Instantiate appends "(Clone)" to the name, so
                    // stripping it keeps the object's name equal to the prefab name, which other
                    // code can match exactly.
                    GameObject obj = Instantiate(Resources.Load("foods/" + name), ob.transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
                    obj.name = obj.name.Replace("(Clone)", string.Empty);
                }
            }
            return true;
        }
        return false;
    }
    void itemDelete() {
        // The guard tests `isItemHave`, not `holdItem`. The item is destroyed and both fields are
        // reset, so the slot reads as empty afterwards.
        if (isItemHave < 0) return;
        Destroy(holdItem);
        holdItem = null;
        isItemHave = -1;
    }

    void ItemDrop() {
        if (holdItem == null) return;
        // Timed bombs and mines are armed only on drop, matched by exact object name. A spawned
        // copy whose "(Clone)" suffix was not stripped would not be armed.
        if (holdItem.name == "TimeBomb" || holdItem.name == "BigTimeBomb") {
            holdItem.GetComponent<TimeBomb>().trigger = true;
        }
        if (holdItem.name == "Mine" || holdItem.name == "BigMine") {
            holdItem.GetComponent<Mime>().trigger = true;
        }
        // Unparenting and turning off kinematic hands the item to physics, so it falls from the
        // hand.
        holdItem.transform.parent = null;
        holdItem.GetComponent<Rigidbody>().isKinematic = false;
        // Aiming is switched off only for the player character, since dropping the held item ends
        // aiming.
        if (isAimWeapon() && CharNo == playerNo){
            AimWeaponOff();
        }
        holdItem = null;
        isItemHave = -1;
    }
    /// <summary>
    /// The second item slot drops the same way as the first, but it never changes aiming and it
    /// refreshes the status name afterwards.
    /// </summary>
    void ItemDrop2() {
        if (holdItem2 == null) return;
        if (holdItem2.name == "TimeBomb" || holdItem2.name == "BigTimeBomb") {
            holdItem2.GetComponent<TimeBomb>().trigger = true;
        }
        if (holdItem2.name == "Mine" || holdItem2.name == "BigMine") {
            holdItem2.GetComponent<Mime>().trigger = true;
        }
        holdItem2.transform.parent = null;
        holdItem2.GetComponent<Rigidbody>().isKinematic = false;
        holdItem2 = null;
        isItemHave2 = -1;
        UpdateStatusName();
    }
    void punch() {
        playSound(main.SoundEffect28);
        // `Random.Range` with int arguments excludes the maximum, so the impulse is a whole number
        // from 13 to 17 along the character's forward direction.
        float power = UnityEngine.Random.Range(13, 18);
        ball2.GetComponent<Rigidbody>().AddForce(transform.forward * power, ForceMode.Impulse);
        isCrouch = false;
    }
    void kick() {
        playSound(main.SoundEffect28);
        // The forward impulse is 5 to 7 and the upward impulse is 1 to 3, because both draws use
        // the int overload.
        float power = UnityEngine.Random.Range(5, 8);
        float power2 = UnityEngine.Random.Range(1, 4);
        ball.GetComponent<Rigidbody>().AddForce(transform.forward * power + Vector3.up * power2, ForceMode.Impulse);
        isCrouch = false;
    }
    void kick2() {
        playSound(main.SoundEffect28);
        // `Range(3, 4)` on ints always yields 3, so only the upward push varies, from 2 to 5.
        float power = UnityEngine.Random.Range(3, 4);
        float power2 = UnityEngine.Random.Range(2, 6);
        ball3.GetComponent<Rigidbody>().AddForce(transform.forward * power + Vector3.up * power2, ForceMode.Impulse);
        isCrouch = false;
    }
    void punchSound() {
        playSound(main.SoundEffect28);
    }
    IEnumerator moveLift() {
        // Moves the root to the lift start and freezes the character. For skiing it makes the root
        // Rigidbody kinematic, so physics does not fight the scripted motion.
        transform.root.position=main.liftStart.transform.position;
        freeze = true;
        if (isSki) transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        anim.SetBool("SitDown",true);
        while(true) {
            // Each frame closes a fraction `deltaTime*0.3` of the remaining gap. At 60 fps that is
            // about 0.5% a frame, so the motion slows as it nears the goal. The loop ends once the
            // root is within 2 units, and the root then snaps onto the goal.
            transform.root.position = Vector3.Lerp(transform.root.position, main.liftGoal.transform.position, Time.deltaTime*0.3f);
            yield return null;
            float dist = Vector3.Distance(transform.root.position, main.liftGoal.transform.position);
            if (dist < 2f) break;
        }
        transform.root.position = main.liftGoal.transform.position;
        anim.SetBool("SitDown",false);
        // Undoes the setup in reverse: stand up, restore ski physics, then unfreeze.
        if (isSki)transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        freeze = false;
    }
    IEnumerator moveLift2() {
        // Same ride as `moveLift`, in the other direction, from `liftGoal` back to `liftStart`.
        transform.root.position = main.liftGoal.transform.position;
        freeze = true;
        if (isSki) transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        anim.SetBool("SitDown", true);
        while (true) {
            transform.root.position = Vector3.Lerp(transform.root.position, main.liftStart.transform.position, Time.deltaTime * 0.3f);
            yield return null;
            float dist = Vector3.Distance(transform.root.position, main.liftStart.transform.position);
            if (dist < 2f) break;
        }
        transform.root.position = main.liftStart.transform.position;
        anim.SetBool("SitDown", false);
        if (isSki) transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        freeze = false;
    }
    IEnumerator KnifeAttack(int no2) {
        // For 3.2 seconds the attacker turns to face the target every frame. The hit, with blood
        // effect and `getDamage2` on the spine, lands only after the wait, and then both
        // characters are unfrozen.
        float timer = 3.2f;
        while (timer > 0) {
            timer -= Time.deltaTime;
            LookAtNow(no2);
            yield return null;
        }
        main.getBloodFlush(Main.Characters[no2].playerTorso.transform.position, Main.CharacterObjects[no2]);
        Main.Characters[no2].getDamage2(CharNo,"Spine", Main.Characters[no2].playerTorso.transform.position, transform.forward, 10f, 60f);
        Main.Characters[no2].freeze = false;
        freeze = false;
    }
    IEnumerator SyringeAttack(int no2) {
        Syringe syr = holdItem.GetComponent<Syringe>();
        // The syringe is marked empty before any waiting, so a second call during the coroutine
        // does nothing. The first hit applies small damage right away.
        if(!syr.empty){
            syr.empty = true;
            Main.Characters[no2].getDamage2(CharNo, "Spine", Main.Characters[no2].playerTorso.transform.position, transform.forward,5f,5f);
            yield return new WaitForSeconds(1.6f);
            // After 1.6 seconds the coroutine stops if the held item is gone, for example after a
            // drop or delete. In that case neither character is unfrozen here.
            if (holdItem == null) yield break;
            MeshRenderer smesh = holdItem.GetComponent<MeshRenderer>();
            Material smat=smesh.material;
            // The syringe's material is swapped for `main.syringeMat[0]`.
            smesh.material =main.syringeMat[0];
            Main.Characters[no2].freeze = false;
            freeze = false;
            if (Main.English) {
                showTalkText("I injected "+syr.mname);
            } else {
                showTalkText(syr.mname + "注入");
            }

            // Each branch waits 5 seconds before its effect and rechecks the target's state only
            // at the start of the branch. Index 0 restrains the living target for another 5
            // seconds, then deals damage through `getDamage2` with a last argument of 200.
            if (syr.no == 0){
                if (!Main.Characters[no2].isDead){
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].wait = true;
                    Main.Characters[no2].anim.SetBool("APPREHENDED",true);
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].getDamage2(CharNo, "Spine", Main.Characters[no2].playerTorso.transform.position, transform.forward, 0f, 200f);
                    Main.Characters[no2].wait = false;
                }
                yield break;
            } else if (syr.no == 1) {
                // Index 1 acts only on a dead target, starting `Heal` on that target's own
                // component.
                if (Main.Characters[no2].isDead) {
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].StartCoroutine(Heal(no2));
                }
                yield break;
            } else if (syr.no == 2) {
                // Index 2 puts a target that is awake and alive to sleep. It shuts off the
                // controller, animator and agent so that the ragdoll from `restoreRagDoll` can
                // take over, and sets a 180-second sleep timer.
                if (!Main.Characters[no2].sleep && !Main.Characters[no2].isDead) {
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].sleep = true;
                    if (Main.Characters[no2].controller && Main.Characters[no2].controller.enabled) Main.Characters[no2].controller.enabled = false;
                    if (Main.Characters[no2].anim.enabled) Main.Characters[no2].anim.enabled = false;
                    if (Main.Characters[no2].agent.enabled)
                    {
                        Main.Characters[no2].agent.Stop();
                        Main.Characters[no2].agent.updatePosition = false;
                        Main.Characters[no2].agent.updateRotation = false;
                        Main.Characters[no2].agent.enabled = false;
                    }
                    Main.Characters[no2].restoreRagDoll(no2, false, false);
                    // The drop height is written on the player's character entry, not on the
                    // target's.
                    Main.Characters[playerNo].dropPositionY = Main.Characters[no2].transform.position.y;
                    Main.Characters[no2].showTalkText("ZZzzz");
                    Main.Characters[no2].sleepTimer = 180f;
                    Main.Characters[no2].murderNo = -1;
                }
                yield break;
            } else if (syr.no == 3) {
                // Index 3 restrains a living target with a type below 50 for 5 seconds, then
                // clears `murderNo` and calls `makeZombie`.
                if (Main.Characters[no2].type < 50 && !Main.Characters[no2].isDead) {
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].wait = true;
                    Main.Characters[no2].anim.SetBool("APPREHENDED", true);
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].wait = false;
                    Main.Characters[no2].anim.SetBool("APPREHENDED", false);
                    Main.Characters[no2].murderNo = -1;
                    Main.Characters[no2].makeZombie(no2);
                }
                yield break;
            } else if (syr.no == 4) {
                // Index 4 adds 50 to `urine` for a living target with a type below 40.
                if (Main.Characters[no2].type < 40 && !Main.Characters[no2].isDead) {
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].urine += 50;
                }
                yield break;
            } else if (syr.no == 5) {
                // Index 5 works only on a living target with a type above 50 that is not
                // `isGirl3B`. It restores the target through `RestoreZombie`, then unfreezes it 5
                // seconds later.
                if (Main.Characters[no2].type > 50 && !Main.Characters[no2].isDead&&Main.Characters[no2].type!=(int)CType.isGirl3B) {
                    yield return new WaitForSeconds(5f);
                    RestoreZombie(no2);
                    yield return new WaitForSeconds(5f);
                    Main.Characters[no2].freeze = false;
                    Main.Characters[no2].murderNo = -1;
                }
                yield break;
            }
        }
    }
    void RestoreZombie(int no2) {
        // The two `isGirl3` types return before anything changes, so they are neither restored nor
        // counted toward mission 11.
        if (Main.Characters[no2].type == (int)CType.isGirl3) return;
        if (Main.Characters[no2].type == (int)CType.isGirl3B) return;
        // Types 52 and 53 go back to 45 and 47. Any other index is mapped by its position. For
        // example, with `TeacherStartNo` 30 and `classMax` 5, indices below 30 become 0, 30 to 34
        // become 1, 35 becomes 2, 36 becomes 3 and 37 becomes 4. Any higher index keeps its type.
        if (Main.Characters[no2].type == 52) {
            Main.Characters[no2].type = 45;
        } else if (Main.Characters[no2].type == 53) {
            Main.Characters[no2].type = 47;
        } else if (no2 < Main.TeacherStartNo) {
            Main.Characters[no2].type = 0;
        } else if (no2 == Main.TeacherStartNo + Main.classMax) {
            Main.Characters[no2].type = 2;
        } else if (no2 < Main.TeacherStartNo + Main.classMax) {
            Main.Characters[no2].type = 1;
        } else if (no2 == Main.TeacherStartNo + Main.classMax + 1) {
            Main.Characters[no2].type = 3;
        } else if (no2 == Main.TeacherStartNo + Main.classMax + 2) {
            Main.Characters[no2].type = 4;
        }
        // Mission 11 is marked complete on every call that gets past the two early returns, even
        // when the type was left unchanged.
        main.SetMissionComplete(11);

        if (Main.English) {
            Main.Characters[playerNo].showMessage("#" + (no2 + 1) + " " + getName(no2) + " restored");
        } else {
            Main.Characters[playerNo].showMessage("#" + (no2 + 1) + " " + getName(no2) + "が人間に戻った");
        }
        // All four zombie animation bools are cleared and the animator is cut straight to idle
        // with zero blend time, so no zombie pose blends through. The character stays frozen until
        // the code below or a caller releases it.
        Main.Characters[no2].anim.SetBool("Zombie",false);
        Main.Characters[no2].anim.SetBool("ZomCrawl", false);
        Main.Characters[no2].anim.SetBool("ZomWalk", false);
        Main.Characters[no2].anim.SetBool("ZomEat", false);
        Main.Characters[no2].anim.CrossFade("idle", 0);
        Main.Characters[no2].freeze = true;
        if (Main.English) {
            Main.Characters[no2].showTalkText("What?");
        } else if (Main.Characters[no2].sex == 0) {
            Main.Characters[no2].showTalkText("あれ？\n私どうしたの？");
        } else {
            Main.Characters[no2].showTalkText("あれ？\n俺どうしたの？");
        }
        UpdateStatusName(no2);

        // Characters under AI control, including the player's character when `Main.Auto` is set,
        // return to free time with a new goal. The player's character also gets its
        // CharacterController enabled again.
        if (no2 != playerNo|| Main.Auto) {
            Main.Characters[no2].state = (int)CharacterState.freetime;
            Main.Characters[no2].newGoal();
        }
        if (no2 == playerNo) {
            Main.Characters[no2].controller.enabled = true;
        }
    }

  }
}
