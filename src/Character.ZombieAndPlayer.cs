/*
 * Runs the behaviour coroutines and the update routine for a character. stateZombie and
 * stateZombie2 loop forever: each picks the nearest eligible human with GetNearestHuman, writes
 * goalNo or goalPos, calls calcPath, then polls the shared isGoal/isGoal2 flags and the target's
 * distance to decide when to run ZombieAttack or choose a new goal. stateBlood and stateNoBlood
 * turn a struck character into a ragdoll pushed along the hit direction, after a scream and a tear
 * mark played by EmotionMarkMoving. Player refreshes the HUD text, umbrella, mirror camera, ground
 * test and vehicle parenting, and when Main.Auto is off it also applies hunger, swimming and
 * footstep sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Yandere;

namespace Yandere
{
    public partial class Character
    {
        /// <summary>
        /// Endless zombie loop timed with WaitForSeconds, so it pauses whenever Time.timeScale is
        /// zero. It stands still for 4 s, chases or wanders, then repeats: run until isGoal is set
        /// or an attack ends, stop for 4 s, pick a new goal.
        /// </summary>
        public IEnumerator stateZombie()
        {
            // Setting isGoal before the first wait keeps the character from walking toward an old
            // goal during the 4 s pause.
            isGoal = true;
            speed = 0;
            
            yield return new WaitForSeconds(4);

            // Speed multiplier grows with main.day in steps. For example, day 7 gives 1.3, so a
            // chase speed of Random.Range(0.6, 0.8) becomes 0.78 to 1.04; days 0 and 1 keep 1.0.
            float zomSpeedbase = 1f;
            if (main.day >= 12)      
            {
                zomSpeedbase *= 1.9f;
            }
            else if (main.day >= 10)
            {
                zomSpeedbase *= 1.7f;
            }
            else if (main.day >= 8)
            {
                zomSpeedbase *= 1.5f;
            }
            else if (main.day >= 6)
            {
                zomSpeedbase *= 1.3f;
            }
            else if (main.day >= 4)
            {
                zomSpeedbase *= 1.2f;
            }
            else if (main.day >= 2)
            {
                zomSpeedbase *= 1.1f;
            }

            //一番近い人
            int no = -1;
            // GetNearestHuman returns -1 when there is no candidate; every later use of no checks
            // for -1 before indexing Main.Characters.
            no = GetNearestHuman();
            //スーツの般
            if (no != -1 && Main.Characters[no].type == 45)
            {
                // Characters of type 45 and 47 are never chased; they are dropped here and again
                // at each retarget.
                no = -1;
            }
            //デスペ
            if (no != -1 && Main.Characters[no].type == 47)
            {
                no = -1;
            }
            if (no != -1)
            {
                // Only types 51 and above show the groan text; every zombie plays the sound.
                if (type >= 51)
                {
                    if (Main.English)
                    {
                        showTalkText("Uuuuunnnngg");
                    }
                    else
                    {
                        showTalkText("がおー");
                    }
                }
                playSound(main.SoundEffect22);
                lookTarget = no;
                this.LookAtTarget(no);
                // lookWeight is reset to 0 when the target is set.
                lookWeight = 0f;
                // Clearing goal and setting goalNo makes calcPath route to the character at that
                // index, not to a fixed point.
                goal = null;
                goalNo = no;
                speed = UnityEngine.Random.Range(0.6f, 0.8f) * zomSpeedbase;
                //ゾンビサーチャーコース
                if (type == 51 && clubNo >= 1 && clubNo <= 2)
                {
                    // Type 51 with clubNo 1 or 2 gets 10% more speed, e.g. 0.8 × 1.3 × 1.1 =
                    // 1.144.
                    speed *= 1.1f;
                }
            }
            else
            {
                // With no target the text is cleared and the zombie wanders to a point from
                // getZombieNextPos(10) at half the base speed.
                showTalkText("");

                goalNo = -1;
                goal = null;
                goalPos = getZombieNextPos(10);
                speed = 0.5f * zomSpeedbase;
            }

            // calcPath sets length; 0 means no route was found, so the next block falls back to a
            // wandering goal.
            calcPath();
            //逃げ道がないとき
            if (length == 0)
            {
                showTalkText("");

                goalNo = -1;
                goal = null;
                goalPos = getZombieNextPos(10);
                speed = 0.5f * zomSpeedbase;
                calcPath();
            }
            // Both arrival flags must be cleared after the new path, or the inner loop below would
            // end at once.
            isGoal = isGoal2 = false;


            // Retarget countdown. The inner loop removes 0.1 every 0.2 s wait, so 6 lasts 60
            // passes, about 12 s, before a forced retarget.
            float timer = 6;
            //到着するまで　
            while (true)
            {
                // The outer loop runs once per arrival: wait, chase until isGoal, stop, then
                // choose the next goal.
                yield return new WaitForSeconds(0.2f);
                // Each pass first tests for an attack, then counts down the timer and checks
                // whether the target is still valid.
                while (!isGoal)
                {
                    // The attack check needs a target below type 50 within 0.5 units; the break
                    // then leads to the stop and reselect code below the inner loop.
                    yield return new WaitForSeconds(0.2f);
                    //ゾンビ攻撃
                    if (no >= 0 && Main.Characters[no].type < 50
                        && Vector3.Distance(transform.position, Main.CharacterObjects[no].transform.position) < 0.5f)  
                    {
                        // The chase waits here until the ZombieAttack coroutine has finished.
                        yield return StartCoroutine(ZombieAttack(no));
                        break;
                    }

                    timer -= 0.1f;
                    // A retarget happens when the timer runs out, when the target has become type
                    // 50 or above, or when it is dead.
                    if (timer <= 0 || (no >= 0 && Main.Characters[no].type >= 50)
                        || (no >= 0 && Main.Characters[no].isDead))
                    {
                        // The timer is reset first, so each retarget check starts another 12 s
                        // window whatever the outcome.
                        timer = 6f;
                        //一番近い人            
                        int no2 = GetNearestHuman();
                        //スーツの般
                        if (no2 != -1 && Main.Characters[no2].type == 45)
                        {
                            no2 = -1;
                        }
                        //デスペ
                        if (no2 != -1 && Main.Characters[no2].type == 47)
                        {
                            no2 = -1;
                        }
                        //見えている
                        if (no2 != -1 && !lookable(no2, 15))
                        {
                            // Unlike the first choice, a retarget also needs lookable(no2, 15) to
                            // pass; an unseen human is treated as none.
                            no2 = -1;
                        }
                        // Keeping the same target (no == no2) skips the pause and the sound and
                        // leaves the current path in place.
                        if (no2 != -1 && no != no2)
                        {
                            no = no2;                       
                            this.LookAtTarget(no);
                            lookTarget = no;
                            lookWeight = 0f;
                            // Speed 0 and the 2 s wait make the zombie stop and face the new
                            // target before the chase starts.
                            speed = 0;

                            yield return new WaitForSeconds(2f);

                            if (type >= 51)
                            {
                                if (Main.English)
                                {
                                    showTalkText("Uuuuunnnngg");
                                }
                                else
                                {
                                    showTalkText("がおー");
                                }
                            }
                            // The chase speed is drawn again at each switch, so successive chases
                            // can differ within the 0.6 to 0.8 range.
                            speed = UnityEngine.Random.Range(0.6f,0.8f) * zomSpeedbase;
                            if (type == 51 && clubNo >= 1 && clubNo <= 2)
                            {
                                speed *= 1.1f;
                            }
                            playSound(main.SoundEffect22);


                            goal = null;
                            goalNo = no;
                            calcPath();

                            // An unreachable new target is dropped (no = -1) so the attack check
                            // stops following it, and the zombie wanders instead.
                            if (length == 0)
                            {
                                no = -1;
                                speed = 0.5f * zomSpeedbase;
                                goalNo = -1;
                                goal = null;
                                goalPos = getZombieNextPos(10);
                                calcPath();
                            }

                        }
                        else
                        {
                            // No visible target: the zombie wanders again. Only types 51 and above
                            // clear their text here.
                            if (type >= 51)
                            {
                                showTalkText("");
                            }
                            no = -1;
                            speed = 0.5f * zomSpeedbase;
                            goalNo = -1;
                            goal = null;
                            goalPos = getZombieNextPos(10);
                            calcPath();
                        }
                        // Clearing the arrival flags after calcPath keeps the inner loop running
                        // toward the new goal.
                        isGoal = isGoal2 = false;
                    }
                }
                //ゴールに到着したら停止する
                showTalkText("");

                // This code runs after arrival or after an attack: stop, wait 4 s, then choose
                // again using the same filters as a retarget.
                speed = 0;
                yield return new WaitForSeconds(4);

                //一番近い人
                no = GetNearestHuman();
                //スーツの般
                if (no != -1 && Main.Characters[no].type == 45)
                {
                    no = -1;
                }
                //デスペ
                if (no != -1 && Main.Characters[no].type == 47)
                {
                    no = -1;
                }
                //見えている
                if (no != -1 && !lookable(no, 15))
                {
                    no = -1;
                }


                // As in the first pass, the target is chased at a random speed, or the zombie
                // wanders if none is left.
                if (no != -1)
                {
                    if (type >= 51)
                    {
                        if (Main.English)
                        {
                            showTalkText("Uuuuunnnngg");
                        }
                        else
                        {
                            showTalkText("がおー");
                        }
                    }
                    speed = UnityEngine.Random.Range(0.6f, 0.8f) * zomSpeedbase;
                    
                    if (type == 51 && clubNo >= 1 && clubNo <= 2)
                    {
                        speed *= 1.1f;
                    }

                    playSound(main.SoundEffect22);


                    goal = null;
                    goalNo = no;
                    calcPath();
                    //逃げ道がないとき
                    if (length == 0)
                    {
                        speed = 0.5f * zomSpeedbase;
                        goal = null;
                        goalPos = getZombieNextPos(10);
                        goalNo = -1;
                        calcPath();
                    }
                }
                else
                {
                    speed = 0.5f * zomSpeedbase;
                    goal = null;
                    goalPos = getZombieNextPos(10);
                    goalNo = -1;
                    calcPath();
                }
                // The flags are cleared last so the next inner loop waits for this new goal.
                isGoal = isGoal2 = false;
            }
        }

        /// <summary>
        /// Zombie loop polled every frame with its own timer. Pauses use Main.speed4 and speeds are
        /// fixed: 2.5 when chasing, 1.3 when wandering; zomSpeedbase stays 1 here.
        /// </summary>
        public IEnumerator stateZombie2()
        {
            int no = -1;

            float zomSpeedbase = 1f;

            
            // Checks run every 0.4 s of Time.deltaTime, not every frame; arrival is still tested
            // every frame below.
            float timer = 0.4f;
            //到着するまで　
            while (true)
            {
                yield return null;         
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    timer = 0.4f;
                    //ゾンビ攻撃
                    if (no != -1 && Main.Characters[no].type < 50 && Vector3.Distance(transform.position, Main.CharacterObjects[no].transform.position) < 0.5f)  
                    {
                        // isGoal is set before and after the attack so the arrival code in the
                        // same pass takes the wander branch, because no is reset to -1.
                        isGoal = true;
                        yield return StartCoroutine(ZombieAttack(no));
                        no = -1;
                        speed = 0;
                        isGoal = true;
                    }

                    //一番近い人            
                    int no2 = GetNearestHuman();

                    //対象がゾンビならやめる
                    if (no2 != -1 && Main.Characters[no2].type >= 50)
                    {
                        no2 = -1;
                    }
                    //スーツの般
                    if (no2 != -1 && Main.Characters[no2].type == 45)
                    {
                        no2 = -1;
                    }
                    //デスペ
                    if (no2 != -1 && Main.Characters[no2].type == 47)
                    {
                        no2 = -1;
                    }
                    //見えている
                    if (no2 != -1 && !lookable(no2, 15))
                    {
                        no2 = -1;
                    }

                    //追っていた人が死んだかゾンビになった
                    if (no != -1 && (Main.Characters[no].isDead || Main.Characters[no].type >= 50))
                    {
                        no = -1;
                    }

                    // Switching target pauses for Range(1, 3) / Main.speed4 seconds, e.g. 1 to 1.5
                    // s when speed4 is 2, then routes to the character with speed 2.5.
                    if (no2 != -1 && no != no2)
                    {
                        speed = 0;
                        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f)/Main.speed4);
                        no = no2;
                        goal = null;
                        goalNo = no;
                        isGoal = isGoal2 = false;
                        calcPath();

                        speed = 2.5f * zomSpeedbase;
                        playSound(main.SoundEffect22);
                    }
                }
                //ゴールに到着したら
                if (isGoal || isGoal2)
                {
                    // Arrival with no target: stand for Range(2, 6) / Main.speed4 seconds, then
                    // walk to a point from getZombieNextPos(10) at 1.3.
                    if (no == -1)
                    {
                        speed = 0;
                        yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 6f)/Main.speed4);
                        goal = null;
                        goalNo = -1;
                        goalPos = getZombieNextPos(10);
                        isGoal = isGoal2 = false;
                        calcPath();
                        speed = 1.3f * zomSpeedbase;
                    }
                    else
                    {
                        // Arrival while chasing means the target has moved on; the path is rebuilt
                        // toward the character's current position without waiting.
                        goal = null;
                        goalNo = no;
                        isGoal = isGoal2 = false;
                        calcPath();
                        speed = 2.5f * zomSpeedbase;
                    }
                }

            }
        }

        /// <summary>
        /// Death sequence with blood. After delay/4 the scream and tear mark play, after delay more
        /// the text is cleared, then the character becomes a ragdoll and gets a push; two Blood
        /// prefabs follow if Main.BloodOk.
        /// </summary>
        IEnumerator stateBlood(Vector3 forward, float attackpower, float delay)
        {
            // emotion falls by 100 on every call, with no lower bound in this method.
            emotion -= 100;
            yield return new WaitForSeconds(delay / 4f);
            // Types isGirl3 and isGirl3B get no scream and no tear mark.
            if (type != (int)CType.isGirl3 && type != (int)CType.isGirl3B)
            {
                if (Main.English)
                {
                    showTalkText("Ahhhhhhhh!");
                }
                else
                {
                    showTalkText("あああああああ\nああああああああ");
                }

                StartCoroutine(EmotionMarkMoving("Namida", -1));
            }
            
            yield return new WaitForSeconds(delay);
            if (type != (int)CType.isGirl3 && type != (int)CType.isGirl3B)
            {
                showTalkText("");
            }
            
            // Clearing goal and the index fields stops navigation and any murder or dead-body
            // tracking held by this character.
            isGoal = true;
            goal = null;
            goalNo = -1;
            murderNo = -1;
            deadNo = -1;

            ItemDrop();
            ItemDrop2();


            // The controller, animator and nav agent are turned off before restoreRagDoll so they
            // do not fight the ragdoll physics.
            if (controller && controller.enabled)
            {
                controller.enabled = false;
            }
            if (anim && anim.enabled)
            {
                anim.enabled = false;
            }

            if (agent.enabled)
            {
                // The agent is stopped and its position and rotation updates turned off before
                // disabling it, so it no longer moves the transform.
                agent.Stop();
                agent.updatePosition = false;
                agent.updateRotation = false;
                agent.enabled = false;
            }
            
            restoreRagDoll(CharNo, false, false);
            // A 0.1 s wait after restoreRagDoll comes before the force is applied to the hip and
            // torso rigidbodies.
            yield return new WaitForSeconds(0.1f);
            
            //生成位置が悪い場合にエラー


            //シミュレーション用start
            if (playerHipmaster.GetComponent<Rigidbody>())
            {
                // VelocityChange ignores mass. For example, forward (0, 0, 1) and attackpower 4
                // give a change of (0, 2, 4): forward by the power, up by half of it.
                playerHipmaster.GetComponent<Rigidbody>().
                    AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.VelocityChange);
            }
            if (playerTorso.GetComponent<Rigidbody>())
            {
                playerTorso.GetComponent<Rigidbody>().
                    AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.VelocityChange);
            }
            
            //シミュレーション用end    
            yield return new WaitForSeconds(1);

            //血のプレファップ生成
            if (Main.BloodOk)
            {
                // Each blood pool waits 1 + 1/Main.speed4 seconds, e.g. 1.5 s at speed4 2, and is
                // placed at the hip, so it follows where the body has slid.
                yield return new WaitForSeconds(1+1f/Main.speed4);
                Instantiate(Resources.Load("Blood"), playerHipmaster.transform.position, transform.rotation);
                yield return new WaitForSeconds(1 + 1f / Main.speed4);
                Instantiate(Resources.Load("Blood"), playerHipmaster.transform.position, transform.rotation);
            }

        }
        /// <summary>
        /// Same sequence as stateBlood without the blood prefabs. Only isGirl3 is skipped for the
        /// scream, and the rigidbodies are used without a null check.
        /// </summary>
        IEnumerator stateNoBlood(Vector3 forward, float attackpower, float delay)
        {
            emotion -= 100;
            yield return new WaitForSeconds(delay / 4f);
            if (type != (int)CType.isGirl3)
            {
                if (Main.English)
                {
                    showTalkText("Ahhhhhhhh!");
                }
                else
                {
                    showTalkText("ああああああ\nあああああああああ");
                }
                StartCoroutine(EmotionMarkMoving("Namida", -1));
            }
            
            yield return new WaitForSeconds(delay);
            if (type != (int)CType.isGirl3)
            {
                showTalkText("");
            }
            isGoal = true;
            goal = null;
            goalNo = -1;
            murderNo = -1;
            deadNo = -1;

            ItemDrop();
            ItemDrop2();


            if (controller && controller.enabled)
            {
                controller.enabled = false;
            }
            if (anim && anim.enabled)
            {
                anim.enabled = false;
            }

            if (agent.enabled)
            {
                agent.Stop();
                agent.updatePosition = false;
                agent.updateRotation = false;
                agent.enabled = false;
            }

            restoreRagDoll(CharNo, false, false);
            yield return new WaitForSeconds(0.1f);

            //シミュレーション用start
            playerHipmaster.GetComponent<Rigidbody>().
                    AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.VelocityChange);
            
            playerTorso.GetComponent<Rigidbody>().
                AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.VelocityChange);
            
            //シミュレーション用end    
            yield return new WaitForSeconds(1);

        }
        //画像動き
        IEnumerator EmotionMarkMoving(string name, int no)
        {
            // Zombies (type 50 and above), and characters without all three mark images, show no
            // marks.
            if (type >= 50 || SmileImage == null || NamidaImage == null || WarnImage == null)
            {
                yield break;
            }
            //コンフリクトあつかい
            if (name == "Smile" && SmileImage.enabled
                || name == "Namida" && NamidaImage.enabled
                || name == "Warn" && WarnImage.enabled)
            {
                yield break;
            }
            
            // Only one mark is shown at a time: all three are turned off before the chosen one is
            // turned on.
            SmileImage.enabled = false;
            NamidaImage.enabled = false;
            WarnImage.enabled = false;
            Transform rec;
            if (name == "Smile")
            {
                SmileImage.enabled = true;
                rec = SmileImage.transform;
            }
            else if  (name == "Namida")
            {
                NamidaImage.enabled = true;
                rec = NamidaImage.transform;
            }
            else
            {
                WarnImage.enabled = true;
                rec = WarnImage.transform;
            }

            // The starting local position is saved; each bounce ends by putting the mark back
            // there.
            Vector3 pos = rec.localPosition;

            // Seven bounces of 10 frames up and 10 down, 140 frames in total. i/frames only
            // reaches 0.9, so the peak is just short of 2 units up.
            float frames = 10;
            for (int j = 0; j < 7; j++)
            {
                //上昇
                for (int i = 0; i < frames; i++)
                {
                    // The mark's object can be destroyed while the animation runs; the null check
                    // ends the coroutine instead of using a missing transform.
                    if (rec == null)
                    {
                        yield break;
                    }
                    rec.localPosition = Vector3.Slerp(pos, pos + Vector3.up * 2f, i / frames);
                    yield return null;
                }
                //下降
                for (int i = 0; i < frames; i++)
                {
                    if (rec == null)
                    {
                        yield break;
                    }
                    rec.localPosition = Vector3.Slerp(pos + Vector3.up * 2f, pos, i / frames);
                    yield return null;
                }
                rec.localPosition = pos;
            }

            
            // After the bounces every mark is hidden; Smile and Namida also reset the face, Warn
            // leaves it as it is.
            SmileImage.enabled = false;
            NamidaImage.enabled = false;
            WarnImage.enabled = false;
            if (name != "Warn")
            {
                NormalFace();
            }
            // After 5 s any conversation still running is ended by stopTaklingEachOther.
            yield return new WaitForSeconds(5);
            if (isCommunicate)
            {
                stopTaklingEachOther();
            }            
        }
        /// <summary>
        /// Update routine for the character. The slow checks run only when timerFast has reached
        /// zero; ground, vehicle and movement checks run on every call.
        /// </summary>
        void Player()
        {
            // Hair renderers that were turned off elsewhere are turned back on here on every call.
            if (myHair && !myHair.enabled)
            {
                myHair.enabled = true;
            }
            if (myHair2 && !myHair2.enabled)
            {
                myHair2.enabled = true;
            }

            if (!isAimWeapon())
            {
                // Passing two zero vectors clears the aiming line when no weapon is aimed.
                gunLine(Vector3.zero, Vector3.zero);
            }

            
            BaloonUpdate();
            // On game over only GameOver runs; the HUD and movement code below is skipped.
            if (Main.isGameOver)
            {
                GameOver();
                return;
            }

            // The four action texts are blanked on every call, so any code that wants them shown
            // must set them again each frame.
            showActionText("");
            showActionText1("");
            showActionText2("");
            showActionStatic("");

            // The slow block runs once timerFast reaches zero. This method only resets it to 0.3
            // when Main.Auto is off.
            if (timerFast <= 0)
            {
                if (!Main.Auto)
                {
                    timerFast = 0.3f;
                }


                //ミラー
                UpdateStatusName();
                float distMirror = Vector3.Distance(transform.position, toilet03.transform.position);
                // The mirror camera is on within 7 units of toilet03 and off beyond; at exactly 7
                // it keeps its current state.
                if (distMirror < 7)
                {
                    if (!mirrorCamera.active)
                    {
                        mirrorCamera.SetActive(true);
                    }
                }
                else if (distMirror > 7)
                {
                    if (mirrorCamera.active)
                    {
                        mirrorCamera.SetActive(false);
                    }
                }
                //傘判定
                if (!isMobile && !isSki && type != 45 && type < 50 && main.whether == 1 && kasa == null
                    && (sex == 0 && cosNo != 3 || sex == 1 && cosNo != 1)
                    && holdItem == null && !isSki && !Physics.Raycast(transform.position, Vector3.up, out hit, 30, 1))
                {
                    // Sex 1 or types 1 to 3 get the Umbrella prefab, all others Umbrella2; both
                    // are made children of the torso.
                    if (sex == 1 || type >= 1 && type <= 3)
                    { 
                        kasa = Instantiate(Resources.Load("Umbrella"), playerTorso.transform) as GameObject;
                    }
                    else
                    {
                        kasa = Instantiate(Resources.Load("Umbrella2"), playerTorso.transform) as GameObject;
                    }
                    // Removing "(Clone)" lets the check below compare the collider name with the
                    // plain prefab name.
                    kasa.name = kasa.name.Replace("(Clone)", "");
                    // Model 2 and above use a different hand offset and rotation for the umbrella.
                    if (model >= 2)
                    {
                        kasa.transform.localPosition = new Vector3(-0.68f, 0.162f, 0.162f);
                        kasa.transform.localRotation = Quaternion.Euler(-178f, 90f, -5.7f);
                    }
                    else
                    {
                        kasa.transform.localPosition = new Vector3(-0.13f, 0.774f, 0.296f);
                        kasa.transform.localRotation = Quaternion.Euler(-90f, 0f, 68.454f);
                    }

                    if (Main.RainInner != null)
                    {
                        Main.RainInner.Play();
                    }
                }
                //天気変更
                else if (main.whether == 1 && kasa != null
                    && Physics.Raycast(transform.position, Vector3.up, out hit, 10, 1))
                {
                    // In rain, an upward hit within 10 units on something other than the umbrella
                    // removes it.
                    if (hit.collider.name != "Umbrella")
                    {
                        Destroy(kasa);
                    }
                }
                else if (main.whether == 0 && kasa != null)  
                {
                    // The umbrella is removed once whether is 0.
                    Destroy(kasa);
                }
                //傘判定終了

                if (isMobile || isSki)
                {
                    // The umbrella is also removed while isMobile or isSki is set, whatever the
                    // weather.
                    if (kasa != null)
                    {
                        Destroy(kasa);
                    }
                }

                informationUpdate();                

                if (type == 0)
                {
                    // Only type 0 updates the nearest visible character and the zombie mode check.
                    lookableNearestNo = GetNearestAll();

                    ZombieModeCheck();

                    string altString = "";
                    if (isJump)
                    {
                        if (Main.English)
                        {
                            // Altitude is the y position with one decimal, e.g. y 12.34 shows "
                            // Altitude12.3m".
                            altString = " Altitude" + (1 * transform.position.y).ToString("0.0") + "m";
                        }
                        else
                        {
                            altString = " 高度" + (1f * transform.position.y).ToString("0.0") + "m";
                        }
                    }

                    if (isMobile)
                    {
                        
                        // With mobileNo 4 the altitude is read from the root transform instead of
                        // this transform.
                        if (mobileNo == 4)
                        {
                            if (Main.English)
                            {
                                altString = " Alt." + (1 * transform.root.position.y).ToString("0.0") + "m";
                            }
                            else
                            {
                                altString = " 高度" + (1f * transform.root.position.y).ToString("0.0") + "m";
                            }
                        }
                        
                        // Displayed speed is 10 × speed, e.g. speed 2.5 shows "SPEED25.0km/h".
                        altString = altString + " SPEED" + (10 * speed).ToString("0.0") + "km/h";
                    }
                    if (isSki)
                    {
                        // Ski speed is 3 × the rigidbody speed, e.g. 10 m/s shows "SPEED30.0km/h".
                        altString = altString + " SPEED" + (10 * skiRb.velocity.magnitude * 0.3f).ToString("0.0") + "km/h";
                    }

                    if (Main.Spanish)
                    {
                        if (isAimWeapon())
                        {
                            // Index 0 (AVGEval) is passed but not used in this format. Money is
                            // shown in hundredths, e.g. money 12345 shows $123.5.
                            StatusText2.text = string.Format("Arma{1}/{2} HP{4:f1} ${3:f1} ",
                                AVGEval, reload, magazine, money / 100f,hp)
                        + altString;
                        }
                        else
                        {
                            StatusText2.text = string.Format("HP{2:f1} ${1:f1} Eval{0:f1}",
                            AVGEval, money / 100f, hp) + altString;
                        }
                    }
                    else if (Main.English)
                    {
                        if (isAimWeapon())
                        {
                            StatusText2.text = string.Format("Gun{1}/{2} HP{4:f1} ${3:f1} ",
                                AVGEval, reload, magazine, money / 100f,hp)
                        + altString;
                        }
                        else
                        {
                            StatusText2.text = string.Format("HP{2:f1} ${1:f1} Eval{0:f1}",
                            AVGEval, money / 100f, hp) + altString;
                        }
                    }
                    else
                    {

                        if (isAimWeapon())
                        {
                            
                            // The Japanese format shows the whole money value, not divided by 100,
                            // and includes AVGEval.
                            StatusText2.text = string.Format("残弾{1}/{2} HP{4:f1} {3}円 評判{0:f1}",
                                AVGEval, reload, magazine, money, hp)
                        + altString;
                        }
                        else
                        {
                            StatusText2.text = string.Format("HP{2:f1} {1}円 評判{0:f1}",
                            AVGEval, money, hp) + altString;
                        }
                    }

                    if (Main.VrMode == 1)
                    {
                        // In VR mode 1 the status text is cleared after being built.
                        StatusText2.text = string.Empty;
                    }
                   
                }
                else if (type == 51)
                {
                    // For type 51 the speech bubble is hidden and cleared, and the status shows
                    // emotion, HP out of hpMax, and hunger.
                    if (Fukidasi.active)
                    {
                        fukidasi.text = string.Empty;
                        Fukidasi.SetActive(false);
                    }

                    if (Main.Spanish)
                    {
                        StatusText2.text =
                        string.Format("Emotion{2:f1} HP{1:f0}/{3:f0} Hambre{0:f0} ",
                        hungry, hp, emotion, hpMax);
                    }
                    else if (Main.English)
                    {
                        StatusText2.text =
                        string.Format("Emotion{2:f1} HP{1:f0}/{3:f0} Hungry{0:f0} ",
                        hungry, hp, emotion, hpMax);
                    }
                    else
                    {
                        StatusText2.text =
                        string.Format("感情{2:f1} HP{1:f0}/{3:f0} 空腹{0:f0} ",
                        hungry, hp, emotion, hpMax);
                    }

                }
            }
            // isGround starts false on each call and is set by the controller, by a y of -1.5 or
            // lower, or by a downward hit within 0.1.
            isGround = false;
            if (!isMobile && !isSki)
            {
                if (controller && controller.enabled && controller.isGrounded)
                {
                    isGround = true;
                }
                if (transform.position.y <= -1.5)
                {
                    isGround = true;
                }
                // The ray puts the shadow 0.01 above the ground hit point, so it sits on the
                // surface instead of inside it.
                if (Physics.Raycast(transform.position, Vector3.down, out hit, 10, 1))
                {
                    main.shadow.transform.position = hit.point + Vector3.up * 0.01f;
                    if (hit.distance < 0.1f)
                    {
                        isGround = true;
                    }
                    // Landing on a collider named bus, goat, Shark or Tuna parents the character
                    // to it, but only when it has no parent yet.
                    if (hit.collider.name == "bus")
                    {
                        //親が無いんなら乗る
                        if (transform.parent == null)
                        {
                            isBus = true;
                            busName = hit.collider.name;
                            transform.SetParent(hit.collider.transform);
                        }
                    }
                    else if (hit.collider.name == "goat")
                    {
                        //親が無いんなら乗る
                        if (transform.parent == null)
                        {
                            isBus = true;
                            busName = hit.collider.name;
                            transform.SetParent(hit.collider.transform);
                            anim.CrossFade("Seiza", 0);
                        }
                    }
                    else if (hit.collider.name == "Shark")
                    {
                        //親が無いんなら乗る
                        if (transform.parent == null && holdItem!= hit.transform.gameObject
                            && holdItem2 != hit.transform.gameObject)
                        {
                            isBus = true;
                            busName = hit.collider.name;
                            transform.SetParent(hit.collider.transform);
                            anim.CrossFade("Seiza", 0);
                        }
                    }
                    else if (hit.collider.name == "Tuna")
                    {
                        //親が無いんなら乗る
                        if (transform.parent == null && holdItem != hit.transform.gameObject
                            && holdItem2 != hit.transform.gameObject)
                        {
                            isBus = true;
                            busName = hit.collider.name;
                            transform.SetParent(hit.collider.transform);
                            anim.CrossFade("Seiza", 0);
                        }
                    }
                    else if (isBus)
                    {
                        isBus = false;
                        transform.parent = null;
                    }
                }
                
            }
            // In Auto mode the open information window is refreshed for informationNo.
            if (Main.Auto && informationWindow && informationNo >= 0)
            {
                information(informationNo);
            }
            if(!Main.Auto)
            {
                // A frozen or talking character stops the looped footstep sound and skips all
                // movement costs below.
                if (freeze)
                {
                    main.stopSound2();
                    return;
                }
                // state is set to freetime before Player2 runs.
                state = (int)CharacterState.freetime;
                Player2();
                if (isCommunicate)
                {
                    main.stopSound2();
                    return;
                }

                
                //くたびれ
                power -= speed * Time.deltaTime * 0.3f;
                hungry += speed * Time.deltaTime * 0.05f;
                //朝飯時
                if (hungry >= 40 && main.datetime >= 39600 && main.datetime <= 43200)
                {
                    hungry += speed * Time.deltaTime * 0.05f;
                }
                //昼飯時
                if (hungry >= 40 && main.datetime >= 64800 && main.datetime <= 68400)
                {
                    hungry += speed * Time.deltaTime * 0.05f;
                }

                

                if (!isMobile && !isSki)
                {
                    // When swimming, or at y -1.2 or lower, a speed of 2 or more switches to the
                    // swim animation and is cut to 40%, e.g. 3 becomes 1.2.
                    if ((isSwim
                        || transform.position.y <= -1.2)
                        &&
                        speed >= 2f)
                    {
                        anim.SetInteger("FlyMove", 0);

                        anim.SetBool("Swim", true);
                        speed *= 0.4f;
                    }
                    else
                    {
                        // Low and slow (y -1.2 or lower, speed below 2) uses FlyMove 1 instead of
                        // swimming.
                        if (transform.position.y <= -1.2 && speed < 2f)
                        {
                            anim.SetBool("Swim", false);
                            anim.SetInteger("FlyMove", 1);
                        }
                        else
                        {
                            anim.SetBool("Swim", false);
                        }                        
                    }

                    // Main.footStep stores the current loop (0 none, 1 walk, 2 run), so a loop is
                    // only restarted when the mode changes. Walk pitch is 0.9 + speed/10, e.g. 1.1
                    // at speed 2.
                    if (speed > 0 && speed <= 2.5f && Main.footStep != 1)
                    {
                        Main.footStep = 1;
                        main.stopSound2();
                        main.audioSource2.pitch = 0.9f + speed / 10f;
                        main.playSoundLoop2(main.SoundEffect32);
                    }
                    // Run pitch is 0.4 + speed/10, e.g. 0.9 at speed 5.
                    if (speed > 2.5f && Main.footStep != 2)
                    {
                        Main.footStep = 2;
                        main.stopSound2();
                        main.audioSource2.pitch = 0.4f + speed / 10f;
                        main.playSoundLoop2(main.SoundEffect15);
                    }

                    // This runs after the start checks, so a loop started in the same call is
                    // stopped if the character is still, jumping, off the ground or swimming.
                    if (speed <= 0 || isJump || !isGround 
                        || isSwim)
                    {
                        if (Main.footStep > 0)
                        {
                            main.stopSound2();
                            Main.footStep = 0;
                        }
                    }

                    // Beyond z -200 and below y -1.5, upspeed is set to 1.
                    if (transform.position.z < -200)
                    {
                        if (transform.position.y < -1.5)
                        {
                            upspeed = 1;
                        }
                    }
                    
                }
                
            }
        }
    }
}
