/*
 * Binds a character's cached scene references and sets its starting state, working on two paths.
 * setupNPC configures another slot: it reads and writes the static Main.Characters entry for that
 * slot and searches Main.CharacterObjects at the same index by child name. Most lookups run only
 * while the field is still null, and afterwards the slot's animator and NavMeshAgent are switched
 * on or off. Start initialises this instance: it resets counters, finds scene anchors by hierarchy
 * path, binds the HUD and balloon UI when CharNo is the player slot, then picks an initial
 * CharacterState by type and calls newGoal. setupNPC uses the instance's main field, which Start
 * assigns, so Start must already have run on the calling instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {


        /// <summary>
        /// Works on slot no2, which need not be this instance, and branches by the slot's type.
        /// isGirl3 and isGirl3B each have their own short path and return early. Types 45 and 47
        /// return after the shared balloon UI setup. Every other type continues through hair, arm
        /// band and the enable block at the end. With enable true the slot's animator and agent are
        /// turned on; with false they are turned off.
        /// </summary>
        public void setupNPC(int no2, bool enable)
        {

            // Start rebinds the player slot's references itself when CharNo equals playerNo, so
            // setupNPC leaves that slot alone.
            if (no2 == playerNo)
            {
                return;
            }

            // The isGirl3 path binds only bones, the skinned renderer and the animator, then
            // returns at the end of the block. It never reaches the balloon, hair or arm band
            // setup below.
            if (Main.Characters[no2].type == (int)CType.isGirl3)
            {
                // skinRender is reassigned on every call here, while the bone fields below keep
                // any value they already hold.
                Main.Characters[no2].skinRender = FindDeep(Main.CharacterObjects[no2], "U_Char").GetComponent<SkinnedMeshRenderer>();

                // The animator comes from the mecanim object only when one is set; if mecanim is
                // null, anim keeps its old value, which may be null.
                if (Main.Characters[no2].anim == null && Main.Characters[no2].mecanim)
                {
                    Main.Characters[no2].anim = Main.Characters[no2].mecanim.GetComponent<Animator>();
                }
                if (Main.Characters[no2].playerHead == null)
                {
                    Main.Characters[no2].playerHead = FindDeep(Main.CharacterObjects[no2], "joint_Head");
                }
                if (Main.Characters[no2].playerTorso == null)
                {
                    Main.Characters[no2].playerTorso = FindDeep(Main.CharacterObjects[no2], "joint_Torso");
                }
                if (Main.Characters[no2].playerHipmaster == null)
                {
                    Main.Characters[no2].playerHipmaster = FindDeep(Main.CharacterObjects[no2], "joint_HipMaster");
                }
                if (Main.Characters[no2].playerRightHand == null)
                {
                    Main.Characters[no2].playerRightHand = FindDeep(Main.CharacterObjects[no2], "RightHand");
                }
                if (Main.Characters[no2].playerLeftHand == null)
                {
                    Main.Characters[no2].playerLeftHand = FindDeep(Main.CharacterObjects[no2], "LeftHand");
                }
                if (Main.Characters[no2].skinRender == null)
                {
                    Main.Characters[no2].skinRender = FindDeep(Main.CharacterObjects[no2], "U_Char").GetComponent<SkinnedMeshRenderer>();
                }


                // Enabling needs both an animator and an agent, so if either is missing nothing is
                // switched on. Disabling, by contrast, turns off whichever of the two exists.
                if (enable)
                {
                    if (Main.Characters[no2].anim && Main.Characters[no2].agent)
                    {
                        Main.Characters[no2].anim.enabled = true;
                        Main.Characters[no2].agent.enabled = true;
                        Main.Characters[no2].agent.updatePosition = true;
                        Main.Characters[no2].agent.updateRotation = true;
                        // timer5 is reset to -1 whenever the agent is re-enabled, matching the
                        // general path further down.
                        Main.Characters[no2].timer5 = -1;
                    }
                }
                else
                {
                    if (Main.Characters[no2].anim)
                    {
                        Main.Characters[no2].anim.enabled = false;
                    }
                    if (Main.Characters[no2].agent)
                    {
                        Main.Characters[no2].agent.enabled = false;
                    }
                }
                return;
            }
            else if (Main.Characters[no2].type == (int)CType.isGirl3B)
            {
                // The isGirl3B path always overwrites all five bone references using the FindDeep2
                // naming scheme (Head_M, Spine1_M, Root_M, Wrist_R, Wrist_L). It returns without
                // reading enable, so this type's animator and agent are never toggled here.
                Main.Characters[no2].anim = GetComponent<Animator>();
                Main.Characters[no2].playerHead = FindDeep2(Main.CharacterObjects[no2], "Head_M");
                Main.Characters[no2].playerTorso = FindDeep2(Main.CharacterObjects[no2], "Spine1_M");
                Main.Characters[no2].playerHipmaster = FindDeep2(Main.CharacterObjects[no2], "Root_M");
                Main.Characters[no2].playerRightHand = FindDeep2(Main.CharacterObjects[no2], "Wrist_R");
                Main.Characters[no2].playerLeftHand = FindDeep2(Main.CharacterObjects[no2], "Wrist_L");

                return;
            }

            // Applies to any type of 4 or below. The pen and chalk marker objects are looked up
            // once and then deactivated if they are currently active.
            if (Main.Characters[no2].type <= 4)
            {
                if (Main.Characters[no2].GreetingMarker == null)
                {
                    Main.Characters[no2].GreetingMarker = FindDeep(Main.CharacterObjects[no2], "writing_implements01_pen");
                }
                if (Main.Characters[no2].LessonStartMarker == null)
                {
                    Main.Characters[no2].LessonStartMarker = FindDeep(Main.CharacterObjects[no2], "chalk01_white");
                }
                if (Main.Characters[no2].GreetingMarker && Main.Characters[no2].GreetingMarker.active)
                {
                    GreetingMarker.SetActive(false);
                }
                if (Main.Characters[no2].LessonStartMarker && Main.Characters[no2].LessonStartMarker.active)
                {
                    LessonStartMarker.SetActive(false);
                }
            }
            // From here on the lookups are lazy: each FindDeep runs only while its field is null.
            // Calling setupNPC again therefore does not search the hierarchy again for references
            // already bound.
            if (Main.Characters[no2].Baloon == null)
            {
                Main.Characters[no2].Baloon = FindDeep(Main.CharacterObjects[no2], "characterUI");
            }
            if (Main.Characters[no2].Fukidasi == null)
            {
                Main.Characters[no2].Fukidasi = FindDeep(Baloon, "FukidasiImage");
            }
            if (Main.Characters[no2].FukidasiImage == null)
            {
                // The image lookups chain GetComponent or .transform straight onto the FindDeep
                // result, so they need the named child to exist under the slot's object.
                Main.Characters[no2].FukidasiImage = FindDeep(Main.CharacterObjects[no2], "FukidasiImage").GetComponent<SpriteRenderer>();
            }
            if (Main.Characters[no2].SmileImage == null)
            {
                Main.Characters[no2].SmileImage = FindDeep(Main.CharacterObjects[no2], "SmileImage").GetComponent<SpriteRenderer>();
            }
            if (Main.Characters[no2].SmileTransform == null)
            {
                Main.Characters[no2].SmileTransform = FindDeep(Main.CharacterObjects[no2], "SmileImage").transform;
            }
            if (Main.Characters[no2].NamidaImage == null)
            {
                Main.Characters[no2].NamidaImage = FindDeep(Main.CharacterObjects[no2], "NamidaImage").GetComponent<SpriteRenderer>();
            }
            if (Main.Characters[no2].NamidaTransform == null)
            {
                Main.Characters[no2].NamidaTransform = FindDeep(Main.CharacterObjects[no2], "NamidaImage").transform;
            }
            if (Main.Characters[no2].WarnImage == null)
            {
                Main.Characters[no2].WarnImage = FindDeep(Main.CharacterObjects[no2], "WarnImage").GetComponent<SpriteRenderer>();
            }
            if (Main.Characters[no2].WarnTransform == null)
            {
                Main.Characters[no2].WarnTransform = FindDeep(Main.CharacterObjects[no2], "WarnImage").transform;
            }
            if (Main.Characters[no2].fukidasi == null)
            {
                Main.Characters[no2].fukidasi = FindDeep(Main.CharacterObjects[no2], "FukidasiText").GetComponent<TextMesh>();
            }
            if (Main.Characters[no2].StatusText == null)
            {
                Main.Characters[no2].StatusText = FindDeep(Main.CharacterObjects[no2], "StatusText").GetComponent<TextMesh>();
            }
            if (Main.Characters[no2].StatusTextOutline == null)
            {
                Main.Characters[no2].StatusTextOutline = FindDeep(Main.CharacterObjects[no2], "StatusTextOutline").GetComponent<TextMesh>();
            }
            // Type 45 never gets a heart particle reference; every other type looks up
            // HeartParticle.
            if (Main.Characters[no2].type != 45 && Main.Characters[no2].heart == null)
            {
                Main.Characters[no2].heart = FindDeep(Main.CharacterObjects[no2], "HeartParticle").GetComponent<ParticleSystem>();
            }
            // Runs only after StatusText and StatusTextOutline have been looked up above.
            Main.Characters[no2].UpdateStatusName();
            // Hides the four indicator sprites and the Fukidasi object but leaves the Baloon root
            // active. The balloon therefore starts empty, and each element can be shown on its own
            // later.
            if (Main.Characters[no2].FukidasiImage != null)
            {
                Main.Characters[no2].FukidasiImage.enabled = false;
            }
            if (Main.Characters[no2].NamidaImage != null)
            {
                Main.Characters[no2].NamidaImage.enabled = false;
            }
            if (Main.Characters[no2].SmileImage != null)
            {
                Main.Characters[no2].SmileImage.enabled = false;
            }
            if (Main.Characters[no2].WarnImage != null)
            {
                Main.Characters[no2].WarnImage.enabled = false;
            }

            if (Main.Characters[no2].Fukidasi)
            {
                Main.Characters[no2].Fukidasi.SetActive(false);
            }

            if (Main.Characters[no2].Baloon)
            {
                Main.Characters[no2].Baloon.SetActive(true);
            }
            if (Main.Characters[no2].fukidasi)
            {
                // Puts the slot's preTalkText back into the balloon text, so a re-setup shows the
                // line the character last had.
                Main.Characters[no2].fukidasi.text = Main.Characters[no2].preTalkText;
            }
            // Types 45 and 47 use the FindDeep2 bone names and return here. They skip the mecanim
            // search, hair setup, arm band and the enable block. Only type 45 also binds the
            // gunFire transform.
            if (Main.Characters[no2].type == 45 || Main.Characters[no2].type == 47)
            {
                Main.Characters[no2].anim = GetComponent<Animator>();
                Main.Characters[no2].playerHead = FindDeep2(Main.CharacterObjects[no2], "Head_M");
                Main.Characters[no2].playerTorso = FindDeep2(Main.CharacterObjects[no2], "Spine1_M");
                Main.Characters[no2].playerHipmaster = FindDeep2(Main.CharacterObjects[no2], "Root_M");
                Main.Characters[no2].playerRightHand = FindDeep2(Main.CharacterObjects[no2], "Wrist_R");
                Main.Characters[no2].playerLeftHand = FindDeep2(Main.CharacterObjects[no2], "Wrist_L");
                if (Main.Characters[no2].type == 45)
                {
                    Main.Characters[no2].gunfire = FindDeep2(Main.CharacterObjects[no2], "gunFire").transform;
                }
                return;
            }
            // Tries four model object names in a fixed order: f02 without rag, f02 with rag, m01
            // without rag, m01 with rag. Each later search runs only if every earlier one left
            // mecanim null, so the first name found wins.
            if (Main.Characters[no2].mecanim == null)
            {
                Main.Characters[no2].mecanim = FindDeep(Main.CharacterObjects[no2], "f02_h_noRag");
            }
            if (Main.Characters[no2].mecanim == null)
            {
                Main.Characters[no2].mecanim = FindDeep(Main.CharacterObjects[no2], "f02_h_rag");
            }
            if (Main.Characters[no2].mecanim == null)
            {
                Main.Characters[no2].mecanim = FindDeep(Main.CharacterObjects[no2], "m01_h_noRag");
            }
            if (Main.Characters[no2].mecanim == null)
            {
                Main.Characters[no2].mecanim = FindDeep(Main.CharacterObjects[no2], "m01_h_rag");
            }
            if (Main.Characters[no2].anim == null && Main.Characters[no2].mecanim != null)
            {
                Main.Characters[no2].anim = mecanim.GetComponent<Animator>();
            }
            // The general path uses the Head / Spine / Hips / RightHand / LeftHand bone names, not
            // the FindDeep2 names used for types 45, 47 and isGirl3B.
            if (Main.Characters[no2].playerHead == null)
            {
                Main.Characters[no2].playerHead = FindDeep(Main.CharacterObjects[no2], "Head");
            }
            if (Main.Characters[no2].playerTorso == null)
            {
                Main.Characters[no2].playerTorso = FindDeep(Main.CharacterObjects[no2], "Spine");
            }
            if (Main.Characters[no2].playerHipmaster == null)
            {
                Main.Characters[no2].playerHipmaster = FindDeep(Main.CharacterObjects[no2], "Hips");
            }
            if (Main.Characters[no2].playerRightHand == null)
            {
                Main.Characters[no2].playerRightHand = FindDeep(Main.CharacterObjects[no2], "RightHand");
            }
            if (Main.Characters[no2].playerLeftHand == null)
            {
                Main.Characters[no2].playerLeftHand = FindDeep(Main.CharacterObjects[no2], "LeftHand");
            }

            // The mesh is chosen by sex. Sex 0 with model 0 or 1 uses f02_h_Merged. Sex 1 uses
            // m01_schoolwear_000_h whatever its model. Sex 0 with a model above 1 keeps its
            // current skinRender.
            if (Main.Characters[no2].sex == 0 && Main.Characters[no2].skinRender == null && Main.Characters[no2].model <= 1)
            {
                Main.Characters[no2].skinRender = FindDeep(Main.CharacterObjects[no2], "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
            }
            if (Main.Characters[no2].sex == 1 && Main.Characters[no2].skinRender == null)
            {
                Main.Characters[no2].skinRender = FindDeep(Main.CharacterObjects[no2], "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
            }

            // Hair, colours, megane and cosNo are applied by main first, and only then is
            // myHairMeganeSetup called on the slot's own character.
            main.setupHair(no2, Main.Characters[no2].hairNo, Main.Characters[no2].rev, Main.Characters[no2].hairColor, Main.Characters[no2].eyeColor, Main.Characters[no2].megane, Main.Characters[no2].cosNo);
            Main.Characters[no2].myHairMeganeSetup();
            // The band is created only when isArmBand is set and no armBand exists yet, so
            // repeated setupNPC calls do not stack copies on the arm.
            if (Main.Characters[no2].isArmBand && Main.Characters[no2].armBand == null)
            {
                Transform leftarm = FindDeep(Main.CharacterObjects[no2], "LeftArm").transform;
                // The prefab is parented to the LeftArm bone at a fixed local offset and rotation,
                // so it follows the arm's animation.
                GameObject obj = Instantiate(Resources.Load("Yandere/ArmBand"), Vector3.zero, Quaternion.identity, leftarm) as GameObject;
                // Strips the "(Clone)" suffix so the instance carries the same name as the prefab
                // for later name-based lookups.
                obj.name = obj.name.Replace("(Clone)", string.Empty);
                obj.transform.localPosition = new Vector3(-0.08f, -0.008f, 0.003f);
                obj.transform.localRotation = Quaternion.Euler(-85.36f, 194.9f, 73.9f);
                Main.Characters[no2].armBand = obj.GetComponent<MeshRenderer>();
                // The material depends on clubNo relative to Club.fuuki. An offset of 0 gives
                // armBands[2], 1 or 2 gives armBands[3], 10 gives armBands[1], and anything else
                // gives armBands[0]. For example, clubNo equal to fuuki + 2 takes index 3.
                if (Main.Characters[no2].clubNo == (int)Club.fuuki + 0)
                {
                    Main.Characters[no2].armBand.sharedMaterial = main.armBands[2];
                }
                else if (Main.Characters[no2].clubNo == (int)Club.fuuki + 1)
                {
                    Main.Characters[no2].armBand.sharedMaterial = main.armBands[3];
                }
                else if (Main.Characters[no2].clubNo == (int)Club.fuuki + 2)
                {
                    Main.Characters[no2].armBand.sharedMaterial = main.armBands[3];
                }
                else if (Main.Characters[no2].clubNo == (int)Club.fuuki + 10)
                {
                    Main.Characters[no2].armBand.sharedMaterial = main.armBands[1];
                }
                else
                {
                    Main.Characters[no2].armBand.sharedMaterial = main.armBands[0];
                }
            }
            // On enable, the aim, sit, crouch and APPREHENDED bools are cleared and speed is
            // zeroed. This keeps a re-enabled character from resuming an old pose.
            if (enable)
            {
                if (Main.Characters[no2].anim)
                {
                    Main.Characters[no2].anim.enabled = true;
                    Main.Characters[no2].anim.SetBool("Aim", false);
                    Main.Characters[no2].anim.SetBool("AimP", false);
                    Main.Characters[no2].anim.SetBool("SitDown", false);
                    Main.Characters[no2].anim.SetBool("SitDown2", false);
                    Main.Characters[no2].anim.SetBool("Crouch", false);
                    Main.Characters[no2].anim.SetBool("APPREHENDED", false);
                    Main.Characters[no2].anim.SetFloat("speed", 0);
                }
                // The agent is turned back on with position and rotation updates, so NavMeshAgent
                // drives the transform again.
                if (Main.Characters[no2].agent)
                {
                    Main.Characters[no2].timer5 = -1;
                    Main.Characters[no2].agent.enabled = true;
                    Main.Characters[no2].agent.updatePosition = true;
                    Main.Characters[no2].agent.updateRotation = true;
                }
                Main.Characters[no2].isCrouch = false;
                // The player slot already returned at the top, so on this path the slot always
                // goes to freetime and picks a new goal through newGoal.
                if (no2 != playerNo || Main.Auto)
                {
                    Main.Characters[no2].state = (int)CharacterState.freetime;
                    Main.Characters[no2].newGoal();
                }
            }
            else
            {
                // Disabling turns off only the animator and agent and leaves all bound references
                // in place, so a later setupNPC(no2, true) can resume cheaply.
                if (Main.Characters[no2].anim)
                {
                    Main.Characters[no2].anim.enabled = false;
                }

                if (Main.Characters[no2].agent)
                {
                    Main.Characters[no2].agent.enabled = false;
                }
            }
        }

        /// <summary>
        /// Initialises this instance, indexed by CharNo, rather than a Main.Characters slot. All
        /// later code in this class can rely on main, the camera, the effects and the scene anchors
        /// set here.
        /// </summary>
        private void Start()
        {
            // A player slot whose type is 50 or more is forced to type 0. That keeps the player
            // out of the zombie state chosen near the end of Start.
            if (CharNo == playerNo && type >= 50)
            {
                type = 0;
            }
            // The animator is taken from mecanim first. If it is still null for CharNo 45, CharNo
            // 47 or the player, the component on this object is used. These checks compare CharNo,
            // not type.
            if (anim == null && mecanim)
            {
                anim = mecanim.GetComponent<Animator>();
            }
            if (CharNo == 45 && anim == null)
            {
                anim = GetComponent<Animator>();
            }
            if (CharNo == 47 && anim == null)
            {
                anim = GetComponent<Animator>();
            }
            if (CharNo == playerNo && anim == null)
            {
                anim = GetComponent<Animator>();
            }
            HandShakeNo = -1;
            // Scene anchors are found by absolute hierarchy path. GameObject.Find skips inactive
            // objects, so any anchor that is missing or inactive at this moment stays null.
            principalDesk = GameObject.Find("/School/TeacherRoom/Chair (6)");
            way3 = GameObject.Find("/WayPoint/way3");
            home = GameObject.Find("/WayPoint/home");
            spawnp = GameObject.Find("/WayPoint/SpawnP");
            dress = GameObject.Find("/WayPoint/myDress");
            ball = GameObject.Find("/ball");
            ball2 = GameObject.Find("/ball2");
            ball3 = GameObject.Find("/ball3");
            nurse = GameObject.Find("/WayPoint/nurse");
            nurse2 = GameObject.Find("/WayPoint/nurse2");
            nurse3 = GameObject.Find("/WayPoint/nurse3");
            nurse4 = GameObject.Find("/WayPoint/nurse4");
            dropPositionY = 0;
            // main must be found here before setupNPC is called on this instance, since setupNPC
            // reads main for setupHair and armBands.
            main = GameObject.Find("/Main").GetComponent<Main>();
            inPool = isMobile = false;
            mainCamera = Camera.main;
            cameraTransform = mainCamera.transform;
            useLOD = 0;
            isBus = false;
            // Held item, drag, goal and teacher indices start at -1 rather than 0, while counters
            // such as shoes and kickCombo start at 0.
            isItemHave = isItemHave2 = -1;
            isDrag = isDrag2 = -1;
            isGoal = true;
            goalNo = -1;
            goal = null;
            isGround = isJump = false;
            shoes = 0;
            zombieKillCount = 0;
            nekoMimi = 0;
            headphone = 0;
            kickCombo = 0;
            targetedTeacher = -1;
            cafeOrder = string.Empty;
            cafeState = 0;
            sitType = 0;
            sleep = false;
            kasa = null;

            // Effect prefabs are loaded from Resources by name once per instance and kept for
            // later spawning.
            BloodEffect = (GameObject)Resources.Load("Eff_Blood_1");
            SmokeEffect2 = (GameObject)Resources.Load("HeartEffect");
            MuzzleFlash = (GameObject)Resources.Load("GunFire");
            audioSource = GetComponent<AudioSource>();
            PhysicsBody = GetComponent<Rigidbody>();
            controller = GetComponent<CharacterController>();
            // The player and types 45 and 47 get restoreRagDoll before the agent is fetched; the
            // player gets it once more after HUD binding.
            if (CharNo == playerNo || type == 45 || type == 47)
            {
                restoreRagDoll(CharNo, true, true);
            }

            path = new NavMeshPath();
            agent = GetComponent<NavMeshAgent>();
            index = 0;

            // The player block always rebinds its references, unlike the lazy lookups in setupNPC.
            // Movement comes from the CharacterController, and the NavMeshAgent is disabled at the
            // end of the block.
            if (CharNo == playerNo)
            {

                if (GreetingMarker == null)
                {
                    GreetingMarker = FindDeep(Main.CharacterObjects[playerNo], "writing_implements01_pen");
                }
                if (LessonStartMarker == null)
                {
                    LessonStartMarker = FindDeep(Main.CharacterObjects[playerNo], "chalk01_white");
                }

                if (GreetingMarker && GreetingMarker.active)
                {
                    GreetingMarker.SetActive(false);
                }
                if (LessonStartMarker && LessonStartMarker.active)
                {
                    LessonStartMarker.SetActive(false);
                }

                // Models 2 and 3 have no skinned renderer to bind. Otherwise sex picks the same
                // two meshes that setupNPC uses.
                if (model == 2 || model == 3)
                {
                    skinRender = null;
                }
                else if (sex == 0)
                {
                    skinRender = FindDeep(gameObject, "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
                }
                else
                {
                    skinRender = FindDeep(gameObject, "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
                }
                lineRenderer = GetComponent<LineRenderer>();
                lineRenderer.enabled = true;
                lineRenderer.SetWidth(0.01f, 0.01f);
                // Models 0 and 1 use the Head/Spine/Hips bone names on this object. Other models
                // use the FindDeep2 names on Main.CharacterObjects[playerNo].
                if (model <= 1)
                {
                    playerHead = FindDeep(gameObject, "Head");
                    playerTorso = FindDeep(gameObject, "Spine");
                    playerHipmaster = FindDeep(gameObject, "Hips");
                    playerRightHand = FindDeep(gameObject, "RightHand");
                    playerLeftHand = FindDeep(gameObject, "LeftHand");
                }
                else
                {
                    playerHead = FindDeep2(Main.CharacterObjects[playerNo], "Head_M");
                    playerTorso = FindDeep2(Main.CharacterObjects[playerNo], "Spine1_M");
                    playerHipmaster = FindDeep2(Main.CharacterObjects[playerNo], "Root_M");
                    playerRightHand = FindDeep2(Main.CharacterObjects[playerNo], "Wrist_R");
                    playerLeftHand = FindDeep2(Main.CharacterObjects[playerNo], "Wrist_L");
                }

                Baloon = FindDeep(gameObject, "characterUI");
                Fukidasi = FindDeep(Baloon, "FukidasiImage");
                FukidasiImage = FindDeep(gameObject, "FukidasiImage").GetComponent<SpriteRenderer>();
                SmileImage = FindDeep(gameObject, "SmileImage").GetComponent<SpriteRenderer>();
                SmileTransform = FindDeep(gameObject, "SmileImage").transform;
                NamidaImage = FindDeep(gameObject, "NamidaImage").GetComponent<SpriteRenderer>();
                NamidaTransform = FindDeep(gameObject, "NamidaImage").transform;
                WarnImage = FindDeep(gameObject, "WarnImage").GetComponent<SpriteRenderer>();
                WarnTransform = FindDeep(gameObject, "WarnImage").transform;
                fukidasi = FindDeep(gameObject, "FukidasiText").GetComponent<TextMesh>();
                StatusText = FindDeep(gameObject, "StatusText").GetComponent<TextMesh>();
                StatusTextOutline = FindDeep(gameObject, "StatusTextOutline").GetComponent<TextMesh>();
                heart = FindDeep(Main.CharacterObjects[playerNo], "HeartParticle").GetComponent<ParticleSystem>();
                UpdateStatusName();
                fukidasi.text = string.Empty;
                // A chained assignment hides all four indicator sprites in one statement.
                FukidasiImage.enabled = NamidaImage.enabled = SmileImage.enabled = WarnImage.enabled = false;
                Fukidasi.SetActive(false);
                Baloon.SetActive(true);
                // The balloon starts 0.25 above the head and 0.25 along the facing direction. With
                // the head at (0, 1.5, 0) and facing +z, it sits at (0, 1.75, 0.25).
                Baloon.transform.position = playerHead.transform.position + Vector3.up * 0.25f + transform.forward * 0.25f;
                // Transform.Find also matches inactive children, so the mirror camera is found
                // even if it is inactive; it is then switched off.
                mirrorCamera = GameObject.Find("School/Toilet").transform.Find("MirrorCamera").gameObject;
                mirrorCamera.SetActive(false);
                controller.enabled = true;

                // Sex 0 uses a locker numbered playerNo + 1, so playerNo 0 maps to locker1. Every
                // other sex uses Menslockers/locker1.
                if (sex == 0)
                {
                    myLocker = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (playerNo + 1));
                }
                else
                {
                    myLocker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker1");
                }
                gunTarget = GameObject.Find("GunTarget").transform;
                playerRightHandSetJoint();
                // The array has ten slots, but only the first five are filled here; the rest stay
                // null.
                mobiles = new GameObject[10];
                mobiles[0] = GameObject.Find("/Mobiles/mountine_bike2");
                mobiles[1] = GameObject.Find("/Mobiles/Vespa");
                mobiles[2] = GameObject.Find("/Mobiles/yacht");
                mobiles[3] = GameObject.Find("/Mobiles/Jeep");
                mobiles[4] = GameObject.Find("/Mobiles/Heli");
                RIK = FindDeep(gameObject, "RIK").transform;
                LIK = FindDeep(gameObject, "LIK").transform;
                // The Game canvas is switched on first because GameObject.Find cannot locate
                // children of an inactive object. Once the lookups below are done, it is hidden
                // again if the top menu is showing.
                SetActive(Main.canvas, "Game", true);
                crosshair = GameObject.Find("/Canvas/Game/crosshair").GetComponent<Image>();
                crosshair.enabled = false;
                crosshair2 = GameObject.Find("/Canvas/Game/crosshair2").GetComponent<Image>();
                crosshair2.enabled = false;
                Text = GameObject.Find("/Canvas/Game/Text").GetComponent<Text>();
                PanelImage = GameObject.Find("/Canvas/Game/Panel").GetComponent<Image>();
                PanelImage.enabled = false;
                ActionText = GameObject.Find("/Canvas/Game/ActionText").GetComponent<Text>();
                ActionText1 = GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>();
                ActionText2 = GameObject.Find("/Canvas/Game/ActionText (2)").GetComponent<Text>();
                ActionStatic = GameObject.Find("/Canvas/Game/ActionStatic").GetComponent<Text>();
                StatusText2 = GameObject.Find("/Canvas/Game/StatusText2").GetComponent<Text>();
                gameMessage = GameObject.Find("/Canvas/Game/Message").GetComponent<Text>();
                // Clears every HUD text so no leftover message is shown at start.
                Text.text = string.Empty;
                showActionText(string.Empty);
                showActionText1(string.Empty);
                showActionText2(string.Empty);
                showActionStatic(string.Empty);
                showMessage(string.Empty);
                messageWindow = false;
                if (Main.isTopMenu)
                {
                    SetActive(Main.canvas, "Game", false);
                }
                restoreRagDoll(CharNo, true, true);
                if (controller)
                {
                    controller.enabled = true;
                }
                // The player is moved by the CharacterController, so its NavMeshAgent is kept off.
                if (agent)
                {
                    agent.enabled = false;
                }

            }

            // Characters below type 50 get a reputation array of at least 70 entries. An existing
            // array that is already long enough is kept with its values; a null or shorter one is
            // replaced with a zeroed array of 70.
            if (type < 50)
            {
                if (reputation == null || reputation.Length < 70)
                {
                    reputation = new float[70];
                    for (int i = 0; i < reputation.Length; i++)
                    {
                        reputation[i] = 0;
                    }
                }
            }

            emotion = 0;
            talkingNo = -1;
            nowMurder = nowSwing = false;
            deadNo = murderNo = reportNo = -1;
            // Timers start at zero except timer3, which starts at 5. timer2 is a random integer
            // from 10 to 29, since the integer Random.Range excludes its upper bound, and it is
            // zeroed for CharNo 0 to 3.
            pointTimer = ballonTalkTimer = talkTimer = mesTimer = kissTimer = ztimer = timer4 = 0;
            timer3 = 5f;
            timer2 = UnityEngine.Random.Range(10, 30);
            if (CharNo <= 3)
            {
                timer2 = 0;
            }
            timer = 0;
            // timerFast starts at a random value between 0 and 0.4, so instances do not all begin
            // with the same value.
            timerFast = UnityEngine.Random.Range(0f, 0.4f);
            skipFlag = true;
            toilet03 = GameObject.Find("School/Toilet/Toilet03");
            speechFlag = false;
            routine = null;
            showTalkText(string.Empty);
            // Jaw, eyebrow and eye bones are looked up only for types below 45.
            if (type < 45)
            {
                jaw = FindDeep(gameObject, "jaw");
                mayuLeft = FindDeep(gameObject, "eyebrow_b_Left");
                mayuRight = FindDeep(gameObject, "eyebrow_b_Right");
                eyeLeft = FindDeep(gameObject, "eye_Right");
                eyeRight = FindDeep(gameObject, "eye_Left");
            }
            drink = GameObject.Find("/SCHOOL_ALL/RESTAURANT/cold");
            drink2 = GameObject.Find("/SCHOOL_ALL/RESTAURANT/cold2");
            drink3 = GameObject.Find("/SCHOOL_ALL/RESTAURANT/cold3");
            shop = GameObject.Find("/School/shop2");
            shakeCount = 0;
            stackPoint = 0;
            // The state stack holds 80 entries and starts empty at stackPoint 0.
            stateStack = new stateInfo[80];
            personalSpace();
            // The initial state is set by type. Types 40, 41 and 45 go to freetime, 47 to
            // cafeMaid, isGirl3B to zombie2 and 50 or more to zombie, each followed by newGoal.
            // isGirl3B is tested before the 50-or-more case, so it always gets zombie2. Other
            // types keep whatever state they already hold.
            if (type == 40)
            {
                state = (int)CharacterState.freetime;
                newGoal();
            }
            else if (type == 41)
            {
                state = (int)CharacterState.freetime;
                newGoal();
            }
            else if (type == 47)
            {
                state = (int)CharacterState.cafeMaid;
                newGoal();
            }
            else if (type == 45)
            {
                state = (int)CharacterState.freetime;
                newGoal();
            }
            else if (type == (int)CType.isGirl3B)
            {
                if (anim)
                {
                    anim.SetBool("Zombie", true);
                }
                state = (int)CharacterState.zombie2;
                newGoal();
            }
            else if (type >= 50)
            {
                if (anim)
                {
                    anim.SetBool("Zombie", true);
                }
                state = (int)CharacterState.zombie;
                newGoal();
            }
            // Both held item references are cleared after the initial goal has been chosen.
            holdItem = null;
            holdItem2 = null;
            // Placed last so a dead character ends Start inert whatever the type branch above did.
            // It stops every coroutine started so far on this MonoBehaviour and disables the
            // animator, agent and controller.
            if (isDead)
            {
                StopAllCoroutines();
                if (anim)
                {
                    anim.enabled = false;
                }
                if (agent)
                {
                    agent.enabled = false;
                }
                if (controller)
                {
                    controller.enabled = false;
                }
                return;
            }
        }
    }
}
