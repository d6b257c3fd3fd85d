/*
 * Handles the player character's input and context actions on each call, using Time.deltaTime for
 * vehicle gravity. An early section always runs: movement, aim cleanup, flight, the lover
 * hand-hold flag, the heart effect and riding a vehicle. After that come the modal windows (item
 * menu, locker, conversation, message window). Then a long chain of proximity checks runs in which
 * the first matching context shows its prompt and usually returns, so the order of the blocks
 * decides which action wins. Several values are shared across the blocks: holdItem is kept in step
 * with isItemHave, and holdItem2 with isItemHave2. timer4 serves as an action cooldown, and
 * PanelImage is enabled whenever a window is open.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;


namespace Yandere {
    public partial class Character : MonoBehaviour {

        /// <summary>
        /// Nearly every branch ends with return, so one call handles at most one prompt or action.
        /// Any new interaction must go at the point in the chain where it should win over the
        /// checks that come after it.
        /// </summary>
        void Player2() {
            // During game over nothing else runs, not even PlayerControl, so the character neither
            // moves nor reacts to buttons.
            if (Main.isGameOver) {
                return;
            }
            // Movement is processed before any window or prompt logic, so the character is still
            // driven by PlayerControl while menus are open or a conversation is shown.
            PlayerControl();
            // clearMurderNo is called for this character on every pass for as long as
            // main.isZombie stays set, not just once when that mode begins.
            if (main.isZombie) {
                clearMurderNo(CharNo);
            }
            // informationNo is -1 when no one is selected; the close paths further down set it
            // back to -1 together with clearing informationWindow.
            if (informationWindow && informationNo >= 0) {
                information(informationNo);
            }
            // Aiming cannot be combined with crouching, riding or flying: if any of these is true,
            // or the held item no longer counts as an aim weapon, the aim pose is dropped.
            if (Main.isGunUse) {
                if (!isAimWeapon() || isCrouch || isMobile || isJump) {
                    AimWeaponOff();
                }
            }

            // Zombie-type characters (type 50 and above) cannot start flight in this method, but
            // if isJump is already set they are pulled down with upspeed -2 and the falling
            // animation (FlyMove 2) until isGround ends the jump.
            if (isJump && type >= 50) {
                if (isGround) {
                    isJump = false;
                    anim.SetInteger("FlyMove", 0);
                } else {
                    upspeed = -2f;
                    anim.SetInteger("FlyMove", 2);
                }
            }

            float dist;
            // A zombie-type player only gets the attack prompt, and the method returns at the end
            // of this block whatever happens, so none of the human interactions below are
            // reachable for it.
            if (type >= 50) {
                //Zombie
                int n = GetNearestHuman();
                // targetDist stays 0 when GetNearestHuman returns -1, and the test below requires
                // a value above 0, so with no human present no prompt appears.
                float targetDist = 0f;
                if (n != -1) {
                    targetDist = Vector3.Distance(transform.position, Main.CharacterObjects[n].transform.position);
                }
                // The target must be strictly between 0 and 0.7 units away, and the prompt is
                // hidden while ZomAttack is playing, so one attack cannot be restarted in the
                // middle of itself.
                if (n != -1 && targetDist > 0f && targetDist < 0.7f && !isAnime("ZomAttack")) {
                    showActionText("(X)Attack");
                    // timer4 acts as the cooldown: an action fires only when timer4 is at or below
                    // 0, and firing sets it, here to 2, which blocks further attacks until it has
                    // come back down.
                    if (timer4 <= 0f && main.buttonX()) {
                        timer4 = 2f;
                        // The blood effect is placed at the victim's torso before the ZombieAttack
                        // coroutine starts, so it shows on the same frame as the button press.
                        main.getBloodFlush(Main.Characters[n].playerTorso.transform.position, Main.CharacterObjects[n]);
                        StartCoroutine(ZombieAttack(n));
                    }
                }
                return;
            }

            // The default vertical speed is -2 (falling) on every pass; the jump block below
            // raises it to 2 only while R is held, so letting go makes the character sink again.
            upspeed = -2f;

            //---- Jump -------------
            if (!isMobile && isJump && !isSki) {
                // While flying, holding R climbs (FlyMove 1). When R is released and there is no
                // stick input, the character lands if grounded or otherwise shows the falling
                // pose; with stick input the animation state is left as it was.
                if (main.buttonRdown()) {
                    anim.SetInteger("FlyMove", 1);
                    upspeed = 2f;
                } else {
                    if (AimX == 0f && AimY == 0f) {
                        if (isGround) {
                            isJump = false;
                            anim.SetInteger("FlyMove", 0);
                        } else {
                            anim.SetInteger("FlyMove", 2);
                        }
                    }
                }
            }

            //=======================================
            // Lover Shake
            if (CharNo == playerNo && lover >= 0) {
                // The flag is re-evaluated on every pass: it is true only for the player with a
                // lover standing within 0.6 units and false in every other case, so it drops as
                // soon as the two move apart.
                float loversDistance = Vector3.Distance(transform.position, Main.CharacterObjects[lover].transform.position);
                if (loversDistance <= 0.6f) {
                    isHandShake = true;
                } else {
                    isHandShake = false;
                }
            } else {
                isHandShake = false;
            }

            // isHeartMoving makes sure heart.Play runs once on entering range rather than every
            // frame. At exactly 4 units neither the start nor the stop condition holds, so the
            // effect keeps its current state.
            if (!isHeartMoving && LoveMax >= 100f && LoveMaxNo >= 0 && getDistance(LoveMaxNo) < 4f && heart) {
                heart.Play();
                isHeartMoving = true;
            }
            // Moving more than 4 units from LoveMaxNo stops the effect, while the LoveMax and
            // LoveMaxNo conditions still hold; the block below covers the case where those
            // conditions are lost.
            if (isHeartMoving && LoveMax >= 100f && LoveMaxNo >= 0 && getDistance(LoveMaxNo) > 4f && heart) {
                heart.Stop();
                isHeartMoving = false;
            }
            // Losing the full-love condition or entering zombie mode stops the effect; if heart is
            // missing, isHeartMoving is left true because the reset sits inside the null check.
            if (isHeartMoving) {
                if (LoveMax < 100f || LoveMaxNo < 0 || main.isZombie) {
                    if (heart) {
                        heart.Stop();
                        isHeartMoving = false;
                    }
                }
            }

            //=======================================
            // Mobile
            if (Mobile != null && MobileCC != null) {
                // For vehicle types 0, 1 and 3, a constant downward step of 1 unit per second is
                // applied, and an extra 2 per second is added while the vehicle is not grounded.
                // isGround is only ever set to true in these blocks, never cleared.
                if (mobileNo <= 1 || mobileNo == 3) {
                    MobileCC.Move(-Vector3.up * Time.deltaTime * 1f);
                    if (MobileCC.isGrounded) {
                        isGround = true;
                    }
                    // The raycast looks up to 10 units downward against layer mask 1, which is
                    // Unity's Default layer. The shadow is placed 0.01 above the hit point to
                    // avoid z-fighting, and a hit closer than 0.1 counts as grounded.
                    if (Physics.Raycast(MobileCC.transform.position, Vector3.down, out hit, 10, 1)) {
                        main.shadow.transform.position = hit.point + Vector3.up * 0.01f;
                        if (hit.distance < 0.1f) {
                            isGround = true;
                        }
                    }
                    if (!isGround) {
                        MobileCC.Move(-Vector3.up * Time.deltaTime * 2f);
                    }
                }
                // Vehicle type 4 only gets gravity when there is no stick input, so it holds its
                // height while the player steers. It also skips the constant 1-unit step that the
                // other types receive.
                if (mobileNo == 4 && AimX == 0f && AimY == 0f) {
                    if (MobileCC.isGrounded) {
                        isGround = true;
                    }
                    if (Physics.Raycast(MobileCC.transform.position, Vector3.down, out hit, 10, 1)) {
                        main.shadow.transform.position = hit.point + Vector3.up * 0.01f;
                        if (hit.distance < 0.1f) {
                            isGround = true;
                        }
                    }
                    if (!isGround) {
                        MobileCC.Move(-Vector3.up * Time.deltaTime * 2.5f);
                    }
                }
                // While riding, the method always returns at the end of this block, so none of the
                // item, conversation or proximity logic below runs until the player gets off.
                if (isMobile) {
                    bool weaponMenu = false;
                    // The weapon menu for vehicle 4 is shown everywhere except on iOS, where it
                    // needs main.Environment.playCount of at least 10; without it only the plain
                    // get-off prompt appears.
                    if (mobileNo == 4) {
                        if (!Main.iOS || main.Environment.playCount >= 10) {
                            // Weapon 0 fires on buttonXdown with a 0.3 cooldown and needs reload
                            // above 0. Weapons 1 and 2 fire on buttonX with a 1.5 cooldown and
                            // need magazine above 0. Only weapons 0 and 1 call setNowMurder. Each
                            // shot returns at once, so get-off is not handled on the same frame.
                            if (timer4 <= 0f && weaponNo == 0 && reload > 0 && main.buttonXdown()) {
                                timer4 = 0.3f;
                                setNowMurder();
                                playSound(main.SoundEffect2);
                                heliFire();
                                return;
                            } else if (timer4 <= 0f && weaponNo == 1 && magazine > 0 && main.buttonX()) {
                                timer4 = 1.5f;
                                setNowMurder();
                                playSound(main.SoundEffect2);
                                heliFire();
                                return;
                            } else if (timer4 <= 0f && weaponNo == 2 && magazine > 0 && main.buttonX()) {
                                timer4 = 1.5f;
                                playSound(main.SoundEffect2);
                                heliFire();
                                return;
                            } else {
                                // This menu branch is reached only when no shot fired this pass.
                                // It labels the currently selected weapon, which B then cycles.
                                if (weaponNo == 0) {
                                    showActionText2("(A)Get Off (B)Gun");
                                } else if (weaponNo == 1) {
                                    showActionText2("(A)Get Off (B)Rocket");
                                } else {
                                    showActionText2("(A)Get Off (B)Bomb");
                                }
                                // Each B press moves weaponNo through 0, 1 and 2; for example 2
                                // plus one gives 3, which wraps back to 0.
                                if (main.buttonB()) {
                                    weaponNo++;
                                    if (weaponNo >= 3) {
                                        weaponNo = 0;
                                    }
                                }
                                weaponMenu = true;
                            }
                        }
                    }
                    // The plain prompt covers vehicles other than type 4, and type 4 on iOS before
                    // the play-count threshold.
                    if (!weaponMenu) {
                        showActionText2("(A)Get Off");
                    }
                    // Getting off unparents the character and turns the CharacterController back
                    // on before moving it, so later movement goes through the controller again.
                    // isMobile is cleared, but mobileNo keeps its last value.
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        gameObject.transform.parent = null;
                        controller.enabled = true;
                        transform.position = Mobile.transform.position;
                        // Vehicle type 2 drops the rider 1.5 units higher than the vehicle's
                        // origin, where the other types use the origin itself.
                        if (mobileNo == 2) {
                            transform.position = Mobile.transform.position + Vector3.up * 1.5f;
                        }
                        isMobile = false;
                        anim.SetBool("SitDown", false);
                        //----- Lover -------
                        if (lover >= 0 && isDrag2 != lover) {
                            float dist1 = Vector3.Distance(gameObject.transform.position, Main.Characters[lover].transform.position);
                            if (dist1 <= 2f) {
                                Main.Characters[lover].wait = false;
                                Main.Characters[lover].freeze = false;
                                Main.Characters[lover].anim.SetBool("SitDown", false);
                                Main.Characters[lover].transform.parent = null;
                                Main.Characters[lover].transform.position = Mobile.transform.position - Mobile.transform.forward * 1.5f;
                                if (mobileNo == 2) {
                                    Main.Characters[lover].transform.position = Mobile.transform.position - Mobile.transform.forward * 1f + Vector3.up * 1f;
                                }
                                Main.Characters[lover].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                                if (Main.English) {
                                    Main.Characters[lover].showTalkText("I really feel joy");
                                } else {
                                    Main.Characters[lover].showTalkText("楽しかった");
                                }
                                Main.Characters[lover].LookAtNow(CharNo);
                            }
                        }
                        stopSound();
                    }
                    // Reached after the A check whether or not A was pressed, so riding keeps all
                    // later interactions blocked.
                    return;
                }
            }


            //-------------------------------
            if (itemWindow && isItemHave != -1) {
                // The item menu offers different actions by item kind: food or drink offers eat or
                // drink on R; any other item except "chair" offers storing it or swapping with the
                // second slot on R; a carried "chair" has no R action.
                if (isFoods(holdItem)) {
                    if (isDrink(holdItem)) {
                        if (Main.English) {
                            showActionText1("Item " + holdItem.name + "\n(B)Cancel (A)Drop (L)Throw (R)Drink");
                        } else {
                            showActionText1("Item " + holdItem.name + "\n(B)Cancel (A)落とす (L)投げる (R)飲む");

                        }
                        // Eating and drinking return before the generic R handlers further down,
                        // so food and drink are never moved to the second slot through this menu.
                        if (main.buttonR()) {
                            StartCoroutine(stateDrink());
                            itemWindow = false;
                            PanelImage.enabled = false;
                            return;
                        }
                    } else {
                        if (Main.English) {
                            showActionText1("Item " + holdItem.name + "\n(B)Cancel (A)Drop (L)Throw (R)Eat");
                        } else {
                            showActionText1("Item " + holdItem.name + "\n(B)Cancel (A)落とす (L)投げる (R)食べる");

                        }
                        if (main.buttonR()) {
                            StartCoroutine(stateEat());
                            itemWindow = false;
                            PanelImage.enabled = false;
                            return;
                        }
                    }
                } else if (holdItem.name != "chair") {
                    if (holdItem2 != null) {
                        if (Main.English) {
                            showActionText1("Item (B)Cancel (A)Drop\n(L)Throw (R)Change");
                        } else {
                            showActionText1("Item (B)Cancel (A)落とす\n(L)投げる (R)交換");
                        }
                    } else {
                        if (Main.English) {
                            showActionText1("Item (B)Cancel (A)Drop\n(L)Throw (R)Storage");
                        } else {
                            showActionText1("Item (B)Cancel (A)落とす\n(L)投げる (R)格納");
                        }
                    }
                } else {
                    if (holdItem2 != null) {
                        if (Main.English) {
                            showActionText1("Item (B)Cancel (A)Drop (L)Throw");
                        } else {
                            showActionText1("Item (B)Cancel (A)落とす (L)投げる");
                        }
                    } else {
                        if (Main.English) {
                            showActionText1("Item (B)Cancel (A)Drop (L)Throw");
                        } else {
                            showActionText1("Item (B)Cancel (A)落とす (L)投げる");
                        }
                    }
                }
                // Dropping is ignored while the Swing3 attack plays. ItemDrop(false) lets the item
                // fall, whereas the L branch passes true to throw it.
                if (main.buttonA() && !isAnime("Swing3")) {
                    playSound(main.SoundEffect23);
                    StartCoroutine(ItemDrop(false));
                    itemWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                // An item named "lowball" is rolled by ItemRolling; every other item is thrown by
                // ItemDrop(true).
                if (main.buttonL()) {
                    playSound(main.SoundEffect23);
                    if (holdItem.name == "lowball") {
                        StartCoroutine(ItemRolling());
                    } else {
                        StartCoroutine(ItemDrop(true));
                    }
                    itemWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                // Each way out of the item menu clears itemWindow and hides PanelImage together;
                // leaving one of the two set would keep the later prompts blocked or leave the
                // panel on screen.
                if (main.buttonB()) {
                    playSound(main.SoundEffect23);
                    itemWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                // The swap needs the second slot to be filled, and carried chairs are excluded.
                if (main.buttonR() && holdItem2 != null && holdItem.name != "chair") {
                    playSound(main.SoundEffect23);
                    // clearMurderNo is called when the item coming out of the torso slot into the
                    // hand is named "Anbumask".
                    if (holdItem2.name == "Anbumask") {
                        clearMurderNo(CharNo);
                    }
                    // Aim is turned off while the old hand item is still held and turned on again
                    // after the swap, so the aim state always matches the item now in the hand.
                    if (isAimWeapon()) {
                        AimWeaponOff();
                    }
                    // Both pairs are swapped together so isItemHave stays in step with holdItem
                    // and isItemHave2 with holdItem2; code further down relies on these pairs
                    // matching.
                    int tempInt = isItemHave;
                    isItemHave = isItemHave2;
                    isItemHave2 = tempInt;
                    GameObject tempObj = holdItem;
                    holdItem = holdItem2;
                    holdItem2 = tempObj;
                    // The stored item is attached to the torso and the new hand item to the right
                    // hand. syr is refreshed only when the new hand item is a syringe, because the
                    // injection checks read syr.
                    itemEquipTorso(holdItem2);
                    itemEquipRightHand(holdItem, playerRightHand);
                    if (holdItem.name == "syringe") {
                        syr = holdItem.GetComponent<Syringe>();
                    }
                    if (isAimWeapon()) {
                        AimWeaponOn();
                    }
                    itemWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                // Storing moves the hand item into the empty second slot and clears the hand
                // (isItemHave -1, holdItem null), which is how an empty hand is represented
                // throughout this method.
                if (main.buttonR() && holdItem2 == null && holdItem.name != "chair") {
                    playSound(main.SoundEffect23);
                    if (isAimWeapon()) {
                        AimWeaponOff();
                    }
                    isItemHave2 = isItemHave;
                    holdItem2 = holdItem;
                    isItemHave = -1;
                    holdItem = null;
                    itemEquipTorso(holdItem2);
                    itemWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
            }


            //-------- Locker --------
            if (lockerWindow) {
                // time is the delay before delayedChange runs after a costume change. It is the
                // same 1.4 used by the dressing point further down, so the new clothes appear
                // during the Roll animation.
                float time = 1.4f;
                // Walking more than 1.5 units away from the locker closes the window silently. The
                // door is put back to its closed local pose and root motion is turned off again.
                dist = Vector3.Distance(transform.position, myLocker.transform.position);
                if (dist > 1.5f) {
                    anim.applyRootMotion = false;
                    GameObject con;
                    if (sex == 0) {
                        // Characters with sex 0 use a locker numbered CharNo + 1 (CharNo 0 finds
                        // "locker1"); all other characters share the first men's locker.
                        con = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (CharNo + 1) + "/door");
                    } else {
                        con = GameObject.Find("/SCHOOL_ALL/Menslockers/locker1/door");
                    }
                    con.transform.localRotation = Quaternion.identity;
                    con.transform.localPosition = Vector3.zero;

                    lockerWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                if (Main.English) {
                    // The locker menu stays open after each change; only A, or walking away,
                    // closes it.
                    showActionText1("(A)Cancel (B)Costume (X)HairColor\n (Y)EyeColor (R)HairStyle (L)EyeGlasses");
                } else {
                    showActionText1("(A)Cancel (B)服装 (X)髪色 \n(Y)瞳色 (R)髪型 (L)メガネ");
                }
                if (main.buttonA()) {
                    playSound(main.SoundEffect23);
                    GameObject con;
                    if (sex == 0) {
                        con = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (CharNo + 1) + "/door");
                    } else {
                        con = GameObject.Find("/SCHOOL_ALL/Menslockers/locker1/door");
                    }
                    con.transform.localRotation = Quaternion.identity;
                    con.transform.localPosition = Vector3.zero;
                    anim.applyRootMotion = false;
                    lockerWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                // Costume numbers wrap: sex 0 cycles 0 to 11, sex 1 cycles 0 to 4. For example, 11
                // plus one becomes 12, which is reset to 0.
                if (main.buttonB()) {
                    playSound(main.SoundEffect23);
                    cosNo++;
                    if (sex == 0 && cosNo > 11) {
                        cosNo = 0;
                    }
                    if (sex == 1 && cosNo > 4) {
                        cosNo = 0;
                    }
                    // Root motion is turned on so the Roll animation can move the character.
                    // delayedChange is invoked 1.4 seconds later, while the colour, glasses and
                    // hair changes below invoke it with no delay.
                    anim.applyRootMotion = true;
                    anim.SetTrigger("Roll");
                    Invoke("delayedChange", time);
                    return;
                }
                // Hair colour wraps at 9 for sex 0 and at 4 for sex 1. Eye colour further down
                // wraps at 6 and 4, and glasses at 2 for both sexes.
                if (main.buttonX()) {
                    playSound(main.SoundEffect23);
                    hairColor++;
                    if (sex == 0 && hairColor > 9) {
                        hairColor = 0;
                    }
                    if (sex == 1 && hairColor > 4) {
                        hairColor = 0;
                    }
                    Invoke("delayedChange", 0);
                    return;
                }
                if (main.buttonY()) {
                    playSound(main.SoundEffect23);
                    eyeColor++;
                    if (sex == 0 && eyeColor > 6) {
                        eyeColor = 0;
                    }
                    if (sex == 1 && eyeColor > 4) {
                        eyeColor = 0;
                    }
                    Invoke("delayedChange", 0);
                    return;
                }
                if (main.buttonL()) {
                    playSound(main.SoundEffect23);
                    megane++;
                    if (megane > 2) {
                        megane = 0;
                    }
                    Invoke("delayedChange", 0);
                    return;
                }
                if (main.buttonR()) {
                    playSound(main.SoundEffect23);
                    // For sex 0 the hair style cycles 1 to 16 and wraps back to 1, so style 0 is
                    // never reached by this button. For sex 1 it is always forced to 0.
                    hairNo++;
                    if (sex == 0 && hairNo > 16) {
                        hairNo = 1;
                    }
                    if (sex == 1 && hairNo > 0) {
                        hairNo = 0;
                    }
                    Invoke("delayedChange", 0);
                    return;
                }
            }

            //---------------
            if (type < 50 && isCommunicate && talkingNo >= 0) {
                // The conversation menu is for human characters (type below 50) with a valid
                // partner. Each pass stops walking, clears the stick values, shows the panel and
                // keeps the two characters facing each other.
                anim.SetFloat("speed", 0f);
                AimX = AimY = 0f;
                PanelImage.enabled = true;
                LookAtMe(talkingNo);
                lookTarget = talkingNo;
                LookAtTarget(talkingNo);
                //---------------
                int clubID = 0;
                // clubID is set when the partner is the recorded leader of one of the four clubs
                // checked here; if several match, the last check wins. 0 means no club, which is
                // why the club text and the R action require clubID of at least 1.
                if (main.leaders[(int)Club.tennis] == talkingNo) clubID = (int)Club.tennis;
                if (main.leaders[(int)Club.swimming] == talkingNo) clubID = (int)Club.swimming;
                if (main.leaders[(int)Club.game] == talkingNo) clubID = (int)Club.game;
                if (main.leaders[(int)Club.karate] == talkingNo) clubID = (int)Club.karate;
                // clubText offers quitting when this character is already in the partner's club
                // and joining otherwise; it stays empty when the partner leads none of the checked
                // clubs.
                string clubText = string.Empty;
                if (Main.English) {
                    if (clubID >= 1 && clubNo == clubID) {
                        clubText = "(R)Quit " + clubNameE[clubID] + " ";
                    }
                    if (clubID >= 1 && clubNo != clubID) {
                        clubText = "(R)Join " + clubNameE[clubID] + " ";
                    }
                } else {
                    if (clubID >= 1 && clubNo == clubID) {
                        clubText = "(R)" + clubNameJ[clubID] + "退部 ";
                    }
                    if (clubID >= 1 && clubNo != clubID) {
                        clubText = "(R)" + clubNameJ[clubID] + "入部 ";
                    }
                }

                //-- Kiss ----
                bool kissAsk = false; bool askOut = false;
                // A kiss is offered when the partner's lover is this character and the partner's
                // kissTimer has run out.
                if (Main.Characters[talkingNo].kissTimer <= 0 && Main.Characters[talkingNo].lover == CharNo) {
                    kissAsk = true;
                }
                // Asking out needs this character's own reputation entry for the partner to be at
                // least 50, the partner not yet being its lover, and the partner's kissTimer at or
                // below 0. The length check keeps talkingNo inside the reputation array.
                if (talkingNo < Main.Characters[CharNo].reputation.Length) {
                    if (Main.Characters[talkingNo].kissTimer <= 0 && Main.Characters[talkingNo].lover != CharNo && Main.Characters[CharNo].reputation[talkingNo] >= 50f) {
                        askOut = true;
                    }
                }
                // Zombie mode removes both romantic options, whatever the timers and reputations
                // are.
                if (main.isZombie) {
                    kissAsk = askOut = false;
                }
                //---
                string lastText = KissAskOutInterval(talkingNo);
                //---
                if (isItemHave != -1 && Main.Characters[talkingNo].holdItem == null) {
                    //---------------
                    // Give a item
                    if (Main.Characters[talkingNo].type == 2 && isItemHave < 100) {
                        // A partner of type 2 is offered a sale instead of a gift, but only for
                        // items with isItemHave below 100.
                        if (Main.Spanish) {
                            showActionText1("hablando (X)Omitir\n (Y)Alabanza (B)Degradar\n(A)Vender " + clubText + "(L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                        } else if (Main.English) {
                            showActionText1("TALKING (X)Skip\n (Y)Praise (B)Degrade\n(A)Sell " + holdItem.name + " " + clubText + "(L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                        } else {
                            showActionText1("会話中 (X)Skip\n (Y)ほめる (B)けなす\n(A)" + holdItem.name + "を売る " + clubText + "(L)情報\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nあなたへの感情:" + getReputation(talkingNo).ToString("0.0") + lastText);
                        }
                    } else {
                        if (Main.Spanish) {
                            showActionText1("hablando (X)Omitir\n (Y)Alabanza (B)Degradar\n(A)Dar " + holdItem.name + " " + clubText + "(L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                        } else if (Main.English) {
                            showActionText1("TALKING (X)Skip\n (Y)Praise (B)Degrade\n(A)Give " + holdItem.name + " " + clubText + "(L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                        } else {
                            showActionText1("会話中 (X)Skip\n (Y)ほめる (B)けなす\n(A)" + holdItem.name + "を渡す " + clubText + "(L)情報\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nあなたへの感情:" + getReputation(talkingNo).ToString("0.0") + lastText);
                        }
                    }
                    // The A handler of the give branch: it sells to a type-2 partner, otherwise it
                    // hands the item over, with special cases for armed items and for the Neko
                    // items.
                    if (main.buttonA() && holdItem && Main.Characters[talkingNo].holdItem == null) {
                        playSound(main.SoundEffect23);
                        // Mission 4 is marked for any item below 100 as soon as A is pressed,
                        // before it is known whether the sale or gift succeeds.
                        if (isItemHave < 100) {
                            main.SetMissionComplete(4);
                        }
                        if (Main.Characters[talkingNo].type == 2 && isItemHave < 100) {
                            playSound(main.SoundEffect12);
                            // The price starts at 60 and is overridden by name and then by item
                            // number, so the later checks win; for example an item numbered 11
                            // sells for 300 whatever its name. The English text divides by 100, so
                            // 300 shows as "+$3".
                            int buy = 60;
                            if (holdItem.name == "Shark") {
                                buy = 200;
                            }
                            if (holdItem.name == "Tuna") {
                                buy = 300;
                            }
                            if (isItemHave == 11) {
                                buy = 300;
                            }
                            if (isItemHave == 12) {
                                buy = 200;
                            }
                            // The sale happens only if the partner holds at least the price: money
                            // moves from partner to player and the item is destroyed. Either way
                            // the conversation ends; on refusal the player keeps the item.
                            if (Main.Characters[talkingNo].money >= buy) {
                                money += buy;
                                if (Main.English) {
                                    pointText("+$" + (buy / 100f), Color.yellow);
                                } else {
                                    pointText("+" + buy + "円", Color.yellow);
                                }
                                Destroy(holdItem);
                                holdItem = null;
                                isItemHave = -1;
                                Main.Characters[talkingNo].anim.SetTrigger("Greet");
                                Main.Characters[talkingNo].money -= buy;
                                Main.Characters[talkingNo].LookAtNow(CharNo);
                                if (Main.English) {
                                    Main.Characters[talkingNo].showTalkText("Thank you!\nI buy it");
                                } else {
                                    Main.Characters[talkingNo].showTalkText("ありがとう\n買い取った");
                                }
                                PanelImage.enabled = false;
                                isCommunicate = false;
                                return;
                            } else {
                                if (Main.English) {
                                    Main.Characters[talkingNo].showTalkText("I'm sorry\nI can't buy it\nbecause I'm short on money");
                                } else {
                                    Main.Characters[talkingNo].showTalkText("所持金が足りないので\n今は買えません");
                                }
                                PanelImage.enabled = false;
                                isCommunicate = false;
                                return;
                            }
                        }
                        // A partner whose reputation toward this character is negative refuses,
                        // and the conversation stays open because isCommunicate is not cleared
                        // here.
                        if (Main.Characters[talkingNo].reputation[CharNo] < 0f) {
                            if (Main.English) {
                                Main.Characters[talkingNo].showTalkText("Not for me");
                            } else {
                                Main.Characters[talkingNo].showTalkText("いらない");
                            }
                            return;
                        }
                        // Time bombs and mines are armed by setting trigger on their components at
                        // the moment they are handed over, before the item changes owner.
                        if (holdItem.name == "TimeBomb" || holdItem.name == "BigTimeBomb") {
                            holdItem.GetComponent<TimeBomb>().trigger = true;
                        }
                        if (holdItem.name == "Mine" || holdItem.name == "BigMine") {
                            holdItem.GetComponent<Mime>().trigger = true;
                        }
                        if (holdItem) {
                            // Neko items become an accessory on the partner when nekoMimi is 0. If
                            // the partner already wears one, the code falls through and hands the
                            // item over as an ordinary held item.
                            if (holdItem.name == "Neko01" || holdItem.name == "Neko02") {
                                if (Main.Characters[talkingNo].nekoMimi == 0) {
                                    Main.Characters[talkingNo].AcceEquip(holdItem);
                                    Main.Characters[talkingNo].nekoMimi = 1;
                                    holdItem = null;
                                    isItemHave = -1;
                                    Main.Characters[talkingNo].sendEval0(CharNo, Random.Range(15, 35));
                                    PanelImage.enabled = false;
                                    isCommunicate = false;
                                    return;
                                }
                            }
                        }

                        // The partner takes the same object and item number into its right hand.
                        // The player's slot is cleared further down, after the aim check, because
                        // isAimWeapon still reads the player's current item.
                        Main.Characters[talkingNo].holdItem = holdItem;
                        Main.Characters[talkingNo].itemEquipRightHand(Main.Characters[talkingNo].holdItem, Main.Characters[talkingNo].playerRightHand);
                        Main.Characters[talkingNo].isItemHave = isItemHave;
                        // When the item is an aim weapon, the partner's reload and magazine values
                        // are copied from the weapon component, so the gun keeps the bullets it
                        // had when the player held it.
                        if (isAimWeapon()) {
                            AimWeaponOff();
                            Main.Characters[talkingNo].gunfire = Main.Characters[talkingNo].holdItem.transform.Find("gunFire");
                            Main.Characters[talkingNo].reload = Main.Characters[talkingNo].holdItem.GetComponent<weapon>().bullets;
                            Main.Characters[talkingNo].magazine = Main.Characters[talkingNo].holdItem.GetComponent<weapon>().magazine;
                        }
                        Main.Characters[talkingNo].LookAtNow(CharNo);
                        // Handing a bag to a character of type 1 to 4 gets a special reply;
                        // everyone else says thanks.
                        if (holdItem.name == "bag" && Main.Characters[talkingNo].type >= 1 && Main.Characters[talkingNo].type <= 4) {
                            if (Main.English) {
                                Main.Characters[talkingNo].showTalkText("You don't\n need a\n textbook?");
                            } else {
                                Main.Characters[talkingNo].showTalkText("教科書\n無くても\nいいのか？");
                            }
                        } else {
                            if (Main.English) {
                                Main.Characters[talkingNo].showTalkText("Thank you!");
                            } else {
                                Main.Characters[talkingNo].showTalkText("ありがとう");
                            }
                        }
                        holdItem = null;
                        isItemHave = -1;
                        // Random.Range with integers excludes its upper bound, so the reputation
                        // gain is 15 to 34.
                        Main.Characters[talkingNo].sendEval0(CharNo, Random.Range(15, 35));

                        PanelImage.enabled = false;
                        isCommunicate = false;
                        return;
                    }
                } else if (kissAsk) {
                    if (Main.Spanish) {
                        showActionText1("Hablando (X)Omitir\n (Y)Alabanza (B)Degradar\n(A)Kiss" + clubText + "(L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else if (Main.English) {
                        showActionText1("TALKING (X)Skip\n (Y)Praise (B)Degrade\n (A)Kiss" + clubText + " (L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else {
                        showActionText1("会話中 (X)Skip\n (Y)ほめる (B)けなす\n (A)キス " + clubText + "(L)情報\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nあなたへの感情:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    }
                    if (main.buttonA() && kissAsk) {
                        playSound(main.SoundEffect23);
                        // Random.Range(0, 10000) < 1000 gives a 10% chance that the partner makes
                        // the player wait. In that case kissTimer becomes 15 and the conversation
                        // is closed for both. Otherwise kissTimer becomes 240 and the kiss
                        // coroutine starts.
                        if (UnityEngine.Random.Range(0, 10000) < 1000) {
                            if (Main.Characters[talkingNo].sex == 1) {
                                if (Main.English) {
                                    Main.Characters[talkingNo].showTalkText("kiss\nJust a moment");
                                } else {
                                    Main.Characters[talkingNo].showTalkText("ちょっと待ってろ");
                                }
                            } else {
                                if (Main.English) {
                                    Main.Characters[talkingNo].showTalkText("kiss\nJust a moment");
                                } else {
                                    Main.Characters[talkingNo].showTalkText("えー\nちょっと待ってよ");
                                }
                            }
                            Main.Characters[talkingNo].kissTimer = 15f;
                            PanelImage.enabled = false;
                            Main.Characters[talkingNo].lastCommunicateNo = -1;
                            Main.Characters[talkingNo].timer2 = 0f;
                            stopTaklingEachOther();
                        } else {
                            Main.Characters[talkingNo].kissTimer = 60f * 4;
                            PanelImage.enabled = false;
                            StartCoroutine(kiss(talkingNo));
                        }
                        return;
                    }
                } else if (askOut) {
                    if (Main.Spanish) {
                        showActionText1("Hablando (X)Omitir\n (Y)Alabanza (B)Degradar\n(A)Para salir" + clubText + "(L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else if (Main.English) {
                        showActionText1("TALKING (X)Skip\n (Y)Praise (B)Degrade\n (A)AskOut" + clubText + " (L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else {
                        showActionText1("会話中 (X)Skip\n (Y)ほめる (B)けなす\n (A)告白 " + clubText + "(L)情報\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nあなたへの感情:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    }
                    if (main.buttonA() && askOut) {
                        playSound(main.SoundEffect23);
                        Main.Characters[talkingNo].kissTimer = 60f * 4;
                        PanelImage.enabled = false;
                        StartCoroutine(LoveYou(talkingNo));
                        return;
                    }
                } else if (Main.Characters[talkingNo].type < 40 && main.Environment.email[talkingNo] == 0 && Main.Characters[talkingNo].reputation[CharNo] >= 20f && reputation[talkingNo] >= 20f) {
                    if (Main.Spanish) {
                        showActionText1("Hablando (X)Omitir\n (Y)Alabanza (B)Degradar\n(A)GetSNS " + clubText + "(L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else if (Main.English) {
                        showActionText1("TALKING (X)Skip\n (Y)Praise (B)Degrade\n (A)GetSNS " + clubText + " (L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else {
                        showActionText1("会話中 (X)Skip\n (Y)ほめる (B)けなす\n (A)SNS交換 " + clubText + "(L)情報\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nあなたへの感情:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        PanelImage.enabled = false;
                        StartCoroutine(GetEmail(talkingNo));
                        return;
                    }
                } else {
                    if (Main.Spanish) {
                        showActionText1("Hablando (X)Omitir\n (Y)Alabanza (B)Degradar\n " + clubText + " (L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else if (Main.English) {
                        showActionText1("TALKING (X)Skip\n (Y)Praise (B)Degrade\n " + clubText + " (L)Info.\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nEval for you:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    } else {
                        showActionText1("会話中 (X)Skip\n (Y)ほめる (B)けなす\n " + clubText + "(L)情報\n#" + (talkingNo + 1) + " " + getName(talkingNo) + "\nあなたへの感情:" + getReputation(talkingNo).ToString("0.0") + lastText);
                    }
                }
                // Skip ends the talk for both sides. The partner's timer2 is set to 5 while this
                // character's is set to 0, and both lastCommunicateNo values are cleared, before
                // stopTaklingEachOther runs.
                if (main.buttonX()) {
                    playSound(main.SoundEffect23);
                    PanelImage.enabled = false;
                    Main.Characters[talkingNo].lastCommunicateNo = -1;
                    Main.Characters[talkingNo].timer2 = 5f;
                    lastCommunicateNo = -1;
                    timer2 = 0f;
                    stopTaklingEachOther();
                } else if (main.buttonY()) {
                    playSound(main.SoundEffect23);
                    if (sex == 0) {
                        if (Main.English) {
                            showTalkText(good2E[UnityEngine.Random.Range(0, good2E.Length)]);
                        } else {
                            showTalkText(good2[UnityEngine.Random.Range(0, good2.Length)]);
                        }
                    } else {
                        if (Main.English) {
                            showTalkText(good2E[UnityEngine.Random.Range(0, good2E.Length)]);
                        } else {
                            showTalkText(b_good2[UnityEngine.Random.Range(0, b_good2.Length)]);
                        }
                    }
                    main.SetMissionComplete(2);
                    Main.Characters[talkingNo].sendEval(CharNo, Random.Range(5, 15));
                    PanelImage.enabled = false;
                    isCommunicate = false;
                } else if (main.buttonB()) {
                    playSound(main.SoundEffect23);
                    if (Main.English) {
                        showTalkText(bad2E[UnityEngine.Random.Range(0, bad2E.Length)]);
                    } else {
                        showTalkText(bad2[UnityEngine.Random.Range(0, bad2.Length)]);
                    }
                    Main.Characters[talkingNo].sendEval(CharNo, -Random.Range(5, 15));
                    PanelImage.enabled = false;
                    isCommunicate = false;
                } else if (main.buttonL()) {
                    playSound(main.SoundEffect23);
                    if (informationWindow) {
                        Text.text = string.Empty;
                        informationWindow = false;
                        informationNo = -1;
                    } else {
                        informationWindow = true;
                        informationNo = talkingNo;
                    }
                } else if (main.buttonR() && clubID > 0) {
                    playSound(main.SoundEffect23);
                    PanelImage.enabled = false;
                    Main.Characters[talkingNo].LookAtNow(CharNo);
                    if (clubNo == clubID) {
                        //--- quit ---
                        if (Main.English) {
                            Main.Characters[talkingNo].showTalkText("Bye");
                        } else {
                            Main.Characters[talkingNo].showTalkText("じゃあね");
                        }
                        if (Main.English) {
                            if (clubNo == (int)Club.tennis) {
                                showMessage(getName(CharNo) + " quit tennis club");
                            }
                            if (clubNo == (int)Club.swimming) {
                                showMessage(getName(CharNo) + " quit swimming club");
                            }
                            if (clubNo == (int)Club.game) {
                                showMessage(getName(CharNo) + " quit game club");
                            }
                            if (clubNo == (int)Club.karate) {
                                showMessage(getName(CharNo) + " quit karate club");
                            }
                            if (clubNo == (int)Club.basket) {
                                showMessage(getName(CharNo) + " quit baske club");
                            }
                        } else {
                            if (clubNo == (int)Club.tennis) {
                                showMessage(getName(CharNo) + "はテニス部を退部した");
                            }
                            if (clubNo == (int)Club.swimming) {
                                showMessage(getName(CharNo) + "は水泳部を退部した");
                            }
                            if (clubNo == (int)Club.game) {
                                showMessage(getName(CharNo) + "はゲーム部を退部した");
                            }
                            if (clubNo == (int)Club.karate) {
                                showMessage(getName(CharNo) + "は空手部を退部した");
                            }
                            if (clubNo == (int)Club.basket) {
                                showMessage(getName(CharNo) + "はバスケ部を退部した");
                            }
                        }
                        clubNo = (int)Club.none;
                    } else {
                        //--- join ---
                        main.SetMissionComplete(16);
                        clubNo = clubID;
                        if (Main.English) {
                            Main.Characters[talkingNo].showTalkText("Welcome!");
                        } else {
                            Main.Characters[talkingNo].showTalkText("歓迎する");
                        }
                        if (Main.English) {
                            if (clubNo == (int)Club.tennis) {
                                showMessage(getName(CharNo) + " joined tennis club");
                            }
                            if (clubNo == (int)Club.swimming) {
                                showMessage(getName(CharNo) + " joined swimming club");
                            }
                            if (clubNo == (int)Club.game) {
                                showMessage(getName(CharNo) + " joined game club");
                            }
                            if (clubNo == (int)Club.karate) {
                                showMessage(getName(CharNo) + " joined karate club");
                            }
                            if (clubNo == (int)Club.basket) {
                                showMessage(getName(CharNo) + " joined baske club");
                            }
                        } else {
                            if (clubNo == (int)Club.tennis) {
                                showMessage(getName(CharNo) + "はテニス部に入部した");
                            }
                            if (clubNo == (int)Club.swimming) {
                                showMessage(getName(CharNo) + "は水泳部に入部した");
                            }
                            if (clubNo == (int)Club.game) {
                                showMessage(getName(CharNo) + "はゲーム部に入部した");
                            }
                            if (clubNo == (int)Club.karate) {
                                showMessage(getName(CharNo) + "は空手部に入部した");
                            }
                            if (clubNo == (int)Club.basket) {
                                showMessage(getName(CharNo) + "はバスケ部に入部した");
                            }
                        }
                    }
                    Main.Characters[talkingNo].anim.SetTrigger("Greet2");
                    anim.SetTrigger("Greet");
                    main.envSave();
                    isCommunicate = false;
                }
                // The conversation returns every time, so nothing below runs while talking.
                return;
            }
            //-------- Message --------
            if (isCommunicate) {
                // Any window that is still open blocks the proximity prompts. This includes
                // isCommunicate being set without a valid talkingNo.
                return;
            }
            if (itemWindow) {
                return;
            }
            if (lockerWindow) {
                return;
            }
            // Y opens the message window and returns at once, so the same press cannot also reach
            // the Y cancel handler below on this pass.
            if (!messageWindow && main.buttonY()) {
                messageWindow = true;
                PanelImage.enabled = true;
                return;
            }
            if (messageWindow) {
                if (Main.English) {
                    showActionText1("(Y)Cancel\n(X)Follow me (A)Call \n(B)ByeBye");
                } else {
                    showActionText1("(Y)Cancel\n(X)ついてきて (A)来て \n(B)ByeBye");
                }
                // Each message command sends the call, plays Greet2 and closes the window in one
                // step.
                if (main.buttonX()) {
                    sendFollowMe();
                    anim.SetTrigger("Greet2");
                    messageWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                if (main.buttonA()) {
                    sendCall();
                    anim.SetTrigger("Greet2");
                    messageWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                if (main.buttonB()) {
                    sendByeBye();
                    anim.SetTrigger("Greet2");
                    messageWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
                if (main.buttonY()) {
                    messageWindow = false;
                    PanelImage.enabled = false;
                    return;
                }
            } else {
                // Builds the static help text on every pass. Items numbered 100 to 106 show a
                // swing action and aim weapons show shoot; in English and Japanese the kick hint
                // is hidden on iOS unless one of those replaces it.
                if (Main.Spanish) {
                    string crouchText = "(B)Agacharse\n";
                    if (isCrouch) crouchText = "(B)Levántate\n";
                    string kickText = "(X)Patada\n";
                    if (isItemHave >= 100 && isItemHave <= 106) {
                        kickText = "(X)Oscilación\n";
                    } else {
                        if (isAimWeapon()) {
                            kickText = "(X)Disparar\n";
                        }
                    }
                    showActionStatic(crouchText + kickText + "(Y)Mensaje\n(R)Vuelo\n(L)Info");
                } else if (Main.English) {
                    string crouchText = "(B)Crouch\n";
                    if (isCrouch) crouchText = "(B)StandUp\n";
                    string kickText = "(X)Kick\n";
                    if (Main.iOS) kickText = string.Empty;
                    if (isItemHave >= 100 && isItemHave <= 106) {
                        kickText = "(X)Swing\n";
                    } else {
                        if (isAimWeapon()) {
                            kickText = "(X)Shoot\n";
                        }
                    }
                    showActionStatic(crouchText + kickText + "(Y)Message\n(R)Fly\n(L)Info");
                } else {
                    string crouchText = "(B)しゃがむ\n";
                    if (isCrouch) crouchText = "(B)起立\n";
                    string kickText = "(X)キック\n";
                    if (Main.iOS) kickText = string.Empty;
                    if (isItemHave >= 100 && isItemHave <= 106) {
                        kickText = "(X)斬撃\n";
                    } else {
                        if (isAimWeapon()) {
                            kickText = "(X)射撃\n";
                        }
                    }
                    showActionStatic(crouchText + kickText + "(Y)呼びかけ\n(R)飛行\n(L)情報");
                }
                // VR mode 1 clears the static help text after it has been built.
                if (Main.VrMode == 1) {
                    showActionStatic(string.Empty);
                }
                // Networked ghosts within 0.7 units with an empty hand can be given held food.
                // This branch returns whenever such a ghost is in range, even without a press, and
                // non-food items let the loop and the method carry on.
                for (int g = 0; g < main.Environment.ghostMax; g++) {
                    if (main.netGhost[g] != null) {
                        if (main.netGhostName[g].text != string.Empty) {
                            float ghostDist = Vector3.Distance(transform.position, main.netGhost[g].transform.position);
                            if (ghostDist < 0.7f && holdItem != null && main.netGhostIsItemHave[g] == -1) {
                                if (isFoods(holdItem)) {
                                    if (Main.English) {
                                        showActionText1("(A)Give " + holdItem.name);
                                    } else {
                                        showActionText1("(A)" + holdItem.name + "を渡す");
                                    }
                                    if (main.buttonA()) {
                                        playSound(main.SoundEffect23);
                                        // The sender name comes from the Ghost canvas field if
                                        // that canvas exists, otherwise from the Chat field. If
                                        // neither canvas is found, A does nothing and the item is
                                        // kept.
                                        if (GameObject.Find("/Canvas/Ghost")) {
                                            main.webPosSendNow(main.GhostNameField.text);
                                            main.webCmdSend(main.GhostNameField.text, main.netGhostName[g].text, "give," + holdItem.name);
                                            Destroy(holdItem);
                                            holdItem = null;
                                            isItemHave = -1;
                                        } else if (GameObject.Find("/Canvas/Chat")) {
                                            main.webPosSendNow(main.ChatNameField.text);
                                            main.webCmdSend(main.ChatNameField.text, main.netGhostName[g].text, "give," + holdItem.name);
                                            Destroy(holdItem);
                                            holdItem = null;
                                            isItemHave = -1;
                                        }
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
                //----- Incinerator ---------
                dist = Vector3.Distance(transform.position, main.points[22].transform.position);
                // The incinerator is handled at points[22]. State 1 offers the close command
                // (DoorCommand 1) and state 0 the open command (2); both offer burning (3). Any
                // other state falls through to the checks below.
                if (dist < 1f) {
                    if (main.incinerator.state == 1) {
                        if (Main.English) {
                            showActionText1("(A)Close Incinerator\n(X)Burn");
                        } else {
                            showActionText1("(A)焼却炉を閉める\n(X)火をつける");
                        }
                        if (main.buttonA()) {
                            playSound(main.SoundEffect23);
                            main.incinerator.DoorCommand = 1;
                        }
                        if (main.buttonX()) {
                            playSound(main.SoundEffect34);
                            main.incinerator.DoorCommand = 3;
                        }
                        return;
                    } else if (main.incinerator.state == 0) {
                        if (Main.English) {
                            showActionText1("(A)Open Incinerator\n(X)Burn");
                        } else {
                            showActionText1("(A)焼却炉を開ける\n(X)火をつける");
                        }
                        if (main.buttonA()) {
                            playSound(main.SoundEffect23);
                            main.incinerator.DoorCommand = 2;
                        }
                        if (main.buttonX()) {
                            playSound(main.SoundEffect34);
                            main.incinerator.DoorCommand = 3;
                        }
                        return;
                    }
                }
                //---------------------

                float dist2 = 0;
                // n is the nearest lookable character. If that character's object has been
                // destroyed, GetNearest picks a new one. dist2 stays 0 when there is none, which
                // is why many checks below also require dist2 above 0.1.
                int n = lookableNearestNo;
                if (lookableNearestNo >= 0 && Main.CharacterObjects[lookableNearestNo] == null) {
                    lookableNearestNo = n = GetNearest();
                }
                if (n != -1) {
                    dist2 = Vector3.Distance(transform.position, Main.CharacterObjects[n].transform.position);
                }
                // Injecting a living target within 1 unit needs a filled syringe and is blocked
                // while Punch plays. LookAtNow runs before the repositioning so transform.forward
                // already points at the target; the character ends up 0.5 behind the target along
                // that direction and 0.2 to its left.
                if (isItemHave != -1 && n != -1 && dist2 < 1f && holdItem.name == "syringe" && syr != null && !syr.empty && !Main.Characters[n].isDead && !isAnime("Punch")) {
                    if (Main.English) {
                        showActionText1("(X)Injection");
                    } else {
                        showActionText1("(X)注入");
                    }
                    if (main.buttonX()) {
                        playSound(main.SoundEffect23);
                        timer4 = 1.2f;
                        freeze = true;
                        Main.Characters[n].isCrouch = false;
                        Main.Characters[n].anim.SetBool("Crouch", false);
                        Main.Characters[n].anim.SetBool("SitDown", false);
                        Main.Characters[n].freeze = true;
                        LookAtNow(n);
                        transform.position = Main.Characters[n].transform.position - transform.forward * 0.5f - transform.right * 0.2f;
                        if (!isCrouch) {
                            anim.SetTrigger("Punch");
                        }
                        StartCoroutine(SyringeAttack(n));
                    }
                    return;
                }
                // Items 102 and 105 stab. The target must be alive, within 1 unit and not
                // crouching, and timer4 must have run out; a stab sets a 1.5 cooldown and freezes
                // both characters for the KnifeAttack coroutine.
                if (isItemHave == 102 || isItemHave == 105) {
                    //stabbing
                    if (timer4 <= 0f && n != -1 && !Main.Characters[n].isDead && dist2 < 1f && !isAnime("Stabbing") && !Main.Characters[n].isCrouch) {
                        showActionText1("(X)Attack");
                        if (main.buttonX()) {
                            timer4 = 1.5f;
                            setNowMurder();
                            freeze = true;
                            Main.Characters[n].isCrouch = false;
                            Main.Characters[n].anim.SetBool("Crouch", false);
                            Main.Characters[n].anim.SetBool("SitDown", false);
                            Main.Characters[n].freeze = true;
                            LookAtNow(n);
                            transform.position = Main.Characters[n].transform.position - transform.forward * 0.5f - transform.right * 0.2f;
                            anim.SetTrigger("Stabbing");
                            StartCoroutine(KnifeAttack(n));
                        }
                        return;
                    }
                }
                // Item 114 sets a nearby living target on fire. The prompt returns whenever the
                // conditions hold, so nothing further down is reachable in that situation.
                if (isItemHave == 114 && timer4 <= 0f && n != -1 && !Main.Characters[n].isDead && dist2 < 1f) {
                    showActionText1("(X)Burn");
                    if (main.buttonX()) {
                        playSound(main.SoundEffect34);
                        timer4 = 1f;
                        setNowMurder();
                        // This Instantiate overload treats the position as world space even when a
                        // parent is given, so the local position and rotation are reset afterwards
                        // to centre the effect on the torso; the effect is destroyed after 15
                        // seconds.
                        GameObject ef = (GameObject)Instantiate(Resources.Load("Eff_Fire_Fix"), Vector3.zero, Quaternion.identity, Main.Characters[n].playerTorso.transform);
                        Destroy(ef.gameObject, 15f);
                        Main.Characters[n].freeze = true;
                        Main.Characters[n].noBloodkill(transform.forward, 10f, 2f);
                        Main.Characters[n].shake0();
                        ef.transform.localPosition = Vector3.zero;
                        ef.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
                        anim.SetTrigger("Punch");
                        killedVoice(n);
                    }
                    return;
                }
                //----------

                if (holdItem) {
                    // X pushes a held cart away: it is unparented, its Rigidbody becomes dynamic
                    // and an impulse of 350 along the facing direction launches it. The hand is
                    // then emptied.
                    if (holdItem.name == "cart") {
                        if (main.buttonX()) {
                            anim.SetTrigger("Punch");
                            holdItem.transform.parent = null;
                            Rigidbody rb = holdItem.GetComponent<Rigidbody>();
                            rb.isKinematic = false;
                            rb.AddForce(transform.forward * 350.0f, ForceMode.Impulse);
                            isItemHave = -1;
                            holdItem = null;
                            return;
                        }
                    }
                }
                //.............
                if (holdItem && timer4 <= 0f && isSwingWeapon() && main.buttonX()) {
                    timer4 = 1.5f;
                    anim.SetBool("Sleep", false);
                    anim.SetBool("Crouch", false);
                    anim.SetBool("SitDown", false);
                    anim.SetBool("SitDown2", false);
                    isCrouch = false;
                    main.inAttack = true;
                    main.FirstAttack = true;
                    main.attackTimer = 0f;
                    if (n != -1) {
                        LookAtNow(n);
                        LookAtTarget(n);
                    }
                    // The animation is chosen by item name. A swing weapon with a name not listed
                    // here still spends the cooldown and sets the attack flags, but starts no
                    // animation.
                    if (holdItem.name == "trashbox") {
                        anim.SetTrigger("Swing3");
                    }
                    if (holdItem.name == "chair") {
                        anim.SetTrigger("Swing3");
                    }
                    if (holdItem.name == "Axe") {
                        anim.SetTrigger("Swing");
                    }
                    if (holdItem.name == "notepc") {
                        anim.SetTrigger("Swing");
                    }
                    if (holdItem.name == "Bat") {
                        anim.SetTrigger("Swing3");
                    }
                    if (holdItem.name == "katana") {
                        anim.SetTrigger("Swing2");
                    }
                    if (holdItem.name == "Sword") {
                        anim.SetTrigger("Swing2");
                    }
                    // Swinging a Bat or a chair does not call setNowMurder; every other swing
                    // weapon does.
                    if (holdItem.name != "Bat" && holdItem.name != "chair") {
                        setNowMurder();
                    }
                    return;
                }
                //------------
                if (holdItem && isAimWeapon() && reload > 0 && timer4 <= 0f) {
                    //----- Gun -----------
                    if (holdItem.name == "UZI" && main.buttonXdown()) {
                        // The UZI fires on buttonXdown with a 0.3 cooldown and no Fire trigger.
                        // The other guns fire on buttonX with their own cooldowns: RocketLauncher
                        // 1.5, Ak-47 0.6, Shotgun 2, M4_Rifle 0.3, and the three pistols 1.3 with
                        // a different sound.
                        timer4 = 0.3f;
                        anim.SetBool("Sleep", false);
                        anim.SetBool("Crouch", false);
                        anim.SetBool("SitDown", false);
                        anim.SetBool("SitDown2", false);
                        isCrouch = false;
                        setNowMurder();
                        playSound(main.SoundEffect2);
                        fire();
                        return;
                    } else if (main.buttonX()) {
                        anim.SetBool("Sleep", false);
                        anim.SetBool("Crouch", false);
                        anim.SetBool("SitDown", false);
                        anim.SetBool("SitDown2", false);
                        isCrouch = false;
                        if (holdItem.name == "RocketLauncher" && reload > 0) {
                            timer4 = 1.5f;
                            setNowMurder();
                            playSound(main.SoundEffect2);
                            anim.SetTrigger("Fire");
                            fire();
                            return;
                        }
                        if (holdItem.name == "Ak-47" && reload > 0) {
                            timer4 = 0.6f;
                            setNowMurder();
                            playSound(main.SoundEffect2);
                            anim.SetTrigger("Fire");
                            fire();
                            return;
                        }
                        if (holdItem.name == "Shotgun" && reload > 0) {
                            timer4 = 2f;
                            setNowMurder();
                            playSound(main.SoundEffect2);
                            anim.SetTrigger("Fire");
                            fire();
                            return;
                        }
                        if (holdItem.name == "M4_Rifle" && reload > 0) {
                            timer4 = 0.3f;
                            setNowMurder();
                            playSound(main.SoundEffect2);
                            anim.SetTrigger("Fire");
                            fire();
                            return;
                        }
                        if (holdItem.name == "Pistol" && reload > 0) {
                            timer4 = 1.3f;
                            setNowMurder();
                            playSound(main.SoundEffect3);
                            fire();
                            return;
                        }
                        if (holdItem.name == "Revolver" && reload > 0) {
                            timer4 = 1.3f;
                            setNowMurder();
                            playSound(main.SoundEffect3);
                            fire();
                            return;
                        }
                        if (holdItem.name == "Pistol2" && reload > 0) {
                            timer4 = 1.3f;
                            setNowMurder();
                            playSound(main.SoundEffect3);
                            fire();
                            return;
                        }
                        // Any other aim weapon, including an UZI reaching this buttonX branch,
                        // does nothing here but still returns, so the kick below cannot run on
                        // that press.
                        return;
                    }
                }
                //---------------
                if (holdItem == null ||
                    (isItemHave >= 0 && isItemHave < 100) ||
                     (isItemHave >= 109 && isItemHave <= 118) ||
                      (isItemHave >= 122)) {
                    // Kicking is allowed with an empty hand or with items 0 to 99, 109 to 118, or
                    // 122 and above. Items 100 to 108 and 119 to 121 cannot kick. The punch sound
                    // is delayed 0.4 seconds to match the animation.
                    if (main.buttonX() && timer4 <= 0f) {
                        Invoke("punchSound", 0.4f);
                        timer4 = 1.5f;
                        if (n != -1) {
                            LookAtNow(n);
                            LookAtTarget(n);
                        }
                        anim.SetFloat("speed", 0f);
                        anim.SetBool("Sleep", false);
                        anim.SetBool("Crouch", false);
                        anim.SetBool("SitDown", false);
                        anim.SetBool("SitDown2", false);
                        isCrouch = false;
                        main.inAttack = true;
                        main.FirstAttack = true;
                        main.attackTimer = 0f;
                        // Every third kick is Kick2: presses one and two play Kick, press three
                        // plays Kick2 and resets kickCombo to 0.
                        kickCombo++;
                        if (kickCombo >= 3) {
                            anim.SetTrigger("Kick2");
                            kickCombo = 0;
                        } else {
                            anim.SetTrigger("Kick");
                        }
                        return;
                    }
                }
                //--
                if (!isMobile && !isSki && isStraddle == -1 && main.buttonRdown() && !isJump) {
                    // Taking off switches from the NavMeshAgent to the CharacterController,
                    // because controller.Move is used for the 0.6 lift. This block does not
                    // return, so the prompts below can still show on the same pass.
                    if (agent.enabled) agent.enabled = false;
                    if (!controller.enabled) controller.enabled = true;
                    isCrouch = false;
                    anim.SetBool("Sleep", false);
                    anim.SetBool("SitDown", false);
                    anim.SetBool("SitDown2", false);
                    anim.SetBool("CrouchAim", false);
                    anim.SetBool("Crouch", false);
                    anim.SetBool("Swim", false);
                    anim.SetBool("Aim", false);
                    anim.SetBool("AimP", false);
                    anim.SetFloat("speed", 0f);
                    anim.SetInteger("FlyMove", 1);
                    isJump = true;
                    if (controller.enabled) {
                        controller.Move(Vector3.up * 0.6f);
                    }
                }
                //----
                dist = Vector3.Distance(transform.position, main.liftStart.transform.position);
                // The lift prompt returns whenever the character is within 2 units, hiding every
                // interaction further down the chain.
                if (dist < 2f) {
                    if (Main.English) {
                        showActionText1("(A)ride lift");
                    } else {
                        showActionText1("(A)リフトに乗る");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        showActionText1(string.Empty);
                        StartCoroutine(moveLift());
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, nurse3.transform.position);
                if (dist < 0.6f) {
                    if (Main.English) {
                        showActionText1("(A)Mesure Weight");
                    } else {
                        showActionText1("(A)体重測る");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        transform.rotation = nurse3.transform.rotation;
                        transform.position = nurse3.transform.position;
                        // The shown weight is 53 times height for sex 0 and 62 times height for
                        // sex 1, then scaled by model. For example, height 1.1 with sex 0 gives
                        // 58.3, and with model 2 that becomes 52.47, displayed as 52.5.
                        float weight = 53f + (height - 1f) * 53f;
                        if (sex == 1) {
                            weight = 62f + (height - 1f) * 62f;
                        }
                        if (model == 1) {
                            weight *= 0.98f;
                        }
                        if (model == 2) {
                            weight *= 0.9f;
                        }
                        if (Main.English) {
                            showTalkText("My weight is\n" + weight.ToString("0.0") + "kg");
                        } else {
                            showTalkText("体重" + weight.ToString("0.0") + "kg");
                        }
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, nurse2.transform.position);
                if (dist < 0.6f) {
                    if (Main.English) {
                        showActionText1("(A)Mesure Height");
                    } else {
                        showActionText1("(A)身長測る");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        transform.rotation = nurse2.transform.rotation;
                        transform.position = nurse2.transform.position;
                        // The shown height is 158 or 170 times height, then scaled by 0.95 for
                        // model 1 and 0.9 for models 2 and 3. For example, height 1.0 with sex 1
                        // and model 3 shows 153.0.
                        float height1 = 158f + (height - 1f) * 158f;
                        if (sex == 1) {
                            height1 = 170f + (height - 1f) * 170f;
                        }
                        if (model == 1) {
                            height1 *= 0.95f;
                        }
                        if (model == 2) {
                            height1 *= 0.9f;
                        }
                        if (model == 3) {
                            height1 *= 0.9f;
                        }
                        if (Main.English) {
                            showTalkText("My height is\n" + height1.ToString("0.0") + "cm");
                        } else {
                            showTalkText("身長" + (height1).ToString("0.0") + "cm");
                        }
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, principalDesk.transform.position);
                if (dist < 1.2f) {
                    // The reward is offered only when the character at index TeacherStartNo +
                    // classMax + 1 is within 1.5 units of the player; otherwise the chain carries
                    // on.
                    dist = Vector3.Distance(transform.position, Main.Characters[Main.TeacherStartNo + Main.classMax + 1].transform.position);
                    if (dist < 1.5f) {
                        if (Main.English) {
                            showActionText1("(A)Get the mission reward");
                        } else {
                            showActionText1("(A)ミッション報酬受け取り");
                        }
                        if (main.buttonA()) {
                            main.GetMissionReward();
                        }
                        return;
                    }
                }
                dist = Vector3.Distance(transform.position, dress.transform.position);
                // The dressing point cycles the costume exactly like the locker's B button. It
                // returns only on a press, so when A is not pressed later prompts can overwrite
                // this text on the same pass.
                if (dist < 1.2f) {
                    showActionText1("(A)Change Costume");
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        cosNo++;
                        if (sex == 0 && cosNo > 11) {
                            cosNo = 0;
                        }
                        if (sex == 1 && cosNo > 4) {
                            cosNo = 0;
                        }
                        anim.applyRootMotion = true;
                        anim.SetTrigger("Roll");
                        Invoke("delayedChange", 1.4f);
                        return;
                    }
                }
                dist = Vector3.Distance(transform.position, ball.transform.position);
                if (dist < 0.6f) {
                    showActionText1("(A)Kick ball");
                    if (main.buttonA()) {
                        isCrouch = false;
                        // Kick2 is chosen with a 30% chance. kick runs 0.4 seconds later so the
                        // ball reacts when the animation's foot reaches it.
                        if (UnityEngine.Random.Range(0, 1000) < 300) {
                            anim.SetTrigger("Kick2");
                        } else {
                            anim.SetTrigger("Kick");
                        }
                        Invoke("kick", 0.4f);
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, ball2.transform.position);
                if (dist < 1f) {
                    showActionText1("(A)Punch ball");
                    if (main.buttonA()) {
                        isCrouch = false;
                        anim.SetTrigger("Punch");
                        Invoke("punch", 0.4f);
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, ball3.transform.position);
                if (dist < 1f) {
                    showActionText1("(A)Kick ball");
                    if (main.buttonA()) {
                        isCrouch = false;
                        anim.SetTrigger("Kick2");
                        Invoke("kick2", 0.4f);
                    }
                    return;
                }
                // Boarding needs no living dragged character (isDrag2). The player is parented to
                // /bus/seat so the bus carries them, and a dragged corpse is reparented with them.
                dist = Vector3.Distance(transform.position, Main.busStop.transform.position);
                if (dist < 0.6f && isDrag2 == -1) {
                    showActionText1("(A)Take the Bus");
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        isBus = true;
                        busName = "bus";
                        transform.parent = GameObject.Find("/bus/seat").transform;
                        transform.localPosition = Vector3.zero;
                        if (isDrag != -1) {
                            Main.CharacterObjects[isDrag].transform.parent = GameObject.Find("/bus/seat").transform;
                        }
                        if (isDrag2 != -1) {
                            Main.CharacterObjects[isDrag2].transform.parent = GameObject.Find("/bus/seat").transform;
                        }
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, shop.transform.position);
                // taisyoPlace starts at 99 so the shop counts as unstaffed unless the clerk
                // (Main.shopperNo) exists, is alive and stands within 2 units of the shop.
                float taisyoPlace = 99f;
                if (Main.shopperNo >= 0 && Main.Characters[Main.shopperNo] != null && !Main.Characters[Main.shopperNo].isDead) {
                    taisyoPlace = Vector3.Distance(Main.CharacterObjects[Main.shopperNo].transform.position, shop.transform.position);
                }
                // A zombie corpse being dragged can be sold at the shop for 200 if its type is
                // isGirl3B and 100 otherwise, shown in English as dollars divided by 100. The
                // clerk's money does not change, and makeDeadbodyToExit removes the corpse.
                if (dist < 0.6f && isDrag >= 0 && Main.Characters[isDrag].type >= 50) {
                    if (Main.English) {
                        if (taisyoPlace > 2) {
                            showActionText1("You can't buy\nbecause no clerk");
                        } else {
                            if (Main.Characters[isDrag].type == (int)CType.isGirl3B) {
                                showActionText1("(A)sell zombie(+$2)");
                            } else {
                                showActionText1("(A)sell zombie(+$1)");
                            }
                            if (main.buttonA()) {
                                playSound(main.SoundEffect12);
                                Main.Characters[Main.shopperNo].showTalkText("Thank you");
                                Main.Characters[Main.shopperNo].anim.SetTrigger("Greet");
                                if (Main.Characters[isDrag].type == (int)CType.isGirl3B) {
                                    money += 200;
                                    pointText("+$2", Color.yellow);
                                } else {
                                    money += 100;
                                    pointText("+$1", Color.yellow);
                                }
                                makeDeadbodyToExit(isDrag);
                                isDrag = -1;
                            }
                        }
                    } else {
                        if (taisyoPlace > 2) {
                            showActionText1("店員がいないので\n買えない");
                        } else {
                            if (Main.Characters[isDrag].type == (int)CType.isGirl3B) {
                                showActionText1("(A)ゾンビを売る(+200円)");
                            } else {
                                showActionText1("(A)ゾンビを売る(+100円)");
                            }
                            if (main.buttonA()) {
                                playSound(main.SoundEffect12);
                                Main.Characters[Main.shopperNo].showTalkText("ありがとう\n買い取りました");
                                Main.Characters[Main.shopperNo].anim.SetTrigger("Greet");
                                if (Main.Characters[isDrag].type == (int)CType.isGirl3B) {
                                    money += 200;
                                    pointText("+200円", Color.yellow);
                                } else {
                                    money += 100;
                                    pointText("+100円", Color.yellow);
                                }
                                makeDeadbodyToExit(isDrag);
                                isDrag = -1;
                            }
                        }
                    }
                    return;
                }
                // Spare bullets cost 500, which move from the player to the clerk. The magazine
                // count is increased on both the character and the weapon component so the two
                // stay in step.
                if (dist < 0.6f && holdItem && isAimWeapon()) {
                    if (Main.English) {
                        if (taisyoPlace > 2) {
                            showActionText1("You can't buy\nbecause no clerk");
                        } else if (money < 500) {
                            showActionText1("Not enough money($5)");
                        } else {
                            showActionText1("(A)Buy bullets($5)");
                            if (main.buttonA()) {
                                playSound(main.SoundEffect12);
                                Main.Characters[Main.shopperNo].anim.SetTrigger("Greet");
                                Main.Characters[Main.shopperNo].money += 500;
                                money -= 500;
                                pointText("-$5", Color.red);
                                magazine += 1;
                                holdItem.GetComponent<weapon>().magazine += 1;
                            }
                        }
                    } else {
                        if (taisyoPlace > 2) {
                            showActionText1("店員がいないので\n買えない");
                        } else if (money < 500) {
                            showActionText1("所持金が足りない(500円)");
                        } else {
                            showActionText1("(A)弾丸を買う(500円)");
                            if (main.buttonA()) {
                                playSound(main.SoundEffect12);
                                Main.Characters[Main.shopperNo].anim.SetTrigger("Greet");
                                Main.Characters[Main.shopperNo].money += 500;
                                money -= 500;
                                pointText("-500円", Color.red);
                                magazine += 1;
                                holdItem.GetComponent<weapon>().magazine += 1;
                            }
                        }
                    }
                    return;
                }
                //-------- Vehicle -------
                if (!isMobile && !isSki && isStraddle == -1) {
                    // Vehicles 0 to 4 are checked in index order and the first one in range wins.
                    // Slots 0 and 1 need 1.2 units, slots 2 to 4 need 2; empty slots are skipped.
                    for (int i = 0; i <= 4; i++) {
                        if (mobiles[i] == null) {
                            continue;
                        }
                        dist = Vector3.Distance(transform.position, mobiles[i].transform.position);
                        float dist2Set = 1.2f;
                        if (i >= 2) {
                            dist2Set = 2f;
                        }
                        if (dist < dist2Set) {
                            if (Main.English) {
                                showActionText1("(A)Ride " + mobiles[i].name);
                            } else {
                                showActionText1("(A)" + mobiles[i].name + "に乗る");
                            }
                            if (main.buttonA()) {
                                playSound(main.SoundEffect23);
                                // mobileNo is set before mobileRide so the vehicle logic at the
                                // top of this method knows which type it is handling; any flight
                                // is ended first.
                                mobileNo = i;
                                isJump = false;
                                anim.SetInteger("FlyMove", 0);
                                mobileRide(i);
                            }
                            return;
                        }
                    }
                }
                //--- reload --------
                if (reload == 0 && magazine > 0 && holdItem != null && isAimWeapon()) {
                    // Reloading is offered when the current load is empty and spare magazines
                    // remain. The load is refilled to maxBullets on both the character and the
                    // weapon, and one magazine is used from each.
                    showActionText2("(A)Reload");
                    if (main.buttonA() && holdItem.GetComponent<weapon>().magazine > 0) {
                        pointText("Reload", Color.white);
                        playSound(main.SoundEffect10);
                        reload = holdItem.GetComponent<weapon>().maxBullets;
                        holdItem.GetComponent<weapon>().bullets = reload;
                        magazine--;
                        holdItem.GetComponent<weapon>().magazine--;
                    }
                    return;
                }
                //-------------
                if (pickupItemObj != null && pickupItemObj.name == "vaulting horse") {
                    // Standing at the vaulting horse always returns, so the prompts below are
                    // hidden there.
                    showActionText1("(A)Tobibako ");
                    if (main.buttonA()) {
                        StartCoroutine(tobibako());
                    }
                    return;
                }
                //--- Cart ---
                if (pickupItemObj != null && pickupItemObj.name == "cart") {
                    //---- return cart ---
                    if (isItemHave != -1) {
                        // When holding something, the item is released 0.6 units in front of the
                        // character and 1.5 up, and its physics is turned on so it falls into the
                        // cart; the hand is then emptied.
                        showActionText1("(A)drop into cart ");
                        if (main.buttonA()) {
                            playSound(main.SoundEffect23);
                            holdItem.transform.parent = null;
                            holdItem.transform.position = transform.position + transform.forward * 0.6f + Vector3.up * 1.5f;
                            holdItem.GetComponent<Rigidbody>().isKinematic = false;
                            holdItem = null;
                            isItemHave = -1;
                        }
                    } else {
                        //--- hold cart
                        showActionText1("(A)use cart ");
                        // With an empty hand the cart itself becomes the held item, using the
                        // pickup item number.
                        if (main.buttonA()) {
                            playSound(main.SoundEffect23);
                            isItemHave = pickupItem;
                            holdItem = pickupItemObj;
                            itemEquipRightHand(pickupItemObj, playerRightHand);
                        }
                    }
                    return;
                }
                //--- CafeFood ---
                if (pickupItemObj != null && pickupItemObj.tag == "CafeFood" && holdItem == null && money >= 120) {
                    // Cafe food is offered only with an empty hand and at least 120 money. The
                    // food is created from Resources under "foods/", and itemPickup is invoked
                    // after 0.5 seconds to finish taking it.
                    if (Main.English) {
                        showActionText1("(A)Select " + pickupItemObj.name + "(cafe)");
                    } else {
                        showActionText1("(A)" + pickupItemObj.name + "を選ぶ(cafe)");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        GameObject newItem = (GameObject)Instantiate(Resources.Load("foods/" + pickupItemObj.name), Vector3.zero, Quaternion.identity);
                        // The "(Clone)" suffix is removed because held items are identified by
                        // name, for example when a cafe order is compared with the item handed
                        // over.
                        newItem.name = newItem.name.Replace("(Clone)", string.Empty);
                        isItemHave = pickupItem;
                        holdItem = newItem;
                        money -= 120;
                        if (Main.English) {
                            pointText("-$1.2", Color.red);
                        } else {
                            pointText("-120円", Color.red);
                        }
                        Invoke("itemPickup", 0.5f);
                    }
                    return;
                }
                //--- BUY ITEM ---
                if (pickupItemObj != null && pickupItemObj.name == "item" && holdItem == null) {
                    // Bought items cost pickupBuy.price, and the English text shows that price
                    // divided by 100. Medicine names depend on pickupBuy.no 0 to 5; the name is
                    // also written to the new Medicine component so later prompts show it.
                    if (pickupBuy.price <= money) {
                        string medName = string.Empty;
                        if (pickupBuy.itemName == "medicine") {
                            if (Main.English) {
                                if (pickupBuy.no == 0) {
                                    medName = "Poison";
                                } else if (pickupBuy.no == 1) {
                                    medName = "Survive liquid";
                                } else if (pickupBuy.no == 2) {
                                    medName = "Sleeping liquid";
                                } else if (pickupBuy.no == 3) {
                                    medName = "Zombie liquid";
                                } else if (pickupBuy.no == 4) {
                                    medName = "Diuretic";
                                } else if (pickupBuy.no == 5) {
                                    medName = "AntiZombie liquid";
                                }
                                showActionText1("(A)Buy " + medName + "($" + (pickupBuy.price / 100) + ")");
                            } else {
                                if (pickupBuy.no == 0) {
                                    medName = "毒薬";
                                } else if (pickupBuy.no == 1) {
                                    medName = "蘇生薬";
                                } else if (pickupBuy.no == 2) {
                                    medName = "睡眠薬";
                                } else if (pickupBuy.no == 3) {
                                    medName = "ゾンビ薬";
                                } else if (pickupBuy.no == 4) {
                                    medName = "利尿薬";
                                } else if (pickupBuy.no == 5) {
                                    medName = "抗ゾンビ薬";
                                }
                                showActionText1("(A)" + medName + "を買う(" + pickupBuy.price + "円)");
                            }
                        } else {
                            if (Main.English) {
                                showActionText1("(A)Buy " + pickupBuy.itemName + "($" + (pickupBuy.price / 100) + ")");
                            } else {
                                showActionText1("(A)" + pickupBuy.itemName + "を買う(" + pickupBuy.price + "円)");
                            }
                        }
                        if (main.buttonA()) {
                            playSound(main.SoundEffect23);
                            money -= pickupBuy.price;
                            GameObject newItem = (GameObject)Instantiate(Resources.Load(pickupBuy.itemName), Vector3.zero, Quaternion.identity);
                            newItem.name = newItem.name.Replace("(Clone)", string.Empty);
                            // The held item number is taken from pickupBuy.no, and the Medicine
                            // component is marked as not empty.
                            isItemHave = pickupBuy.no;
                            holdItem = newItem;
                            if (pickupBuy.itemName == "medicine") {
                                Medicine med = newItem.GetComponent<Medicine>();
                                med.name = medName;
                                med.no = pickupBuy.no;
                                med.empty = false;
                            }
                            Invoke("itemPickup", 0.5f);
                        }
                    } else {
                        if (Main.English) {
                            showActionText1("Not enough money($" + (pickupBuy.price / 100) + ")");
                        } else {
                            showActionText1("お金が足りない(" + pickupBuy.price + "円)");
                        }
                    }
                    return;
                }
                // heldByOther is true when any character other than playerNo has this object in
                // either slot. The stealing and pickup rules below depend on it.
                bool heldByOther = false;
                if (pickupItemObj != null && pickupItemObj.name != "item" && pickupItemObj.tag != "CafeFood") {
                    for (int i = 0; i < Main.CharacterObjects.Count; i++) {
                        if (Main.Characters[i] == null) {
                            continue;
                        }
                        if (i == playerNo) continue;
                        if (Main.Characters[i].holdItem == pickupItemObj) {
                            heldByOther = true;
                            break;
                        } else if (Main.Characters[i].holdItem2 == pickupItemObj) {
                            heldByOther = true;
                            break;
                        }
                    }
                }
                //--------- Chair Sitdown ---------------
                if (pickupItem >= 0 && pickupItemObj != null && pickupItemObj.name == "Chair" && !isAnime("SitDown")) {
                    // Sitting on a seat object named "Chair" needs its reserveNo to be -1. A chair
                    // that is already reserved falls through to the rest of the chain.
                    if (pickupChair != null) {
                        if (pickupChair.reserveNo == -1) {
                            if (Main.Spanish) {
                                showActionText1("(A)Sitdown");
                            } else if (Main.English) {
                                showActionText1("(A)Sitdown");
                            } else {
                                showActionText1("(A)座る");
                            }
                            if (main.buttonA()) {
                                playSound(main.SoundEffect23);
                                // Sitting at one's own chair marks mission 0 and places a carried
                                // bag on the desk at a fixed local pose. The hand slot is checked
                                // first, then the second slot, and the matching slot pair is
                                // cleared.
                                if (pickupItemObj == myChair) {
                                    main.SetMissionComplete(0);
                                    //--- Take your bag to the desk ---
                                    if (holdItem != null && holdItem.name == "bag") {
                                        holdItem.transform.SetParent(myDesk.transform);
                                        holdItem.transform.localPosition = new Vector3(0.39f, 0.055f, 0.0018f);
                                        holdItem.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
                                        holdItem = null;
                                        isItemHave = -1;
                                    } else if (holdItem2 != null && holdItem2.name == "bag") {
                                        holdItem2.transform.SetParent(myDesk.transform);
                                        holdItem2.transform.localPosition = new Vector3(0.39f, 0.055f, 0.0018f);
                                        holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
                                        holdItem2 = null;
                                        isItemHave2 = -1;
                                    }
                                }
                                if (isAimWeapon()) {
                                    AimWeaponOff();
                                }
                                // Aim is turned off and any held item is dropped before sitting;
                                // the chair is reserved by setting reserveNo to this character's
                                // number.
                                if (holdItem != null) {
                                    ItemDrop();
                                }
                                //----
                                pickupChair.reserveNo = CharNo;
                                lastSittingChair = pickupChair;
                                transform.position = pickupItemObj.transform.position;
                                transform.rotation = pickupItemObj.transform.rotation;
                                anim.SetFloat("speed", 0f);
                                anim.SetBool("Crouch", false);
                                isCrouch = false;
                                // With a 70% chance the SitDown pose is used, otherwise SitDown2.
                                if (UnityEngine.Random.Range(0, 10000) < 7000) {
                                    anim.SetBool("SitDown", true);
                                } else {
                                    anim.SetBool("SitDown2", true);
                                }
                                // At a cafe chair with at least 150 money, a random order is
                                // picked from foods 0 to 10 and cafeState becomes 2. The chosen
                                // name is what a handed-over item is compared against.
                                if (money >= 150 && pickupItemObj.tag == "CafeChair") {
                                    cafeOrder = foods[UnityEngine.Random.Range(0, 11)];
                                    cafeTargeted = -1;
                                    cafeState = 2;
                                    if (Main.English) {
                                        showTalkText("I'd like\n the " + cafeOrder);
                                    } else {
                                        showTalkText(cafeOrder + "を頂戴");
                                    }
                                }
                            }
                            return;
                        }
                    }
                }
                //--- Ski ---
                if (isSki) {
                    // While on the board only get-off is available; this returns in every case,
                    // including when A is not pressed.
                    showActionText2("(A)Get off Board");
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        transform.parent = null;
                        isSki = false;
                        controller.enabled = true;
                        skiRb = null;
                    }
                    return;
                }
                // A board that is not already carried in either slot can be ridden or picked up.
                // Riding parents the character to the board and keeps its Rigidbody in skiRb;
                // picking up goes through the normal Pickup animation.
                if (!isSki && pickupItemObj != null && pickupItemObj.name == "Ski" && holdItem != pickupItemObj && holdItem2 != pickupItemObj) {
                    if (holdItem == null || holdItem.name != "Ski") {
                        if (holdItem2 == null || holdItem2.name != "Ski") {
                            if (Main.English) {
                                showActionText1("Board\n(A)Ride (B)Pickup");
                            } else {
                                showActionText1("ボード\n(A)乗る (B)拾う");
                            }
                            if (main.buttonA()) {
                                skiTrail = FindDeep(pickupItemObj, "SkiTrail").GetComponent<TrailRenderer>();
                                skiTrail.enabled = true;
                                playSound(main.SoundEffect23);
                                anim.SetFloat("speed", 0f);
                                pickupItemObj.transform.rotation = transform.rotation;
                                transform.SetParent(pickupItemObj.transform);
                                transform.localPosition = Vector3.zero;
                                transform.localRotation = Quaternion.identity;
                                skiRb = pickupItemObj.GetComponent<Rigidbody>();
                                isSki = true;
                            } else if (main.buttonB()) {
                                skiTrail = FindDeep(pickupItemObj, "SkiTrail").GetComponent<TrailRenderer>();
                                skiTrail.enabled = false;
                                playSound(main.SoundEffect23);
                                anim.SetBool("SitDown", false);
                                anim.SetTrigger("Pickup");
                                isItemHave = pickupItem;
                                holdItem = pickupItemObj;
                                Invoke("itemPickup", 0.5f);
                            }
                            return;
                        }
                    }
                }
                //----
                if (pickupItem >= 0 && holdItem == null && pickupItemObj != null) {
                    // A bag held by someone else cannot be taken. Other items held by others are
                    // offered for stealing with B. The item, CafeFood, Chair and Ski objects are
                    // excluded because they have their own handlers above.
                    if (!heldByOther || pickupItemObj.name != "bag") {
                        if (pickupItemObj.name != "item" && pickupItemObj.tag != "CafeFood" && pickupItemObj.name != "Chair" && pickupItemObj.name != "Ski") {
                            if (heldByOther) {
                                if (Main.Spanish) {
                                    showActionText1("(B)Steal " + pickupItemObj.name);
                                } else if (Main.English) {
                                    showActionText1("(B)Steal " + pickupItemObj.name);
                                } else {
                                    showActionText1("(B)盗む " + pickupItemObj.name);
                                }
                            } else if (pickupItemObj.name == "chair") {
                                if (Main.Spanish) {
                                    showActionText1("(A)Recoger " + pickupItemObj.name + "\n(B)Sitdown");
                                } else if (Main.English) {
                                    showActionText1("(A)Pickup " + pickupItemObj.name + "\n(B)Sitdown");
                                } else {
                                    showActionText1("(A)拾う " + pickupItemObj.name + "\n(B)座る");

                                }
                                if (main.buttonB() && !heldByOther) {
                                    playSound(main.SoundEffect23);
                                    transform.position = pickupItemObj.transform.position + pickupItemObj.transform.forward * 0.3f;
                                    transform.rotation = pickupItemObj.transform.rotation;
                                    anim.SetFloat("speed", 0f);
                                    anim.SetBool("Crouch", false);
                                    isCrouch = false;
                                    anim.SetBool("SitDown", true);

                                }
                            } else if (pickupItemObj.name == "medicine" && pickupMed != null) {
                                if (Main.Spanish) {
                                    showActionText1("(A)Recoger " + pickupMed.name);
                                } else if (Main.English) {
                                    showActionText1("(A)Pickup " + pickupMed.name);
                                } else {
                                    showActionText1("(A)拾う " + pickupMed.name);
                                }
                            } else {
                                if (Main.Spanish) {
                                    showActionText1("(A)Recoger " + pickupItemObj.name);
                                } else if (Main.English) {
                                    showActionText1("(A)Pickup " + pickupItemObj.name);
                                } else {
                                    showActionText1("(A)拾う " + pickupItemObj.name);
                                }
                            }
                            // The second scan stops a pickup of an item another character has in
                            // the hand. A normal pickup plays the Pickup animation and equips
                            // through itemPickup after 0.5 seconds.
                            if (main.buttonA() && !heldByOther) {
                                for (int i = 0; i < Main.CharacterObjects.Count; i++) {
                                    if (Main.Characters[i] == null) {
                                        continue;
                                    }
                                    if (i == playerNo) continue;
                                    if (Main.Characters[i].holdItem == pickupItemObj) {
                                        return;
                                    }
                                }
                                playSound(main.SoundEffect23);
                                anim.SetBool("SitDown", false);
                                anim.SetTrigger("Pickup");
                                isItemHave = pickupItem;
                                holdItem = pickupItemObj;
                                Invoke("itemPickup", 0.5f);
                                if (holdItem.name == "syringe") {
                                    syr = holdItem.GetComponent<Syringe>();
                                    if (Main.English) {
                                        showMessage("You can inject after you suck a medicine");
                                    } else {
                                        showMessage("薬液を注射器で吸えば注射できる");
                                    }
                                }
                                if (holdItem.name == "medicine") {
                                    if (Main.English) {
                                        showMessage("You can inject after you suck a medicine");
                                    } else {
                                        showMessage("薬液を注射器で吸えば注射できる");
                                    }
                                }
                                if (holdItem.name == "Cauldron") {
                                    if (Main.English) {
                                        showMessage("You can restore the zombie classmates to humans");
                                    } else {
                                        showMessage("ゾンビ同級生を人間に戻せる");
                                    }
                                }
                                if (holdItem.name == "Axe") {
                                    if (Main.English) {
                                        showMessage("You can attack the crawler zombies with the axe");
                                    } else {
                                        showMessage("斧なら這いずるゾンビを攻撃できる");
                                    }
                                }
                                // Items 108 and 107, like the named syringe, medicine, Cauldron
                                // and Axe, show a one-time hint message when picked up.
                                if (isItemHave == 108) {
                                    if (Main.English) {
                                        showMessage("The classmates attack zombies if you give a pistol");
                                    } else {
                                        showMessage("ピストルを渡せば同級生も戦う");
                                    }
                                }
                                if (isItemHave == 107) {
                                    if (Main.English) {
                                        showMessage("You can buy spare bullets in the school store");
                                    } else {
                                        showMessage("追加弾丸は売店で買えます");
                                    }
                                }
                                if (isAimWeapon()) {
                                    AimWeaponOn();
                                }
                            }
                            // Stealing takes the item straight from the victim's slot into the
                            // right hand, with no Pickup animation. The victim's opinion drops by
                            // 30, and mission 5 is marked for items below 100.
                            if (main.buttonB() && heldByOther) {
                                for (int i = 0; i < Main.CharacterObjects.Count; i++) {
                                    if (Main.Characters[i] == null) {
                                        continue;
                                    }
                                    if (i == playerNo) continue;
                                    if (Main.Characters[i].holdItem == pickupItemObj) {
                                        playSound(main.SoundEffect23);
                                        if (Main.English) {
                                            Main.Characters[i].showTalkText("I'll never forgive you");
                                        } else {
                                            Main.Characters[i].showTalkText("ゆるせない！");
                                        }
                                        if (pickupItem < 100) {
                                            main.SetMissionComplete(5);
                                        }
                                        Main.Characters[i].sendEval0(CharNo, -30f);
                                        Main.Characters[i].LookAtNow(CharNo);
                                        Main.Characters[i].isItemHave = -1;
                                        Main.Characters[i].holdItem = null;
                                        isItemHave = pickupItem;
                                        holdItem = pickupItemObj;
                                        itemEquipRightHand(pickupItemObj, playerRightHand);
                                        if (holdItem.name == "syringe") {
                                            syr = holdItem.GetComponent<Syringe>();
                                        }
                                        if (isAimWeapon()) {
                                            AimWeaponOn();
                                        }
                                        return;
                                    } else if (Main.Characters[i].holdItem2 == pickupItemObj) {
                                        playSound(main.SoundEffect23);
                                        if (Main.English) {
                                            Main.Characters[i].showTalkText("I'll never forgive you");
                                        } else {
                                            Main.Characters[i].showTalkText("ゆるせない！");
                                        }
                                        if (pickupItem < 100) {
                                            main.SetMissionComplete(5);
                                        }
                                        Main.Characters[i].sendEval0(CharNo, -30f);
                                        Main.Characters[i].LookAtNow(CharNo);
                                        Main.Characters[i].isItemHave2 = -1;
                                        Main.Characters[i].holdItem2 = null;
                                        isItemHave = pickupItem;
                                        holdItem = pickupItemObj;
                                        itemEquipRightHand(pickupItemObj, playerRightHand);
                                        if (holdItem.name == "syringe") {
                                            syr = holdItem.GetComponent<Syringe>();
                                        }
                                        if (isAimWeapon()) {
                                            AimWeaponOn();
                                        }
                                        return;
                                    }
                                }
                            }
                            // This return covers the whole empty-hand pickup block, so a pickup
                            // prompt hides everything further down.
                            return;
                        }
                    }
                }
                //replace
                if (pickupItem >= 0 && holdItem != null && holdItem.name == "syringe" && pickupItemObj != null && pickupItemObj.name == "medicine") {
                    // A held syringe can draw up a medicine on the floor. Its Syringe component
                    // takes the medicine's name and number and is marked as filled.
                    if (Main.Spanish) {
                        showActionText1("(A)Suck " + pickupMed.name);
                    } else if (Main.English) {
                        showActionText1("(A)Suck " + pickupMed.name);
                    } else {
                        showActionText1("(A)吸う " + pickupMed.name);
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        holdItem.GetComponent<Syringe>().mname = pickupMed.name;
                        holdItem.GetComponent<Syringe>().no = pickupMed.no;
                        holdItem.GetComponent<Syringe>().empty = false;
                        if (Main.English) {
                            showTalkText("I sucked " + pickupMed.name + "\nwith my syringe");
                        } else {
                            showTalkText(pickupMed.name + "を吸った");
                        }
                        // The syringe switches to syringeMat[1]. The medicine object is destroyed,
                        // and all three pickup references are cleared so no later check reads the
                        // destroyed object.
                        MeshRenderer mesh = holdItem.GetComponent<MeshRenderer>();
                        Material mate = mesh.material;
                        mesh.material = main.syringeMat[1];
                        Destroy(pickupItemObj);
                        pickupItem = -1;
                        pickupItemObj = null;
                        pickupMed = null;
                    }
                    return;
                }
                //replace
                if (pickupItem >= 0 && holdItem != null && holdItem2 == null && pickupItemObj.name != "item" && pickupItemObj.tag != "CafeFood" && pickupItemObj.name != "Chair" && pickupItemObj.name != "Ski" && !heldByOther) {
                    // With a hand item and a free second slot, picking up moves the current item
                    // to the torso and the new one into the hand. Aim is turned off before the
                    // move and on again afterwards, as in the item menu swap.
                    if (Main.Spanish) {
                        showActionText1("(A)Recoger " + pickupItemObj.name);
                    } else if (Main.English) {
                        showActionText1("(A)Pickup " + pickupItemObj.name);
                    } else {
                        showActionText1("(A)拾う " + pickupItemObj.name);
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        if (isAimWeapon()) {
                            AimWeaponOff();
                        }
                        isItemHave2 = isItemHave;
                        holdItem2 = holdItem;
                        itemEquipTorso(holdItem);
                        isItemHave = pickupItem;
                        holdItem = pickupItemObj;
                        itemEquipRightHand(pickupItemObj, playerRightHand);
                        if (holdItem.name == "syringe") {
                            syr = holdItem.GetComponent<Syringe>();
                        }
                        if (isAimWeapon()) {
                            AimWeaponOn();
                        }
                    }
                    return;
                }
                //----------
                if (n != -1 && dist2 < 1f && isItemHave == 11 && Main.Characters[n].type >= 51 && Main.Characters[n].type <= 53 && !Main.Characters[n].isDead) {
                    // Item 11 can turn a living zombie of type 51 to 53 back into a human. The
                    // item is used up and the target is unfrozen. There is no return, so later
                    // prompts can still follow.
                    if (Main.English) {
                        showActionText1("(A)Restore for human from zombie");
                    } else {
                        showActionText1("(A)ゾンビを人間に戻す");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        RestoreZombie(n);
                        Main.Characters[n].freeze = false;
                        Destroy(holdItem);
                        holdItem = null;
                        isItemHave = -1;
                    }
                }
                //----------
                if (n != -1 && isDrag == -1 && dist2 < 2f && isDrag2 == -1 && Main.Characters[n].isDead) {
                    // Dead bodies within 2 units can be injected with a filled syringe or dragged,
                    // but only when nothing is being dragged already.
                    if (isItemHave != -1 && holdItem.name == "syringe" && !syr.empty && !isAnime("Punch")) {
                        if (Main.English) {
                            showActionText1("(X)Injection");
                        } else {
                            showActionText1("(X)注入");
                        }
                        if (main.buttonX()) {
                            playSound(main.SoundEffect23);
                            LookAtNow(n);
                            transform.position = Main.Characters[n].transform.position - transform.forward * 0.5f - transform.right * 0.2f;
                            if (!isCrouch) {
                                anim.SetTrigger("Punch");
                            }
                            StartCoroutine(SyringeAttack(n));
                        }
                        return;
                    }
                    if (Main.Characters[n].type >= 50) {
                        if (Main.English) {
                            showActionText1("(A)Drag DeadZombie");
                        } else {
                            showActionText1("(A)死んだゾンビを引っ張る");
                        }
                    } else {
                        if (Main.English) {
                            showActionText1("(A)Drag " + getName(n) + "(Dead)");
                        } else {
                            showActionText1("(A)引っ張る " + getName(n) + "(死体)");
                        }
                    }
                    LookAtTarget(n);
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        // Blood is spawned at the head only while the body still has oxygen above
                        // 0. Dragging sets the crouch pose.
                        if (Main.Characters[n].oxygen > 0) {
                            SplashBlood(Main.Characters[n].playerHead.transform);
                        }
                        isDrag = n;
                        isCrouch = true;
                        anim.SetBool("Crouch", true);
                        // The drag point is chosen at random from three. Types 45, 47, 52, 53 and
                        // 54 use the root or a knee. Other bodies use either foot, or for the
                        // third choice Spine (below type 50 and type 51) or Torso (type 50).
                        if (Main.Characters[n].type == 45 ||
                            Main.Characters[n].type == 47 ||
                            Main.Characters[n].type == 54 ||
                            Main.Characters[n].type == 52 ||
                             Main.Characters[n].type == 53) {
                            int n2 = Random.Range(0, 3);
                            if (n2 == 0) {
                                dragConnect(n, "Root_M");
                            }
                            if (n2 == 1) {
                                dragConnect(n, "Knee_L");
                            }
                            if (n2 == 2) {
                                dragConnect(n, "Knee_R");
                            }
                        } else {
                            int n2 = Random.Range(0, 3);
                            if (n2 == 0) {
                                dragConnect(n, "LeftFoot");
                            }
                            if (n2 == 1) {
                                dragConnect(n, "RightFoot");
                            }
                            if (n2 == 2 && Main.Characters[n].type < 50) {
                                dragConnect(n, "Spine");
                            }
                            if (n2 == 2 && Main.Characters[n].type == 50) {
                                dragConnect(n, "Torso");
                            }
                            if (n2 == 2 && Main.Characters[n].type == 51) {
                                dragConnect(n, "Spine");
                            }
                        }
                    }
                    return;
                }
                if (main.isZombie && n != -1 && Main.Characters[n].type < 50 && !Main.Characters[n].isDead && dist2 > 0.1f && dist2 < 1f) {
                    // In zombie mode, a nearby living human whose pistol is empty but who still
                    // has magazines can be reloaded by the player. Both the character's and the
                    // weapon's counts are updated, as in the player's own reload.
                    if (Main.Characters[n].reload <= 0 && Main.Characters[n].holdItem) {
                        if (Main.Characters[n].holdItem.name == "Pistol" && Main.Characters[n].magazine > 0) {
                            showActionText1("(A) " + getName(n) + "(#" + n + ") Reload");
                            if (main.buttonA()) {
                                weapon wp = Main.Characters[n].holdItem.GetComponent<weapon>();
                                Main.Characters[n].pointText("Reload", Color.white);
                                Main.Characters[n].playSound(main.SoundEffect10);
                                Main.Characters[n].reload = wp.maxBullets;
                                wp.bullets = Main.Characters[n].reload;
                                Main.Characters[n].magazine--;
                                wp.magazine--;
                                Main.Characters[n].showTalkText(string.Empty);
                            }
                            return;
                        }
                    }
                }
                // A cafe customer (state cafe with a non-empty order) within reach is served here.
                // This block returns in every case, so nothing further down is reachable near such
                // a customer.
                if (n != -1 && dist2 > 0.1f && dist2 < 1f && Main.Characters[n].type < 50 && !Main.Characters[n].isDead && !Main.Characters[n].freeze && Main.Characters[n].state == (int)CharacterState.cafe && Main.Characters[n].cafeOrder != string.Empty) {
                    LookAtTarget(n);
                    if (holdItem != null) {
                        if (Main.English) {
                            showActionText1("(A)Give (B)Recheck order\n#" + (n + 1) + " " + getName(n));
                        } else {
                            showActionText1("(A)渡す (B)注文を確認\n#" + (n + 1) + " " + getName(n));
                        }
                        // Whatever is held is handed over. Only when its name equals cafeOrder
                        // does the player earn 150 and the stateHeartAttack coroutine start for
                        // the customer.
                        if (main.buttonA()) {
                            playSound(main.SoundEffect23);
                            Main.Characters[n].holdItem = holdItem;
                            Main.Characters[n].itemEquipRightHand(Main.Characters[n].holdItem, Main.Characters[n].playerRightHand);
                            Main.Characters[n].isItemHave = isItemHave;
                            if (Main.Characters[n].cafeOrder == holdItem.name) {
                                if (Main.English) {
                                    pointText("+$1.5", Color.yellow);
                                } else {
                                    pointText("+150円", Color.yellow);
                                }
                                money += 150;
                                StartCoroutine(stateHeartAttack(n));
                            }
                            holdItem = null;
                            isItemHave = -1;
                            return;
                        }
                    } else {
                        if (Main.English) {
                            showActionText1("(B)Recheck order\n#" + (n + 1) + " " + getName(n));
                        } else {
                            showActionText1("(B)注文を確認\n#" + (n + 1) + " " + getName(n));
                        }
                    }
                    if (main.buttonB()) {
                        playSound(main.SoundEffect23);
                        if (Main.English) {
                            Main.Characters[n].showTalkText(Main.Characters[n].cafeOrder + ",\nplease");
                        } else {
                            Main.Characters[n].showTalkText(Main.Characters[n].cafeOrder + "だよ");
                        }
                        return;
                    }
                    return;
                }
                // A sleeping human within reach offers drag and information only.
                if (n != -1 && Main.Characters[n].type < 50 && Main.Characters[n].sleep && dist2 > 0.1f && dist2 < 1f) {
                    if (Main.Spanish) {
                        showActionText1("(R)Arrastrar (L)Info.\n#" + (n + 1) + " " + getName(n));
                    } else if (Main.English) {
                        showActionText1("(R)Drag (L)Info.\n#" + (n + 1) + " " + getName(n));
                    } else {
                        showActionText1("(R)引っ張る (L)情報\n#" + (n + 1) + " " + getName(n));
                    }
                    LookAtTarget(n);
                    if (main.buttonL()) {
                        playSound(main.SoundEffect23);
                        if (informationWindow && informationNo == n) {
                            Text.text = string.Empty;
                            informationWindow = false;
                            informationNo = -1;
                        } else {
                            informationWindow = true;
                            informationNo = n;
                        }
                        return;
                    }
                    if (main.buttonR() && isDrag2 == -1 && isDrag == -1) {
                        playSound(main.SoundEffect23);
                        // StopAllCoroutines on the target is called before attaching the drag, so
                        // its running routines cannot move it while it is being dragged.
                        Main.Characters[n].StopAllCoroutines();
                        if (Main.Characters[n].type == 45 || Main.Characters[n].type == 47) {
                            dragConnect(n, "Root_M");
                        } else {
                            dragConnect(n, "RightFoot");
                        }
                        isDrag2 = n;
                        return;
                    }
                    return;
                }
                //---- Straddle getoff

                if (isStraddle != -1) {
                    // While straddling, only getting off is handled. The straddled character is
                    // unparented and its wait flag is cleared so it moves on its own again.
                    if (Main.English) {
                        showActionText2("(A)Get off");
                    } else {
                        showActionText2("(A)降りる");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        int straddled = isStraddle;
                        isStraddle = -1;
                        Main.Characters[straddled].transform.parent = null;
                        Main.Characters[straddled].wait = false;
                        anim.SetBool("SitDown", false);
                    }
                    return;
                }
                //---- Straddle
                if (n != -1 && Main.Characters[n].type < 50 && !Main.Characters[n].isDead && !Main.Characters[n].freeze && isStraddle == -1) {
                    // Straddling needs the target to be crouching (CrouchIdle or CrouchWalk) and
                    // not to have a negative opinion of this character.
                    if (Main.Characters[n].isAnime("CrouchIdle") || Main.Characters[n].isAnime("CrouchWalk")) {
                        if (dist2 > 0.1f && dist2 < 1f) {
                            if (Main.English) {
                                showActionText1("(A)Straddle\n#" + (n + 1) + " " + getName(n));
                            } else {
                                showActionText1("(A)馬乗り\n#" + (n + 1) + " " + getName(n));
                            }
                            if (main.buttonA()) {
                                playSound(main.SoundEffect23);
                                if (Main.Characters[n].reputation[CharNo] < 0f) {
                                    if (Main.English) {
                                        Main.Characters[n].showTalkText("No!");
                                    } else {
                                        Main.Characters[n].showTalkText("嫌です");
                                    }
                                    return;
                                }
                                isStraddle = n;
                                // The target is parented to the hip bone with a fixed local offset
                                // that depends on model (2 and above use another offset), and wait
                                // is set so its own logic does not move it.
                                Main.Characters[n].transform.SetParent(playerHipmaster.transform);
                                if (model >= 2) {
                                    Main.Characters[n].transform.localPosition = new Vector3(0.577f, 0.409f, -0.01f);
                                } else {
                                    Main.Characters[n].transform.localPosition = new Vector3(0f, -0.72f, 0.11f);
                                }
                                Main.Characters[n].wait = true;
                                anim.SetBool("SitDown", true);
                            }
                            return;
                        }
                    }
                }
                // Awake, unfrozen humans within reach get the main interaction menu. It always
                // returns, so the sit cycle and drag-release handlers below never run near such a
                // character.
                if (n != -1 && Main.Characters[n].type < 50 && !Main.Characters[n].isDead && !Main.Characters[n].freeze && dist2 > 0.1f && dist2 < 1f) {
                    string lastText2 = KissAskOutInterval(n);
                    if (Main.Spanish) {
                        showActionText1("(A)Hablar (B)Sígueme\n(R)Arrastrar (L)Info.\n#" + (n + 1) + " " + getName(n) + lastText2);
                    } else if (Main.English) {
                        showActionText1("(A)Talk (B)Follow me\n(R)Drag (L)Info.\n#" + (n + 1) + " " + getName(n) + lastText2);
                    } else {
                        showActionText1("(A)話す (B)ついてきて\n(R)引っ張る (L)情報\n#" + (n + 1) + " " + getName(n) + lastText2);
                    }
                    LookAtTarget(n);
                    // Follow me is refused by characters with a negative opinion of this
                    // character. Sleeping characters hear the request but their state is not
                    // changed.
                    if (main.buttonB()) {
                        playSound(main.SoundEffect23);
                        if (Main.Characters[n].reputation[CharNo] < 0f) {
                            if (Main.English) {
                                Main.Characters[n].showTalkText("No!");
                            } else {
                                Main.Characters[n].showTalkText("嫌です");
                            }
                            return;
                        }
                        if (Main.English) {
                            showTalkText("Follow me");
                        } else {
                            showTalkText("ついてきて");
                        }
                        if (!Main.Characters[n].sleep) {
                            Main.Characters[n].state = (int)CharacterState.FollowMe;
                            Main.Characters[n].goal = null;
                            Main.Characters[n].goalNo = CharNo;
                            Main.Characters[n].newGoal();
                        }
                        return;
                    }
                    // Talking needs Talkable2 to agree. A partner that is not sitting is moved 0.7
                    // units in front of the player, and startTalk2 is called on both characters.
                    if (main.buttonA()) {
                        if (Main.Characters[n].Talkable2(CharNo)) {
                            playSound(main.SoundEffect23);
                            anim.SetBool("SitDown", false);
                            anim.SetBool("SitDown2", false);
                            anim.SetBool("Sleep", false);
                            LookAtNow(n);
                            if (!Main.Characters[n].isAnime("SitDown")) {
                                Main.CharacterObjects[n].transform.position = transform.position + transform.forward * 0.7f;
                            }
                            startTalk2(n, string.Empty);
                            Main.Characters[n].startTalk2(CharNo, string.Empty);
                        }
                        return;
                    }
                    if (main.buttonL()) {
                        playSound(main.SoundEffect23);
                        if (informationWindow && informationNo == n) {
                            Text.text = string.Empty;
                            informationWindow = false;
                            informationNo = -1;
                        } else {
                            informationWindow = true;
                            informationNo = n;
                        }
                        return;
                    }
                    // Dragging a sleeping character attaches it at once. An awake one is first set
                    // into ragdoll through restoreRagDoll and frozen, then attached the same way.
                    // Types 45 and 47 are held at Root_M, all others by the right foot.
                    if (main.buttonR() && isDrag2 == -1 && isDrag == -1) {
                        playSound(main.SoundEffect23);
                        Main.Characters[n].StopAllCoroutines();
                        if (Main.Characters[n].sleep) {
                            if (Main.Characters[n].type == 45 || Main.Characters[n].type == 47) {
                                dragConnect(n, "Root_M");
                            } else {
                                dragConnect(n, "RightFoot");
                            }
                            isDrag2 = n;
                            return;
                        } else {
                            Main.Characters[n].restoreRagDoll(n, false, false);
                            if (Main.English) {
                                Main.Characters[n].showTalkText("Release me");
                            } else {
                                Main.Characters[n].showTalkText("放せー");
                            }
                            Main.Characters[n].freeze = true;
                            if (Main.Characters[n].type == 45 || Main.Characters[n].type == 47) {
                                dragConnect(n, "Root_M");
                            } else {
                                dragConnect(n, "RightFoot");
                            }
                            isDrag2 = n;
                            return;
                        }
                    }
                    return;
                }
                //--
                if (main.buttonB()) {
                    // B cycles sitType through 0 to 3, or 0 to 2 on iOS. For example, on iOS 2
                    // plus one gives 3, which is reset to 0.
                    sitType++;
                    if (sitType >= 4) {
                        sitType = 0;
                    }
                    if (Main.iOS && sitType >= 3) {
                        sitType = 0;
                    }
                    // Pose 1 crouches; pose 2 sets Bath, or on iOS plays Seiza; pose 3 plays
                    // Seiza; pose 0 returns to idle. Each one clears the flags the others set.
                    if (sitType == 1) {
                        isCrouch = true;
                        anim.CrossFade("idle", 0f);
                        anim.SetBool("Crouch", true);
                        anim.SetBool("Bath", false);
                    } else if (sitType == 2) {
                        isCrouch = false;
                        anim.CrossFade("idle", 0f);
                        anim.SetBool("Crouch", false);
                        if (Main.iOS) {
                            anim.CrossFade("Seiza", 0f);
                        } else {
                            anim.SetBool("Bath", true);
                        }
                    } else if (sitType == 3) {
                        isCrouch = false;
                        anim.SetBool("Crouch", false);
                        anim.SetBool("Bath", false);
                        anim.CrossFade("Seiza", 0f);
                    } else {
                        isCrouch = false;
                        anim.SetBool("Bath", false);
                        anim.SetBool("Crouch", false);
                        anim.CrossFade("idle", 0f);
                    }
                    // A held shield is moved to a local pose that matches crouching or standing.
                    if (holdItem && holdItem.name == "shield") {
                        if (isCrouch) {
                            holdItem.transform.localPosition = new Vector3(-0.143f, 0.589f, 0.106f);
                            holdItem.transform.localRotation = Quaternion.Euler(new Vector3(-52f, -19.4f, 5.97f));
                        } else {
                            holdItem.transform.localPosition = new Vector3(-0.216f, 0.065f, 0.2f);
                            holdItem.transform.localRotation = Quaternion.Euler(new Vector3(0f, -39.5f, 0f));
                        }
                    }
                    // The controller capsule shrinks to height 0.15 (centre 0.2) while crouching
                    // and goes back to 1.2 (centre 0.6) when standing, so the character fits under
                    // low obstacles.
                    if (controller && controller.enabled) {
                        if (isCrouch) {
                            anim.SetBool("Crouch", true);
                            controller.height = 0.15f;
                            controller.center = new Vector3(0, 0.2f, 0);
                        } else {
                            anim.SetBool("Crouch", false);
                            controller.height = 1.2f;
                            controller.center = new Vector3(0, 0.6f, 0);
                        }
                    }
                    return;
                }
                //----------
                if (isDrag != -1) {
                    // A dragged corpse can be dropped with A (not during Swing3) or thrown with L
                    // through BodyThrow; dropping also ends the crouch.
                    if (Main.English) {
                        showActionText2("deadbody (A)Drop (L)Throw");
                    } else {
                        showActionText2("死体 (A)離す (L)投げる");
                    }
                    if (main.buttonA() && !isAnime("Swing3")) {
                        playSound(main.SoundEffect23);
                        dragDisConnect(isDrag);
                        isDrag = -1;
                        isCrouch = false;
                        anim.SetBool("Crouch", false);
                    } else if (main.buttonL()) {
                        playSound(main.SoundEffect23);
                        StartCoroutine(BodyThrow());
                    }
                    return;
                }
                // A dead body held through isDrag2 uses the same drop and throw options as isDrag.
                if (isDrag2 != -1 && Main.Characters[isDrag2].isDead) {
                    if (Main.English) {
                        showActionText2("deadbody (A)Drop (L)Throw");
                    } else {
                        showActionText2("死体 (A)離す (L)投げる");
                    }
                    if (main.buttonA() && !isAnime("Swing3")) {
                        playSound(main.SoundEffect23);
                        dragDisConnect(isDrag2);
                        isDrag2 = -1;
                        isCrouch = false;
                        anim.SetBool("Crouch", false);
                    } else if (main.buttonL()) {
                        playSound(main.SoundEffect23);
                        StartCoroutine(BodyThrow());
                    }
                    return;
                }
                // A living dragged character can only be released. Its current height is stored in
                // dropPositionY.
                if (isDrag2 != -1 && !Main.Characters[isDrag2].isDead) {
                    if (Main.English) {
                        showActionText2("(A)Drop");
                    } else {
                        showActionText2("(A)離す");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        dragDisConnect(isDrag2);
                        dropPositionY = Main.Characters[isDrag2].transform.position.y;
                        isDrag2 = -1;
                    }
                    return;
                }


                // autoBender handles the three vending machines and returns true when it has taken
                // over the pass. It is tried only with an empty hand.
                if (isItemHave == -1 && autoBender(drink, "Cola")) {
                    return;
                }
                if (isItemHave == -1 && autoBender(drink2, "water_bottle")) {
                    return;
                }
                if (isItemHave == -1 && autoBender(drink3, "Cola")) {
                    return;
                }
                //---- Shop -------------
                dist = Vector3.Distance(transform.position, shop.transform.position);
                // Buying food needs the clerk within 2 units of the shop and at least 120 money.
                // The 120 goes to the clerk, and mission 3 is marked.
                if (dist < 0.6f && isItemHave == -1) {
                    int n1 = Main.shopperNo;
                    float dist1 = 99;
                    if (n1 >= 0 && Main.Characters[n1] != null && !Main.Characters[n1].isDead) {
                        dist1 = Vector3.Distance(Main.CharacterObjects[n1].transform.position, shop.transform.position);
                    }
                    if (dist1 > 2f) {
                        if (Main.English) {
                            showActionText1("You can't buy\nbecause no clerk");
                        } else {
                            showActionText1("店員がいないので\n買えない");
                        }
                    } else if (money < 120) {
                        if (Main.English) {
                            showActionText1("Not enough money($1.2)");
                        } else {
                            showActionText1("所持金が足りない(120円)");
                        }
                    } else {
                        if (Main.English) {
                            showActionText1("(A)Buy food($1.2)");
                        } else {
                            showActionText1("(A)食品を買う(120円)");
                        }
                        if (main.buttonA()) {
                            Main.Characters[Main.shopperNo].anim.SetTrigger("Greet");
                            playSound(main.SoundEffect12);
                            main.SetMissionComplete(3);
                            money -= 120;
                            Main.Characters[Main.shopperNo].money += 120;
                            if (Main.English) {
                                pointText("-$1.2", Color.red);
                            } else {
                                pointText("-120円", Color.red);
                            }
                            // Random.Range(0, 11) gives food index 0 to 10. That index is also
                            // stored as isItemHave, so the item number matches its slot in foods.
                            int foodNo = UnityEngine.Random.Range(0, 11);
                            GameObject newItem = (GameObject)Instantiate(Resources.Load("foods/" + foods[foodNo]), shop.transform.position + Vector3.up * 0.5f, Quaternion.identity);
                            newItem.name = newItem.name.Replace("(Clone)", string.Empty);
                            holdItem = newItem;
                            isItemHave = foodNo;
                            itemEquipRightHand(holdItem, playerRightHand);
                        }
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, main.points[1].transform.position);
                if (dist < 0.6f && isItemHave == -1) {
                    // The second food stand at points[1] is open only when the character at index
                    // TeacherStartNo + classMax + 4 is within 2.5 units of it. The 120 spent is
                    // not credited to anyone.
                    dist = Vector3.Distance(main.points[1].transform.position, Main.Characters[Main.TeacherStartNo + Main.classMax + 4].transform.position);
                    if (dist < 2.5f) {
                        if (money < 120) {
                            if (Main.English) {
                                showActionText1("Not enough money($1.2)");
                            } else {
                                showActionText1("所持金が足りない(120円)");
                            }
                        } else {
                            if (Main.English) {
                                showActionText1("(A)Buy food($1.2)");
                            } else {
                                showActionText1("(A)食品を買う(120円)");
                            }
                            if (main.buttonA()) {
                                playSound(main.SoundEffect12);
                                money -= 120;
                                if (Main.English) {
                                    pointText("-$1.2", Color.red);
                                } else {
                                    pointText("-120円", Color.red);
                                }
                                int foodNo = UnityEngine.Random.Range(0, 11);
                                GameObject newItem = (GameObject)Instantiate(Resources.Load("foods/" + foods[foodNo]), shop.transform.position + Vector3.up * 0.5f, Quaternion.identity);
                                newItem.name = newItem.name.Replace("(Clone)", string.Empty);
                                holdItem = newItem;
                                isItemHave = foodNo;
                                itemEquipRightHand(holdItem, playerRightHand);
                            }
                        }
                        return;
                    } else {
                        if (Main.English) {
                            showActionText1("You can't buy\nbecause no clerk");
                        } else {
                            showActionText1("店員がいないので\n買えない");
                        }
                        return;
                    }
                }
                if (isBus) {
                    showActionText2("(A)Get off " + busName);
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        isBus = false;
                        transform.parent = null;
                        // Getting off the bus unparents the character and places it 2 units to the
                        // bus's right.
                        if (busName == "bus") {
                            GameObject obj = GameObject.Find("/bus");
                            transform.position = obj.transform.position + obj.transform.right * 2f;
                        }
                    }
                    return;
                }
                //------
                if (HandShakeNo >= 0) {
                    // Releasing hands clears HandShakeNo on both sides and gives the partner a new
                    // goal.
                    if (Main.English) {
                        showActionText2("(A)Release my hands");
                    } else {
                        showActionText2("(A)手を離す");
                    }
                    if (main.buttonA()) {
                        LookAtNow(HandShakeNo);
                        anim.SetTrigger("Greet2");
                        Main.Characters[HandShakeNo].anim.SetTrigger("Greet2");
                        Main.Characters[HandShakeNo].HandShakeNo = -1;
                        Main.Characters[HandShakeNo].newGoal();
                        HandShakeNo = -1;
                    }
                    return;
                }
                if (main.buttonL()) {
                    playSound(main.SoundEffect23);
                    // L on its own cycles the information window: if it shows someone else it
                    // switches to this character, if it shows this character it closes, and if it
                    // is closed it opens on this character.
                    if (informationWindow && informationNo != CharNo) {
                        informationNo = CharNo;
                    } else if (informationWindow && informationNo == CharNo) {
                        Text.text = string.Empty;
                        informationWindow = false;
                        informationNo = -1;
                    } else {
                        informationWindow = true;
                        informationNo = CharNo;
                    }
                    return;
                }
                //-------------
                dist = Vector3.Distance(transform.position, home.transform.position);
                // NavMeshAgent.Warp is used while the agent is enabled, because the agent controls
                // the transform; otherwise the position is set directly.
                if (dist < 1f) {
                    if (Main.English) {
                        showActionText1("(A)Go to school");
                    } else {
                        showActionText1("(A)学校へ行く");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        anim.SetBool("SitDown", false);
                        anim.SetBool("Sleep", false);
                        if (agent.enabled) {
                            agent.Warp(spawnp.transform.position);
                        } else {
                            transform.position = spawnp.transform.position;
                        }
                    }
                    return;
                }
                dist = Vector3.Distance(transform.position, spawnp.transform.position);
                if (dist < 1f) {
                    if (Main.English) {
                        showActionText1("(A)Goto my home");
                    } else {
                        showActionText1("(A)家に帰る");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        anim.SetBool("SitDown", false);
                        anim.SetBool("Sleep", false);
                        if (agent.enabled) {
                            agent.Warp(home.transform.position);
                        } else {
                            transform.position = home.transform.position;
                        }
                    }
                    return;
                }

                // spawnZ3flag is set before spawnZombies, so the trigger fires only once per run
                // and spawns 10 zombies at SpawnZ3.
                if (!main.spawnZ3flag) {
                    dist = Vector3.Distance(transform.position, main.SpawnZ3.transform.position);
                    if (dist < 1f) {
                        main.spawnZ3flag = true;
                        main.spawnZombies(10, main.SpawnZ3.transform.position);
                    }
                }
                // The nearest point within 1.7 units is searched from index 2 up; points 0 and 1
                // are not seat spots. Points 3 and 18 offer sleeping, 5 and 8 a bath, 2, 4 and 17
                // sitting, and 19 the toilet.
                if (!isAnime("SitDown")) {
                    int placeNo = -1;
                    float dist3 = 999f;
                    for (int i = 2; i < main.points.Length; i++) {
                        dist = Vector3.Distance(transform.position, main.points[i].transform.position);
                        if (dist < 1.7f && dist < dist3) {
                            dist3 = dist;
                            placeNo = i;
                        }
                    }
                    if (placeNo == 3 || placeNo == 18) {
                        if (!isSleep) {
                            if (Main.English) {
                                showActionText1("(A)Sleep");
                            } else {
                                showActionText1("(A)寝る");
                            }
                            if (main.buttonA()) {
                                gunDrop();
                                playSound(main.SoundEffect23);
                                transform.position = main.points[placeNo].transform.position;
                                transform.rotation = main.points[placeNo].transform.rotation;
                                anim.SetFloat("speed", 0f);
                                anim.SetBool("Crouch", false);
                                anim.SetBool("Sleep", true);
                                isSleep = true;
                                // A living human lover within 3 units is laid down 0.3 units to
                                // the right of the sleeping spot.
                                if (lover >= 0 && !Main.Characters[lover].isDead && Main.Characters[lover].type < 50) {
                                    dist = Vector3.Distance(transform.position, Main.Characters[lover].transform.position);
                                    Debug.Log("dist=" + dist);
                                    if (dist <= 3f) {
                                        Main.CharacterObjects[lover].transform.position = main.points[placeNo].transform.position + main.points[placeNo].transform.right * 0.3f;
                                        Main.CharacterObjects[lover].transform.rotation = main.points[placeNo].transform.rotation;
                                        Main.Characters[lover].anim.SetFloat("speed", 0f);
                                        Main.Characters[lover].anim.SetBool("Crouch", false);
                                        Main.Characters[lover].anim.SetBool("Sleep", true);
                                        Main.Characters[lover].isSleep = true;
                                        Main.Characters[lover].showTalkText(string.Empty);
                                    }
                                }
                            }
                        }
                    }
                    if (placeNo == 5 || placeNo == 8) {
                        if (!isBath) {
                            if (Main.English) {
                                showActionText1("(A)Take a bath");
                            } else {
                                showActionText1("(A)風呂に入る");
                            }
                            if (main.buttonA()) {
                                gunDrop();
                                // The bath calls setupHair with a last argument of 5 for sex 1 and
                                // 4 otherwise, restores hp to hpMax, and adds 10 emotion only
                                // while emotion is below 100.
                                if (sex == 1) {
                                    main.setupHair(CharNo, hairNo, rev, hairColor, eyeColor, megane, 5);
                                } else {
                                    main.setupHair(CharNo, hairNo, rev, hairColor, eyeColor, megane, 4);
                                }
                                playSound(main.SoundEffect23);
                                transform.position = main.points[placeNo].transform.position;
                                transform.rotation = main.points[placeNo].transform.rotation;
                                anim.SetFloat("speed", 0f);
                                isCrouch = false;
                                anim.SetBool("Crouch", false);
                                anim.SetBool("SitDown", false);
                                anim.SetBool("SitDown2", false);
                                isBath = true;
                                anim.SetBool("Bath", true);
                                anim.SetBool("Sleep", false);
                                hp = hpMax;
                                if (Main.English) {
                                    showTalkText("It's feel good.");
                                } else {
                                    showTalkText("気持ちいい");
                                }
                                // The prompt returns only while not yet bathing, so once in the
                                // bath the chain goes on to the checks below.
                                if (emotion < 100f) {
                                    pointText("+10 emotion", Color.white);
                                    emotion += 10f;
                                }
                            }
                            return;
                        }
                    }
                    if (placeNo == 2 || placeNo == 4 || placeNo == 17) {
                        if (Main.English) {
                            showActionText1("(A)Sitdown");
                        } else {
                            showActionText1("(A)座る");
                        }
                        if (main.buttonA()) {
                            gunDrop();
                            playSound(main.SoundEffect23);
                            transform.position = main.points[placeNo].transform.position;
                            transform.rotation = main.points[placeNo].transform.rotation;
                            anim.SetFloat("speed", 0f);
                            anim.SetBool("Crouch", false);
                            isCrouch = false;
                            anim.SetBool("SitDown", true);
                            anim.SetBool("Sleep", false);
                        }
                        return;
                    }
                    if (placeNo == 19) {
                        if (Main.English) {
                            showActionText1("(A)Sitdown");
                        } else {
                            showActionText1("(A)トイレに座る");
                        }
                        if (main.buttonA()) {
                            gunDrop();
                            playSound(main.SoundEffect23);
                            transform.position = main.points[placeNo].transform.position;
                            transform.rotation = main.points[placeNo].transform.rotation;
                            anim.SetFloat("speed", 0f);
                            anim.SetBool("Crouch", false);
                            isCrouch = false;
                            anim.SetBool("SitDown", true);
                            anim.SetBool("Sleep", false);
                            // Using the toilet resets urine above 20 to 0, shows the amount
                            // removed and adds 10 emotion.
                            if (urine > 20) {
                                pointText("-" + urine.ToString("0"), Color.white);
                                urine = 0f;
                                playSound(main.SoundEffect13);
                                if (Main.English) {
                                    showTalkText("good");
                                } else {
                                    showTalkText("すっきり");
                                }
                                emotion += 10;
                            }
                        }
                        return;
                    }
                    // The second toilet is offered only while Main.Toilet02 is -1.
                    if (Main.Toilet02 == -1) {
                        dist = Vector3.Distance(transform.position, Main.Toilet02Pos.transform.position);
                        if (dist < 1f) {
                            if (Main.English) {
                                showActionText1("(A)Sitdown");
                            } else {
                                showActionText1("(A)トイレに座る");
                            }
                            if (main.buttonA()) {
                                gunDrop();
                                playSound(main.SoundEffect23);
                                transform.position = Main.Toilet02Pos.transform.position;
                                transform.rotation = Main.Toilet02Pos.transform.rotation;
                                anim.SetFloat("speed", 0f);
                                anim.SetBool("Crouch", false);
                                isCrouch = false;
                                anim.SetBool("SitDown", true);
                                anim.SetBool("Sleep", false);
                                if (urine > 20) {
                                    pointText("-" + urine.ToString("0"), Color.white);
                                    urine = 0f;
                                    playSound(main.SoundEffect13);
                                    if (Main.English) {
                                        showTalkText("good");
                                    } else {
                                        showTalkText("すっきり");
                                    }
                                    emotion += 10;
                                }
                            }
                            return;
                        }
                    }
                    // The loop runs over FreeSeats but reads freeSeat, so both arrays must have
                    // the same length. The nearest seat within 1 unit is chosen.
                    dist3 = 999f;
                    placeNo = -1;
                    for (int i = 0; i < Main.FreeSeats.Length; i++) {
                        dist = Vector3.Distance(transform.position, Main.freeSeat[i].transform.position);
                        if (dist < 1f) {
                            if (dist < dist3) {
                                dist3 = dist;
                                placeNo = i;
                            }
                        }
                    }
                    // If the seat's recorded user is more than 3 units away, that character is
                    // sent back to free time and the seat is cleared.
                    if (placeNo != -1 && Main.FreeSeats[placeNo] != -1) {
                        float seatOwnerDist = Vector3.Distance(Main.Characters[Main.FreeSeats[placeNo]].transform.position, Main.freeSeat[placeNo].transform.position);
                        if (seatOwnerDist > 3f) {
                            getFreeTimeGoal();
                            Main.Characters[Main.FreeSeats[placeNo]].state = (int)CharacterState.freetime;
                            Main.Characters[Main.FreeSeats[placeNo]].newGoal();
                            Main.FreeSeats[placeNo] = -1;
                        }
                    }
                    if (placeNo != -1) {
                        if (Main.English) {
                            showActionText1("(A)Sitdown");
                        } else {
                            showActionText1("(A)座る");
                        }
                        if (main.buttonA()) {
                            gunDrop();
                            playSound(main.SoundEffect23);
                            transform.position = Main.freeSeat[placeNo].transform.position;
                            anim.SetFloat("speed", 0f);
                            anim.SetBool("Crouch", false);
                            isCrouch = false;
                            anim.SetBool("SitDown", true);
                            anim.SetBool("SitDown2", false);
                            transform.rotation = Main.freeSeat[placeNo].transform.rotation;
                            // Sitting records this character in FreeSeats and clears sittingSeat
                            // for the seat before updateSeat runs.
                            Main.FreeSeats[placeNo] = CharNo;
                            Main.sittingSeat[placeNo] = -1;
                            updateSeat();
                        }
                        return;
                    }
                }
                if (myLocker) {
                    dist = Vector3.Distance(transform.position, myLocker.transform.position);
                    if (dist < 1f && !lockerWindow) {
                        showActionText1("(A)Open MyLocker");
                        if (main.buttonA()) {
                            gunDrop();
                            playSound(main.SoundEffect23);
                            GameObject con;
                            if (sex == 0) {
                                // Opening turns the door 90 degrees and moves it to a fixed local
                                // offset. The closing paths above reset it to the identity pose at
                                // local zero.
                                con = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (playerNo + 1) + "/door");
                            } else {
                                con = GameObject.Find("/SCHOOL_ALL/Menslockers/locker1/door");
                            }
                            con.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
                            con.transform.localPosition = new Vector3(0.015f, 0f, 0.523f);
                            lockerWindow = true;
                            PanelImage.enabled = true;
                        }
                        return;
                    }
                }
                // With an item in hand and not eating, A opens the item menu handled near the top
                // of this method.
                if (isItemHave != -1 && !itemWindow && !isStateEat) {
                    showActionText2("(A)Item Menu");
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        itemWindow = true;
                        PanelImage.enabled = true;
                    }
                    return;
                }
                // With an empty hand and something in the torso slot, A moves it back to the hand.
                // clearMurderNo is called when that item is named "Anbumask", and aim is turned on
                // if it is an aim weapon.
                if (isItemHave == -1 && isItemHave2 >= 0 && !isStateEat) {
                    if (Main.English) {
                        showActionText2("(A)Item equip");
                    } else {
                        showActionText2("(A)アイテム装備");
                    }
                    if (main.buttonA()) {
                        playSound(main.SoundEffect23);
                        if (holdItem2.name == "Anbumask") {
                            clearMurderNo(CharNo);
                        }
                        isItemHave = isItemHave2;
                        isItemHave2 = -1;
                        holdItem = holdItem2;
                        holdItem2 = null;
                        itemEquipRightHand(holdItem, playerRightHand);
                        if (isAimWeapon()) {
                            AimWeaponOn();
                        }
                    }
                    return;
                }
            }
        }
    }
}
