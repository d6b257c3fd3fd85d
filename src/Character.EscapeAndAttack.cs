/*
 * Coroutines that make one character react to violence: fleeing a murderer or a body and passing
 * the warning on, fighting nearby characters of type 50 and up, dodging vehicles, swings or such
 * characters, chasing a murderer, investigating bodies, healing, and zombie bites that convert the
 * victim. Movement always follows one pattern: set goal, goalNo or goalPos, call calcPath, clear
 * isGoal and isGoal2, then yield until either flag turns true. Characters coordinate through
 * fields of Main.Characters entries, chiefly murderNo, deadNo, targetedTeacher and the player's
 * isDrag and isDrag2. Most exits set state to freetime and raise newGoalTanomu.
 */
using UnityEngine;
using System.Collections;
using Yandere;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Needs murderNo or deadNo to be at least 0, and the murderer wins wherever both are set.
        /// The character stops, shows a Warn mark and a Surprised animation facing the source,
        /// stares for a random number of frames, cries out, then heads for an escape point,
        /// detouring on the way to warn or report to the nearest character. On arrival, or once
        /// both indices are cleared, it returns to freetime.
        /// </summary>
        IEnumerator stateEscape()
        {
            isCrouch = false;
            stackPoint = 0;

            // Missing both indices is only logged; the routine carries on and the flee loop below
            // exits on its first pass.
            if ((murderNo < 0) && (deadNo < 0))
            {
                Debug.Log("stateEscape error");
            }

            // isGoal is held true with a zero walk speed while the character reacts, and is
            // cleared only after the escape path has been computed.
            isGoal = true;
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);
            anim.SetFloat("speed", 0);
            personalSpace();

            if (murderNo >= 0)
            {
                StartCoroutine(EmotionMarkMoving("Warn", murderNo));
            }
            else if (deadNo >= 0)
            {
                StartCoroutine(EmotionMarkMoving("Warn", deadNo));
            }

            anim.SetTrigger("Surprised");

            // Turning toward the source every frame keeps a moving murderer in view for as long as
            // Surprised plays; the body is faced only when no murderer is known.
            if (murderNo >= 0)
            {
                while (isAnime("Surprised"))
                {
                    LookAtNow(murderNo);
                    yield return null;
                }
            }

            if ((murderNo < 0) && (deadNo >= 0))
            {
                while (isAnime("Surprised"))
                {
                    LookAtNow(deadNo);
                    yield return null;
                }
            }

            // Random.Range with int arguments excludes the upper bound, so the stare lasts 20 to
            // 79 frames, counted in frames rather than seconds.
            int wait = Random.Range(20, 80);

            if (murderNo >= 0)
            {
                for (int i = 0; i < wait; i++)
                {
                    LookAtNow(murderNo);
                    yield return null;
                }
            }

            if ((murderNo < 0) && (deadNo >= 0))
            {
                for (int i = 0; i < wait; i++)
                {
                    LookAtNow(deadNo);
                    yield return null;
                }
            }

            // Main.English picks the language; in Japanese the cry also depends on sex, 0 getting
            // one line and any other value the other.
            if (Main.English)
                showTalkText("Oh, my gosh");
            else
            {
                if (sex == 0)
                    showTalkText("いやあああ");

                else
                    showTalkText("うわああああ");
            }

            // Clearing goal lets calcPath use the escape position; type 0 characters take
            // getEscapeGoalPos, every other type getEscapePos with 4.
            goal = null;

            if (type != 0) getEscapePos(4);
            else
            {
                getEscapeGoalPos();
            }

            calcPath();

            isGoal = isGoal2 = false;

            // Each pass ends with a 0.5 second wait, so the nearest-character check runs about
            // twice a second while fleeing.
            while (!isGoal && !isGoal2)
            {
                // Another routine may clear both indices, for example Heal resets the revived
                // character's murderNo; fleeing then stops.
                if ((murderNo < 0) && (deadNo < 0)) break;

                // GetNearest yields -1 when there is nobody, which both branches below test before
                // indexing.
                int no2 = GetNearest();

                // Warning detour: only while fleeing a known murderer, and only when the nearest
                // character is neither that murderer nor already fleeing one. The path is pointed
                // at that character and followed until arrival, dropped early if murderNo is
                // cleared.
                if ((no2 != -1) && (murderNo >= 0) && (no2 != murderNo) && (Main.Characters[no2].murderNo < 0))
                {
                    goal = Main.CharacterObjects[no2];
                    calcPath();
                    isGoal = isGoal2 = false;

                    while (!isGoal && !isGoal2)
                    {
                        yield return null;

                        if (murderNo < 0) break;
                    }

                    // murderNo is tested again because it can be cleared during the walk.
                    if (murderNo >= 0)
                    {
                        personalSpace();
                        LookAtNow(no2);
                        anim.SetTrigger("Surprised");

                        // A type 0 listener copies murderNo and deadNo and is switched into escape
                        // itself through newGoal0, so every warned character can pass the warning
                        // on; the player gets a log line through showMessage.
                        if ((murderNo >= 0) && (Main.Characters[no2].type == 0) && (Main.Characters[no2].murderNo < 0))
                        {
                            if (Main.English)
                            {
                                showTalkText("Escape from " + getName(murderNo));
                                Main.Characters[playerNo].showMessage(getName(CharNo) + " told " + getName(no2) + " to escape.");
                            }
                            else
                            {
                                showTalkText(getName(murderNo) + "から逃げて");
                                Main.Characters[playerNo].showMessage(getName(CharNo) + "が" + getName(no2) + "に逃げるように伝えた");
                            }

                            Main.Characters[no2].murderNo = murderNo;
                            Main.Characters[no2].deadNo = deadNo;
                            Main.Characters[no2].newGoal0((int)CharacterState.escape);
                        }
                        else if ((murderNo >= 0) && (Main.Characters[no2].type >= 1) && (Main.Characters[no2].type <= 4) && (Main.Characters[no2].murderNo < 0))
                        {
                            Main.Characters[no2].report(murderNo, deadNo, CharNo);
                            if (Main.English)
                                showTalkText(getFname(no2) + "Teacher! It is serious!");
                            else
                                showTalkText(getFname(no2) + "先生！たいへんです！");

                            yield return new WaitForSeconds(4 / Main.speed4);

                            if (murderNo >= 0)
                            {
                                if (Main.English)
                                    showTalkText(getName(murderNo) + " killed.");
                                else
                                    showTalkText(getName(murderNo) + "が殺しました！");
                            }
                        }
                        else if ((murderNo >= 0) && (Main.Characters[no2].type == 45) && (Main.Characters[no2].murderNo < 0))
                        {
                            Main.Characters[no2].report(murderNo, deadNo, CharNo);

                            if (murderNo >= 0)
                            {
                                if (Main.English)
                                    showTalkText(getName(murderNo) + " killed.");
                                else
                                    showTalkText(getName(murderNo) + "が殺しました！");
                            }
                        }
                    }
                }

                // Body report: only when no murderer is known but a body is, and the nearest is an
                // isTeacher type with no murderNo or deadNo of its own. Unlike the warning walk,
                // this walk is not cut short when indices are cleared.
                if ((no2 != -1) && (deadNo >= 0) && (murderNo == -1) && isTeacher(Main.Characters[no2].type)
                    && (Main.Characters[no2].murderNo < 0) && (Main.Characters[no2].deadNo < 0))
                {
                    goal = Main.CharacterObjects[no2];
                    calcPath();
                    isGoal = isGoal2 = false;

                    while (!isGoal && !isGoal2) yield return null;

                    personalSpace();
                    LookAtNow(no2);
                    anim.SetTrigger("Surprised");
                    // murderNo is always -1 on this branch, so report receives only the body and
                    // this character as informant.
                    Main.Characters[no2].report(murderNo, deadNo, CharNo);

                    // Type 45 hears the victim's name at once; other teachers first hear a call,
                    // then the name 2 / Main.speed4 seconds later.
                    if (Main.Characters[no2].type == 45)
                    {
                        if (Main.English)
                        {
                            if (deadNo >= 0) showTalkText(getName(deadNo) + " was killed!");
                        }
                        else
                        {
                            if (deadNo >= 0) showTalkText(getName(deadNo) + "さんが\n殺されました！");
                        }
                    }
                    else
                    {
                        if (Main.English)
                        {
                            if (no2 >= 0) showTalkText(getFname(no2) + "Teacher! It's serious!");

                            yield return new WaitForSeconds(2 / Main.speed4);

                            if (deadNo >= 0) showTalkText(getName(deadNo) + " was killed");
                        }
                        else
                        {
                            if (no2 >= 0) showTalkText(getFname(no2) + "先生！たいへんです！");

                            yield return new WaitForSeconds(2 / Main.speed4);

                            if (deadNo >= 0) showTalkText(getName(deadNo) + "さんが\n殺されました！");
                        }
                    }
                }

                yield return new WaitForSeconds(0.5f);
            }

            // A last look at the murderer before handing control back to freetime.
            if (murderNo >= 0) LookAtNow(murderNo);

            state = (int)CharacterState.freetime;
            newGoalTanomu = true;
        }

        /// <summary>
        /// Fighting loop, rerun every 0.3 seconds: picks the closest living, non-exited character
        /// under 16 units whose type is 50 or more, or 51 or more when this character's type is 47,
        /// and ends when none is found. Below 5 units it retreats, from 5 to under 9 it attacks,
        /// and from 9 to 16 it walks toward the target.
        /// </summary>
        IEnumerator stateAttack()
        {
            isCrouch = false;
            anim.SetBool("Crouch", false);
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);

            // Remembers the target already being walked to so the path is not rebuilt on every 0.3
            // second pass.
            int oldTarget = -1;

            while (true)
            {
                yield return new WaitForSeconds(0.3f);
                // 999 only seeds the minimum; the 16-unit test rejects anything farther.
                float min = 999;
                targetNo = -1;

                for (int a = 0; a < Main.CharacterObjects.Count; a++)
                {
                    if (Main.CharacterObjects[a] == null) continue;

                    // Example: own type 45 meeting type 50 keeps it; own type 47 meeting type 50
                    // skips it, since 47 only considers 51 and up.
                    if (((type != 47) && (Main.Characters[a].type < 50)) || ((type == 47) && (Main.Characters[a].type < 51))) continue;
                    if (Main.Characters[a].isDead) continue;
                    if (Main.Characters[a].isExit) continue;

                    float dis = Vector3.Distance(transform.position, Main.CharacterObjects[a].transform.position);

                    if ((dis < 16) && (dis < min))
                    {
                        min = dis;
                        targetNo = a;
                    }
                }

                if (targetNo == -1) break;

                // Too close: the character retreats at speed 3.5 to getEscapePos(6), polling
                // arrival every 0.1 seconds, then rescans; only type 47 facing the player stands
                // its ground and falls through to the attack checks.
                if (min < 5)
                {
                    if ((type != 47) || (targetNo != playerNo))
                    {
                        freeze = false;
                        speed = 3.5f;
                        goal = null;
                        goalPos = getEscapePos(6);
                        goalNo = -1;
                        calcPath();
                        isGoal = isGoal2 = false;

                        while (!isGoal && !isGoal2)
                        {
                            yield return new WaitForSeconds(0.1f);
                        }

                        continue;
                    }
                }

                // Only the first matching case acts. Types below 45 with reload at 0 or less only
                // complain; type 45 fires once timer4 is below zero; types below 50 fire while
                // holding an aim weapon; type 47 uses stateHeartAttack2 only on a type 51+ target
                // it can see within 12 units.
                if (min < 9)
                {
                    freeze = false;

                    if ((type < 45) && (reload <= 0))
                    {
                        if (Main.English)
                            showTalkText("NO BULLET!\nI can't reload");
                        else
                            showTalkText("弾が無い!");
                    }
                    else if ((type == 45) && (timer4 < 0))
                    {
                        LookAtNow(targetNo);
                        // Each shot restarts the cooldown at a random 2.5 to 5 seconds; timer4 has
                        // to fall below zero again before the next.
                        timer4 = Random.Range(2.5f, 5f);
                        NPCfire(targetNo);
                    }
                    else if ((type < 50) && (holdItem != null) && isAimWeapon() && (timer4 < 0))
                    {
                        LookAtNow(targetNo);
                        timer4 = Random.Range(2.5f, 5f);
                        NPCfire(targetNo);
                    }
                    else if ((type == 47) && (timer4 < 0))
                    {
                        if ((Main.Characters[targetNo].type >= 51) && lookable(targetNo, 12f))
                        {
                            LookAtNow(targetNo);
                            timer4 = Random.Range(2.5f, 5f);
                            // Waiting on the nested coroutine pauses scanning until that attack
                            // has finished.
                            yield return StartCoroutine(stateHeartAttack2(targetNo));
                        }
                    }
                }
                else
                {
                    freeze = false;

                    // Same target as last time: the earlier path is kept and the loop just
                    // rescans.
                    if (oldTarget == targetNo) continue;

                    goal = null;
                    goalNo = targetNo;
                    calcPath();
                    isGoal = isGoal2 = false;
                    // Approach speed 2 is slower than the 3.5 used for retreat.
                    speed = 2f;
                    oldTarget = targetNo;
                }
            }

            state = (int)CharacterState.freetime;
            newGoalTanomu = true;
        }

        /// <summary>
        /// Dodge reaction to targetNo, which must already be set. The branches cover a target that
        /// is mobile, this character's own swing, and a target of type 50 or more; each picks an
        /// escape point. The loop then walks until isGoal, taking a fresh getEscapePos(6) whenever
        /// isGoal2 ends a walk, and finally looks back for 1 / Main.speed4 seconds before returning
        /// to freetime.
        /// </summary>
        IEnumerator stateEscape2()
        {
            if (targetNo < 0)
            {
                Debug.Log("escape2 target<0");
                yield break;
            }

            goal = null;
            isCrouch = false;
            stackPoint = 0;
            StartCoroutine(EmotionMarkMoving("Warn", targetNo));
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);

            if ((targetNo >= 0) && !nowSwing && Main.Characters[targetNo].isMobile)
            {
                if (Main.English)
                    showTalkText("Be careful!");
                else
                    showTalkText("あぶない");

                // Turns to look only when the mobile target is slower than 2.
                if (Main.Characters[targetNo].speed < 2) LookAtNow(targetNo);

                // Collision damage is skipped on iOS. A target with mobileNo 1 above speed 3, or
                // mobileNo 3 above speed 2, is flagged by setNowMurder, and this character takes
                // getDamage2 at its torso along the target's forward direction: 10 and 5 for
                // isTeacher types, 50 and 40 for others.
                if (!Main.iOS)
                {
                    if ((Main.Characters[targetNo].mobileNo == 1) && (Main.Characters[targetNo].speed > 3))
                    {
                        Main.Characters[targetNo].setNowMurder();

                        if (isTeacher(type))
                            getDamage2(targetNo, "Spine", playerTorso.transform.position, Main.CharacterObjects[targetNo].transform.forward, 10, 5);
                        else
                            getDamage2(targetNo, "Spine", playerTorso.transform.position, Main.CharacterObjects[targetNo].transform.forward, 50, 40);
                    }

                    if ((Main.Characters[targetNo].mobileNo == 3) && (Main.Characters[targetNo].speed > 2))
                    {
                        Main.Characters[targetNo].setNowMurder();

                        if (isTeacher(type))
                            getDamage2(targetNo, "Spine", playerTorso.transform.position, Main.CharacterObjects[targetNo].transform.forward, 10, 5);
                        else
                            getDamage2(targetNo, "Spine", playerTorso.transform.position, Main.CharacterObjects[targetNo].transform.forward, 50, 40);
                    }
                }

                goalPos = getEscapePos(3);
            }
            else if (nowSwing)
            {
                LookAtNow(targetNo);

                if (Main.English)
                    showTalkText("Be careful!");
                else
                    showTalkText("あぶない");

                // freeze holds the character for 3 / Main.speed4 seconds before it turns to flee.
                freeze = true;

                yield return new WaitForSeconds(3 / Main.speed4);

                freeze = false;
                goal = null;
                goalPos = getEscapePos(3);
            }
            else if (Main.Characters[targetNo].type >= 50)
            {
                LookAtNow(targetNo);

                if (Main.English)
                    showTalkText("Is that\n a Zombie?!\nRun!");
                else
                    showTalkText("ゾンビだー");

                freeze = true;

                yield return new WaitForSeconds(1 / Main.speed4);

                freeze = false;
                goal = null;
                // goalNo is cleared as well as goal so the path uses the escape position; type 0
                // uses getEscapeGoalPos instead of getEscapePos(5).
                goalNo = -1;

                if (type != 0)
                {
                    goalPos = getEscapePos(5);
                }
                else
                {
                    getEscapeGoalPos();
                }
            }

            LookAtNow(targetNo);

            while (true)
            {
                calcPath();
                isGoal = isGoal2 = false;

                while (!isGoal && !isGoal2)
                {
                    yield return new WaitForSeconds(0.1f);
                }

                // isGoal means the escape point was reached; isGoal2 instead leads to another
                // escape point and a new path.
                if (isGoal) break;

                if (isGoal2)
                {
                    goal = null;
                    goalNo = -1;
                    goalPos = getEscapePos(6);
                }
            }

            LookAtNow(targetNo);
            yield return new WaitForSeconds(1 / Main.speed4);
            state = (int)CharacterState.freetime;
            newGoalTanomu = true;
        }

        /// <summary>
        /// Chase of murderNo, which must be at least 0. The character stops, shouts, waits 3 /
        /// Main.speed4 seconds, then keeps pathing to the murderer until within 0.7 units, leaving
        /// early if murderNo is cleared, the state changes or this character dies. Type 45 chasers
        /// shoot on a cooldown or detour to heal a type 45 body. A caught non-player goes to
        /// freetime; catching the player sets Main.isGameOver.
        /// </summary>
        IEnumerator stateGotoCapture()
        {
            stackPoint = 0;

            if (murderNo < 0)
            {
                state = (int)CharacterState.freetime;
                newGoalTanomu = true;

                yield break;
            }

            isCrouch = false;
            anim.SetBool("Crouch", false);
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);

            this.LookAtTarget(murderNo);

            main.safeTimer = 240f;

            if (type == 45)
            {
                if (Main.English)
                    showTalkText("Stop!");
                else
                    showTalkText("止まりなさい");
            }
            else
            {
                if (Main.English)
                    showTalkText("Stop right there." + getLname(murderNo));
                else
                    showTalkText("待てこらー\n" + getLname(murderNo));
            }

            isGoal = true;
            anim.SetFloat("speed", 0);
            personalSpace();

            yield return new WaitForSeconds(3 / Main.speed4);

            // The murderer may have been cleared during the pause, for instance by Heal, so it is
            // checked before chasing.
            if (murderNo < 0)
            {
                showTalkText("");
                state = (int)CharacterState.freetime;
                newGoalTanomu = true;
                yield break;
            }

            AngryFace();
            this.LookAtTarget(murderNo);
            LookAtNow(murderNo);

            isGoal = isGoal2 = false;

            // The loop itself only stops on death; the other exits are the breaks at its end.
            while (!isDead)
            {
                // After a walk ended by isGoal2, waits 3 / Main.speed4 seconds before trying a new
                // path.
                if (isGoal2)
                {
                    yield return new WaitForSeconds(3 / Main.speed4);
                }

                goal = null;
                goalNo = murderNo;
                calcPath();
                isGoal = isGoal2 = false;
                yield return null;

                while (!isGoal && !isGoal2)
                {
                    yield return null;

                    // These exits only leave the per-frame wait; the same three tests are repeated
                    // after it to leave the chase.
                    if (state != (int)CharacterState.gotoCapture) break;

                    if (murderNo < 0) break;

                    if (getDistance(murderNo) < 0.7f) break;

                    if (type == 45)
                    {
                        // Fires when timer4 is at or below zero and the murderer is visible within
                        // 20 units: Fire animation now, SakuraFire 0.5 seconds later through
                        // Invoke, next shot after a random 3 to 6 seconds.
                        if ((timer4 <= 0) && ((type == 45) && lookable(murderNo, 20)))
                        {
                            timer4 = Random.Range(3, 6f);
                            LookAtNow(murderNo);
                            anim.SetTrigger("Fire");
                            Invoke("SakuraFire", 0.5f);
                        }
                        else
                        {
                            // Otherwise looks for a visible type 45 body within 10 units that
                            // nobody has claimed (targetedTeacher -1) and walks to where it lies,
                            // stopping if its entry becomes null.
                            int no2 = GetNearestHumanDead();

                            if ((no2 != -1) && (Main.Characters[no2].type == 45) && (Main.Characters[no2].targetedTeacher == -1) && lookable(no2, 10))
                            {
                                StartCoroutine(EmotionMarkMoving("Warn", deadNo));
                                goal = null;
                                goalNo = -1;
                                goalPos = Main.CharacterObjects[no2].transform.position;
                                calcPath();
                                isGoal = isGoal2 = false;

                                while (!isGoal && !isGoal2 && !isDead)
                                {
                                    if (Main.Characters[no2] == null) break;

                                    yield return null;
                                }

                                // A missing body gets float.MaxValue so the 3-unit test below
                                // fails.
                                float dist = (Main.Characters[no2] != null) ? Vector3.Distance(transform.position, Main.Characters[no2].transform.position) : float.MaxValue;

                                if (isGoal && (Main.Characters[no2] != null) && (dist < 3))
                                {
                                    // Another character may have claimed the body during the walk;
                                    // this one then steps back, and the break leaves the per-frame
                                    // wait so the chase resumes.
                                    if (Main.Characters[no2].targetedTeacher != -1)
                                    {
                                        if (Main.English)
                                            showTalkText("I'll Leave it\n to you");
                                        else
                                            showTalkText("まかせる");

                                        break;
                                    }

                                    // Claiming with CharNo makes others defer through their own
                                    // targetedTeacher checks.
                                    Main.Characters[no2].targetedTeacher = CharNo;

                                    // A body the player drags in either slot is released first and
                                    // that slot reset to -1.
                                    if (Main.Characters[playerNo].isDrag == no2)
                                    {
                                        Main.Characters[playerNo].dragDisConnect(Main.Characters[playerNo].isDrag);
                                        Main.Characters[playerNo].isDrag = -1;
                                    }
                                    else if (Main.Characters[playerNo].isDrag2 == no2)
                                    {
                                        Main.Characters[playerNo].dragDisConnect(Main.Characters[playerNo].isDrag2);
                                        Main.Characters[playerNo].isDrag2 = -1;
                                    }

                                    isCrouch = true;
                                    anim.SetBool("Crouch", true);
                                    personalSpace();
                                    LookAtNow(no2);

                                    yield return new WaitForSeconds(2 / Main.speed4);

                                    if (Main.English)
                                        showTalkText("I heal " + getName(no2));
                                    else
                                        showTalkText(getName(no2) + "を治療しました");

                                    yield return new WaitForSeconds(1 / Main.speed4);

                                    yield return StartCoroutine(Heal(no2));

                                    yield return new WaitForSeconds(1 / Main.speed4);

                                    isCrouch = false;
                                    anim.SetBool("Crouch", false);
                                }

                                // After the detour the path is pointed back at the murderer.
                                goal = null;
                                goalNo = murderNo;
                                calcPath();
                            }
                        }
                    }
                }

                if (state != (int)CharacterState.gotoCapture) break;

                if (murderNo < 0) break;

                if (getDistance(murderNo) < 0.7f) break;
            }

            // Ended without a catch: clear the speech and return to freetime.
            if ((murderNo < 0) || (state != (int)CharacterState.gotoCapture))
            {
                showTalkText("");
                state = (int)CharacterState.freetime;
                newGoalTanomu = true;
                yield break;
            }

            // A caught non-player murderer drops to freetime with a new goal and apologises; this
            // character also returns to freetime.
            if (murderNo != playerNo)
            {
                Main.Characters[murderNo].state = (int)CharacterState.freetime;
                Main.Characters[murderNo].newGoal();
                Main.Characters[murderNo].showTalkText("Sorry");
                showTalkText("");
                state = (int)CharacterState.freetime;
                newGoalTanomu = true;
                yield break;
            }
            else
            {
                // Catching the player: the first catcher, while Main.isGameOver is still false,
                // plays the sound, gains 50 emotion and stops at getEscapePos(1); later catchers
                // gain 10 and stop at getEscapePos(1.5). isGameOver is set after the test, so only
                // one character takes the first branch.
                if (!Main.isGameOver)
                {
                    if (Main.English)
                        showTalkText("I got you!");
                    else
                        showTalkText("捕まえたあ");

                    main.playBGM(main.SoundEffect21);
                    emotion += 50;
                    goal = null;
                    goalPos = getEscapePos(1);
                }
                else
                {
                    if (Main.English)
                        showTalkText("I got you too!");
                    else
                        showTalkText("私も捕まえた");

                    emotion += 10;
                    goal = null;
                    goalPos = getEscapePos(1.5f);
                }

                Main.isGameOver = true;
                calcPath();
                isGoal = isGoal2 = false;

                while (!isGoal && !isGoal2)
                {
                    yield return null;
                }

                personalSpace();
                LookAtNow(murderNo);
                lookTarget = murderNo;
                this.LookAtTarget(murderNo);

                // Crouches only if it stopped within 2 units of the player; this path ends without
                // returning to freetime.
                if (getDistance(murderNo) < 2)
                {
                    isCrouch = true;
                    anim.SetBool("Crouch", true);
                }
            }
        }

        /// <summary>
        /// Investigation of body deadNo, run only while no murderer is known. After a 3 /
        /// Main.speed4 second pause the character walks to where the body lay, and any visible
        /// human body within 15 units diverts it: it crouches, announces the death, claims the
        /// body, frees it from the player's drag, then heals or buries it. At most one body is
        /// handled, and once the walk starts every exit clears deadNo and murderNo and returns to
        /// freetime.
        /// </summary>
        IEnumerator stateGotoAccident()
        {
            stackPoint = 0;

            if ((murderNo >= 0) || (deadNo < 0))
            {
                state = (int)CharacterState.freetime;
                newGoalTanomu = true;
                yield break;
            }

            isCrouch = false;
            anim.SetBool("Crouch", false);
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);

            isGoal = true;
            anim.SetFloat("speed", 0);
            personalSpace();

            yield return new WaitForSeconds(3 / Main.speed4);

            goal = null;

            // deadNo is checked again after the pause, against the list's bounds and a destroyed
            // object.
            if ((deadNo < 0) || (deadNo >= Main.CharacterObjects.Count) || (Main.CharacterObjects[deadNo] == null))
            {
                state = (int)CharacterState.freetime;
                newGoalTanomu = true;
                yield break;
            }

            goalPos = Main.CharacterObjects[deadNo].transform.position;
            goalNo = -1;
            calcPath();
            isGoal = isGoal2 = false;

            // This walk ignores isGoal2 and ends only on arrival, death, or a break below.
            while (!isGoal && !isDead)
            {
                yield return null;

                if (deadNo < 0) break;
                if (Main.Characters[deadNo] == null) break;
                if (Main.Characters[deadNo].isExit) break;

                int no2 = GetNearestHumanDead();

                if ((no2 != -1) && lookable(no2, 15))
                {
                    // Types 3 and below leave type 45 bodies alone, and also defer to a body
                    // already claimed.
                    if ((type <= 3) && (Main.Characters[no2].type == 45)) break;

                    if ((Main.Characters[no2].targetedTeacher != -1) && (type <= 3))
                    {
                        if (Main.English)
                            showTalkText("I'll Leave it\n to you");
                        else
                            showTalkText("まかせる");

                        break;
                    }

                    StartCoroutine(EmotionMarkMoving("Warn", deadNo));
                    goal = null;
                    goalNo = no2;
                    calcPath();
                    isGoal = isGoal2 = false;

                    while (!isGoal && !isGoal2 && !isDead)
                    {
                        if (Main.Characters[no2] == null) break;

                        yield return null;
                    }

                    // Gives up if isGoal2 ended the walk, the body vanished, or the character
                    // stopped more than 3 units away.
                    if (isGoal2) break;

                    if (Main.Characters[no2] == null) break;

                    float dist = Vector3.Distance(transform.position, Main.Characters[no2].transform.position);

                    if (dist > 3) break;

                    isCrouch = true;
                    anim.SetBool("Crouch", true);
                    personalSpace();
                    LookAtNow(no2);

                    yield return new WaitForSeconds(5 / Main.speed4);

                    // The claim is checked again after the 5 / Main.speed4 second crouch, since
                    // another character may have claimed the body meanwhile.
                    if ((Main.Characters[no2].targetedTeacher != -1) && (type <= 3))
                    {
                        if (Main.English)
                            showTalkText("I'll Leave it\n to you");
                        else
                            showTalkText("まかせる");

                        isCrouch = false;
                        anim.SetBool("Crouch", false);
                        break;
                    }

                    if (Main.English)
                        showTalkText("Oh My Gosh\n" + getName(no2) + " is Dead!\n");
                    else
                        showTalkText(getName(no2) + "さんが\n死んでる");

                    // The claim is taken only now, after the death has been announced.
                    Main.Characters[no2].targetedTeacher = CharNo;

                    yield return new WaitForSeconds(5 / Main.speed4);

                    if (Main.Characters[playerNo].isDrag == no2)
                    {
                        Main.Characters[playerNo].dragDisConnect(Main.Characters[playerNo].isDrag);
                        Main.Characters[playerNo].isDrag = -1;
                    }
                    else if (Main.Characters[playerNo].isDrag2 == no2)
                    {
                        Main.Characters[playerNo].dragDisConnect(Main.Characters[playerNo].isDrag2);
                        Main.Characters[playerNo].isDrag2 = -1;
                    }

                    // The character registered as Main.nurseNo heals any body; others heal only
                    // type 45 and 47 bodies.
                    if ((Main.nurseNo == CharNo) || (Main.Characters[no2].type == 45) || (Main.Characters[no2].type == 47))
                    {
                        if (Main.English)
                            showTalkText("I heal " + getName(no2));
                        else
                            showTalkText(getName(no2) + "を\n治療しました");

                        yield return new WaitForSeconds(1 / Main.speed4);

                        yield return StartCoroutine(Heal(no2));
                    }
                    else
                    {
                        // The body may have been healed during the waits; a living body is left
                        // alone.
                        if (Main.Characters[no2] == null) break;
                        if (!Main.Characters[no2].isDead) break;

                        // Defers to a claimer whose type is 4.
                        if ((Main.Characters[no2].targetedTeacher != -1) && (Main.Characters[Main.Characters[no2].targetedTeacher].type == 4))
                        {
                            if (Main.English)
                                showTalkText("I'll Leave it\n to you");
                            else
                                showTalkText("まかせる");

                            isCrouch = false;
                            anim.SetBool("Crouch", false);
                            break;
                        }

                        // Burial needs a skinRender. After 6 / Main.speed4 seconds the claim is
                        // cleared, skinRender and any myHair, myHair2, myMegane and armBand
                        // renderers are disabled, and isExit is set, which stateAttack's scan and
                        // this routine's walk both honour.
                        if (Main.Characters[no2].skinRender)
                        {
                            if (Main.English)
                                showTalkText("I buried the body.");
                            else
                                showTalkText("死体は\n埋葬しました");

                            yield return new WaitForSeconds(6 / Main.speed4);

                            Main.Characters[no2].targetedTeacher = -1;
                            Main.Characters[no2].skinRender.enabled = false;

                            if (Main.Characters[no2].myHair) Main.Characters[no2].myHair.enabled = false;
                            if (Main.Characters[no2].myHair2) Main.Characters[no2].myHair2.enabled = false;
                            if (Main.Characters[no2].myMegane) Main.Characters[no2].myMegane.enabled = false;
                            if (Main.Characters[no2].armBand) Main.Characters[no2].armBand.enabled = false;

                            Main.Characters[no2].isExit = true;
                        }
                    }

                    // Whatever happened above, one body ends the search.
                    break;
                }
            }

            NormalFace();

            isCrouch = false;
            anim.SetBool("Crouch", false);
            deadNo = -1;
            murderNo = -1;
            state = (int)CharacterState.freetime;
            newGoalTanomu = true;
        }

        /// <summary>
        /// Revives no2 if it is dead, otherwise does nothing. The revived one speaks when this
        /// character's type is below 50; hair is rebuilt through main.setupHair except for types
        /// 45, 47, isGirl3 and isGirl3B. Oxygen goes to 100 and hp to hpMax. If the player drags it
        /// through isDrag, it is sent to freetime, moved to isDrag2, and the routine returns before
        /// isExit, targetedTeacher, the ragdoll and murderNo are reset.
        /// </summary>
        IEnumerator Heal(int no2)
        {
            if (!Main.Characters[no2].isDead) yield break;

            if (type < 50)
            {
                if (Main.English)
                    Main.Characters[no2].showTalkText("I'm alive \nonce again!");
                else
                    Main.Characters[no2].showTalkText("生き返った");
            }

            if ((type != 45) && (type != 47) && (type != (int)CType.isGirl3) && (type != (int)CType.isGirl3B))
            {
                main.setupHair(no2, Main.Characters[no2].hairNo, Main.Characters[no2].rev, Main.Characters[no2].hairColor, Main.Characters[no2].eyeColor, Main.Characters[no2].megane, Main.Characters[no2].cosNo);
            }

            Main.Characters[no2].oxygen = 100;
            Main.Characters[no2].hp = Main.Characters[no2].hpMax;
            Main.Characters[no2].isDead = false;

            if (Main.Characters[playerNo].isDrag == no2)
            {
                Main.Characters[no2].state = (int)CharacterState.freetime;
                Main.Characters[no2].newGoal();
                Main.Characters[playerNo].isDrag2 = no2;
                Main.Characters[playerNo].isDrag = -1;
                yield break;
            }

            Main.Characters[no2].isExit = false;
            Main.Characters[no2].targetedTeacher = -1;
            Main.Characters[no2].restoreRagDoll(no2, true, true);
            Main.Characters[no2].murderNo = -1;
        }

        /// <summary>
        /// Death sound for no2: a victim of type 50 or more makes this character play SoundEffect6;
        /// otherwise a victim with sex 0 plays SoundEffect4 or SoundEffect5 with equal odds (0 to
        /// 499 out of 0 to 999), any other victim SoundEffect29.
        /// </summary>
        void killedVoice(int no2)
        {
            if (Main.Characters[no2].type >= 50)
            {
                playSound(main.SoundEffect6);
                return;
            }

            if (Main.Characters[no2].sex == 0)
            {
                if (Random.Range(0, 1000) < 500)
                    Main.Characters[no2].playSound(main.SoundEffect4);
                else
                    Main.Characters[no2].playSound(main.SoundEffect5);
            }
            else
            {
                Main.Characters[no2].playSound(main.SoundEffect29);
            }
        }

        /// <summary>
        /// Bite and conversion of no2, done only within 2.3 units. Both freeze while this character
        /// snaps onto the victim and plays ZomAttack; 2 seconds later, unless this attacker has
        /// died, it kills the victim, eats for a while and revives it as a zombie through
        /// makeZombie. The navmesh agent is switched on first if it was off.
        /// </summary>
        IEnumerator ZombieAttack(int no2)
        {
            if (!agent.enabled)
            {
                agent.enabled = true;
                agent.updatePosition = true;
            }

            float dis = Vector3.Distance(Main.CharacterObjects[no2].transform.position, transform.position);

            if (dis > 2.3f) yield break;

            Main.Characters[no2].freeze = true;
            freeze = true;
            emotion += 10f;
            LookAtNow(no2);
            transform.position = Main.CharacterObjects[no2].transform.position;
            clearMurderNo(no2);
            killedVoice(no2);
            Main.Characters[no2].splash("Spine");
            anim.SetTrigger("ZomAttack");

            while (isAnime("ZomAttack"))
            {
                LookAtNow(no2);
                yield return null;
            }

            yield return new WaitForSeconds(2);

            // An attacker that died during the wait releases the victim and stops.
            if (isDead)
            {
                Main.Characters[no2].freeze = false;
                yield break;
            }

            Main.Characters[no2].splash("Spine");
            Main.Characters[no2].kill(transform.forward, 0, 0.5f);

            // The player is not left dead: isDead and Main.isGameOver are reset right after kill
            // so the player can be converted instead.
            if (no2 == playerNo)
            {
                Main.Characters[no2].isDead = false;
                Main.isGameOver = false;
            }

            transform.position = Main.CharacterObjects[no2].transform.position;
            LookAtNow(no2);
            Main.Characters[no2].splash("Spine");

            if (type >= 51)
            {
                if (Main.English)
                    showTalkText("Om nom nom nom");
                else
                    showTalkText("むしゃむしゃ");
            }

            if (!Main.iOS) playSound(main.SoundEffect16);

            anim.SetBool("Zombie", true);
            anim.SetBool("ZomEat", true);
            anim.SetBool("ZomWalk", false);

            // Hunger halves at the start of eating and is zeroed at the end.
            hungry *= 0.5f;

            // Eating lasts 1 + 3 / Main.speed4 seconds when the player is the attacker and 1 + 4 /
            // Main.speed4 otherwise: 4 and 5 seconds at speed4 = 1.
            if (CharNo == playerNo) yield return new WaitForSeconds(1 + 3 / Main.speed4);
            else yield return new WaitForSeconds(1 + 4 / Main.speed4);

            anim.SetBool("Zombie", true);
            anim.SetBool("ZomEat", false);
            anim.SetBool("ZomWalk", false);
            showTalkText("");
            hungry = 0;

            // The victim is revived and its ragdoll restored; after 0.5 seconds a player victim
            // gets its CharacterController back, then makeZombie converts it.
            Main.Characters[no2].isDead = false;
            Main.Characters[no2].restoreRagDoll(no2, true, true);
            yield return new WaitForSeconds(0.5f);
            if (no2 == playerNo) Main.Characters[no2].controller.enabled = true;
            makeZombie(no2);
            freeze = false;
        }

        /// <summary>
        /// Turns no2 into a zombie unless its type is already 50 or more: clears aim, sit, crouch
        /// and APPREHENDED flags, sets Zombie, and maps type 45 to 52, 47 to 53 and anything else
        /// to 51. Hunger is set to 100 and urine to 0.
        /// </summary>
        void makeZombie(int no2)
        {
            if (Main.Characters[no2].type >= 50) return;
            if (no2 == playerNo) clearMurderNo(playerNo);
            Main.Characters[no2].anim.SetBool("Aim", false);
            Main.Characters[no2].anim.SetBool("AimP", false);
            Main.Characters[no2].anim.SetBool("SitDown", false);
            Main.Characters[no2].anim.SetBool("SitDown2", false);
            Main.Characters[no2].isCrouch = false;
            Main.Characters[no2].anim.SetBool("Crouch", false);
            Main.Characters[no2].anim.SetBool("APPREHENDED", false);
            Main.Characters[no2].anim.SetFloat("speed", 0);
            Main.Characters[no2].anim.SetBool("Zombie", true);

            if (Main.Characters[no2].type == 45) Main.Characters[no2].type = 52;
            else if (Main.Characters[no2].type == 47) Main.Characters[no2].type = 53;
            else Main.Characters[no2].type = 51;

            Main.Characters[no2].hungry = 100;
            Main.Characters[no2].urine = 0;
            Main.Characters[no2].UpdateStatusName();
            Main.Characters[no2].showTalkText("");

            // The victim gets the zombie state and a new goal unless this attacker is the player
            // with Main.Auto off; it is unfrozen only if it is not dead.
            if ((CharNo != playerNo) || (Main.Auto))
            {
                Main.Characters[no2].state = (int)CharacterState.zombie;
                Main.Characters[no2].goal = null;
                Main.Characters[no2].newGoal();
            }

            if (!Main.Characters[no2].isDead) Main.Characters[no2].freeze = false;
        }
    }
}
