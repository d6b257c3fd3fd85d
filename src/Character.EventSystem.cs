/*
 * Runs each character's behaviour as one long coroutine. On every pass it resets the per-pass
 * state (cafe reservations, parenting, emote images and the running routine), derives a speed and
 * goalBias from the current state, and picks a state coroutine. It then waits for that coroutine
 * to finish. stateEat and stateDrink consume the held food item over a timed animation and then
 * change the stats. getDamage2 and getDamage2b apply a hit from character no2, scale it by body
 * part, and either kill the target or switch it into an escape, escape2 or capture state.
 * getDamage2b leaves out the murder-flag, reputation and money bookkeeping and the police
 * reinforcement call.
 */
namespace Yandere
{
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class Character : MonoBehaviour
{
    /// <summary>
    /// Each pass runs one state coroutine through yield return StartCoroutine, so this loop is
    /// suspended until that routine ends. It loops again only if newGoalTanomu became true while
    /// the routine ran; otherwise the coroutine finishes and the character has no driving routine
    /// until eventSystem is started again.
    /// </summary>
    IEnumerator eventSystem()
	{
		for(;;) {
			wait = false;

			cafeOrder = string.Empty;
			cafeState = 0;
			cafeTargeted = -1;
			// cafeState was just set to 0, so any chair reserved by this character is always
			// released here. Reservations held by other characters whose cafeState is also 0 are
			// released too.
			for (int i = 0; i<main.CafeChair.Length; i++) {
				chair s = main. CafeChair[i].GetComponent<chair>();
				if (s.reserveNo != -1 && Main.Characters[s.reserveNo].cafeState==0) 
					s.reserveNo = -1;
			}
			// The reservation is cleared only if it still carries this character's number, so a
			// chair another character has since reserved is left alone.
			if (lastSittingChair != null && lastSittingChair.reserveNo == CharNo) lastSittingChair.reserveNo = -1;


			// The cafe and chair resets above still run for zombies that exit here.
			if (type >= 50 && state != (int)CharacterState.zombie && state != (int)CharacterState.zombie2) yield break;  // ゾンビ素子以外のゾンビのメインスレッド終了
			if (isDead|| isExit) yield break;

			// damageMotion sets freeze, so a character playing its damage animation parks here
			// instead of starting a new routine.
			while(freeze)
				yield return null;

			if (SmileImage) SmileImage.enabled = false;
			if (NamidaImage) NamidaImage.enabled = false;
			if (WarnImage) WarnImage.enabled = false;

			// state clear    routine can be null
			if (routine != null)  StopCoroutine(routine);
			// The routine is chosen again below; if no state matches, it stays null and is logged
			// before being started.
			routine = null;

			// automatic initialize
			transform.parent = null;   

			// Ski and mobile riding both rely on parenting to another transform; the flags are
			// dropped so later code no longer treats the character as attached.
			if (isSki) {
				transform.parent = null;
				isSki = false;
			}

			if (isMobile) {
				transform.parent = null;
				isMobile = false;
				// The lover rides along on the mobile, so their object is detached as well.
				if (lover >= 0) Main.CharacterObjects[lover].transform.parent = null;
			}

			// If the player is straddling this character, the player's link is released so both
			// can move independently.
			if (Main.Characters[playerNo].isStraddle == CharNo) {
				transform.parent = null;
				Main.Characters[playerNo].isStraddle = -1;
			}


			// The states tested below are all distinct, so at most one offset applies. The
			// getEscapePos radius sets how far the goal is nudged, for example 0.30 for actToilet
			// against 1.5 for the follow, capture and club walks. freetime gets an offset only
			// when it has a goalNo but no goal object.
			goalBias = Vector3.zero;
			if (state == (int)CharacterState.FollowMe || state == (int)CharacterState.Call)
				goalBias = getEscapePos(1.5f) - transform.position; 
			if (state == (int)CharacterState.gotoCapture)
				goalBias = getEscapePos(1.5f) - transform.position; 
			if (state == (int)CharacterState.toTennisClub || state == (int)CharacterState.toSwimmingClub || state == (int)CharacterState.toGameClub || state == (int)CharacterState.toKarateClub || state == (int)CharacterState.toBaskeClub)
				goalBias = getEscapePos(1.5f) - transform.position; 
			if (state == (int)CharacterState.actToilet)
				goalBias = getEscapePos(0.30f) - transform.position;
			if (state == (int)CharacterState.physicalMeasure)
				goalBias = getEscapePos(0.40f) - transform.position;
			if (state == (int)CharacterState.freetime && goalNo >= 0 && goal == null)
				goalBias = getEscapePos(1.0f) - transform.position;

			// A conversation from the previous routine would otherwise keep running into the new
			// state.
			if (isCommunicate) stopTaklingEachOther();

			// speed management
			speed = 1;
			// Speed is built in steps: a base of 1 replaced by a per-state value, an override of
			// 0.7 for zombies, then a random factor of 0.9–1.2, ×1.1 when sex is 1 and ×0.5 when
			// crouching. Example: a crouching character with sex 1 in escape gets 3.5 × 0.9..1.2 ×
			// 1.1 × 0.5, which is about 1.73 to 2.31.
			if (state == (int)CharacterState.gotoClassRoom && type == 0)
				speed = 4.0f;
			if (state == (int)CharacterState.gotoClassRoom && type == 1)
				speed = 4.2f;

			if (state == (int)CharacterState.gotoShop)
				speed = Random.Range(1.0f, 3.6f);
			if (state == (int)CharacterState.gotoShop2)
				speed = Random.Range(0.7f, 1.4f);
			if(state == (int)CharacterState.actToilet)
				speed = 2.0f;
			if (state == (int)CharacterState.gotoAccident)
				speed = 4.0f;
			// gotoCapture is split by type, so type 45 approaches at 1.5 while every other type
			// runs at 4.0.
			if (state == (int)CharacterState.gotoCapture && type != 45)
				speed = 4.0f;
			if (state == (int)CharacterState.gotoCapture && type == 45)
				speed = 1.5f;
			if (state == (int)CharacterState.escape)
				speed = 3.5f;
			if (state == (int)CharacterState.escape2)
				speed = 3.5f;
			if (state == (int)CharacterState.FollowMe)
				speed = 2.5f;
			if (state == (int)CharacterState.Call)
				speed = 2.5f;
			if (state == (int)CharacterState.gotoLocker)
				speed = 3.5f;
			if (state == (int)CharacterState.toTennisClub)
				speed = 2.5f;
			if (state == (int)CharacterState.toBaskeClub)
				speed = 3.0f;
			if (state == (int)CharacterState.toKarateClub)
				speed = 1.5f;
			if (state == (int)CharacterState.toSwimmingClub)
				speed = 2.0f;
			if (state == (int)CharacterState.toGameClub)
				speed = 1.5f;
			if (state == (int)CharacterState.gotoGate)
				speed = Random.Range(1.2f, 2.0f);
			if (state == (int)CharacterState.gotoGate2)
				speed = Random.Range(1.2f, 2.0f);
			if (state == (int)CharacterState.freetime)
				speed = Random.Range(0.6f, 1.4f);
			// This replaces any state value. Only zombies in a zombie state reach this point,
			// because the others exited earlier.
			if (type >= 50)   // zombie
				speed = 0.7f;
			// The random factor gives characters in the same state slightly different paces.
			speed *= Random.Range(0.9f, 1.2f); 
			if (sex == 1) speed *= 1.1f;
			if (isCrouch) speed *=   0.5f;

			// next state
			if (state == (int)CharacterState.allSchoolMeetings)
				routine = stateAllSchoolMeetings();
			// Maps the state to its coroutine. calcPath is called right away only for the longer
			// walks listed here. gotoAccident and gotoCapture get a routine only when
			// isTeacher(type) holds. The finStudy, finStudyAll and gotoGate2 states have no entry
			// here and are handled below.
			if (state == (int)CharacterState.physicalMeasure)
				routine = statePhysicalMeasure();
			if (state==(int)CharacterState.gotoSchool)
				routine = stateGotoSchool();
			if (state == (int)CharacterState.gotoClassRoom) {
				routine = stateGotoClassRoom();
				calcPath();   // for performance
			}
			if (state==(int)CharacterState.freetime)
				routine = stateFreeTime();
			if (state==(int)CharacterState.gotoGate)
				routine = stateGotoGate();
			if (state==(int)CharacterState.gotoShop) {
				routine = stateGotoShop();
				calcPath();   // for performance
			}
			if (state==(int)CharacterState.afterSchool) {
				routine = stateAfterSchool();
				calcPath();   // for performance
			}
			if (state == (int)CharacterState.actToilet) {
				routine = stateGotoToilet();
				calcPath();
			}
			if (state == (int)CharacterState.gotoShop2) {
				routine = stateGotoShop2();
				calcPath();               // for optimize performance
			}

			if (state == (int)CharacterState.escape)
				routine = stateEscape();
			if (state == (int)CharacterState.escape2)
				routine = stateEscape2();
			if (state == (int)CharacterState.gotoAccident && isTeacher(type)) {
				routine = stateGotoAccident();
				calcPath();   // for performance
			}
			if (state == (int)CharacterState.gotoCapture && isTeacher(type)) {
				routine = stateGotoCapture();
				calcPath();   // for performance
			}
			if (state == (int)CharacterState.gotoLocker)
				routine = stateLocker();
			if (state == (int)CharacterState.gotoLocker2)
				routine = stateLocker2();
			if (state == (int)CharacterState.toTennisClub)
				routine = stateTennisClub();
			if (state == (int)CharacterState.toSwimmingClub)
				routine = stateSwimmingClub();
			if (state == (int)CharacterState.toGameClub)
				routine = stateGameClub();
			if (state == (int)CharacterState.toKarateClub)
				routine = statekarateClub();
			if (state == (int)CharacterState.toBaskeClub)
				routine = stateBaskeClub();
			if (state == (int)CharacterState.Call) {
				routine = stateCall();
				calcPath();   // for performance
			}
			if (state == (int)CharacterState.FollowMe) {
				routine = stateFollowMe();
				calcPath();   // for performance
			}

			if (state == (int)CharacterState.zombie)   // state == 22 zombie
				routine = stateZombie();
			if (state == (int)CharacterState.zombie2)   // zombie in school
				routine = stateZombie2();

			if (state == (int)CharacterState.home)    // 帰宅部
				routine = stateHome();
			if (state == (int)CharacterState.home2)
				routine = stateHome2();
			if (state == (int)CharacterState.attack)	// 攻撃
				routine = stateAttack();

			if (state == (int)CharacterState.cafe)
				routine = stateCafe();
			if (state == (int)CharacterState.cafeMaid) 
				routine = stateCafeMaid();

			// finStudy and finStudyAll are handled alike in both languages. Teachers (type 1)
			// speak. Students (type 0) within 2 units of their own desk speak and gain 5 inteli.
			// finStudy then goes straight to freetime. finStudyAll falls through to the club
			// routing below.
			if (Main.English) {
				if (state == (int)CharacterState.finStudy) {     // 研究室に戻  
					if (type == 1)     // 教師
						showTalkText("I'll finish\n my lecture.");
					if (type == 0) {    // 生徒
						if (Vector3.Distance (transform.position, getMyDesk (CharNo).transform.position) <= 2) {
							showTalkText ("We've finished.");
							pointText ("+5 inteligence", Color.white);
							inteli += 5;
						} 
					}
					state = (int)CharacterState.freetime;
					routine = stateFreeTime ();
				}
				if (state == (int)CharacterState.finStudyAll) {    // HRおわり  / 体育おわり
					if (type == 1) {    // 教師
						showTalkText ("That's enough for today.");
					}
					if (type == 0) {   // 生徒
						if (Vector3.Distance (transform.position, getMyDesk (CharNo).transform.position) <= 2) {
							showTalkText ("We've finished at last.");  
							pointText ("+5 inteligence", Color.white);
							inteli += 5;  
							// The pause is divided by Main.speed4, so with speed4 at 2 a student
							// waits 1 to 2.5 seconds before heading off.
							yield return new WaitForSeconds (Random.Range (2.0f, 5.0f) / Main.speed4);
						}
					}
				}
			} else {
				if (state == (int)CharacterState.finStudy) {     // 研究室に戻
					if (type == 1)     // 教師
						showTalkText ("今日はここまで");
					if (type == 0) {    // 生徒
						if (Vector3.Distance (transform.position, getMyDesk (CharNo).transform.position) <= 2) {
							showTalkText ("終わったあ");
							pointText ("+5 inteligence", Color.white);
							inteli += 5;
						} 
					}
					state = (int)CharacterState.freetime;
					routine = stateFreeTime ();
				}
				if (state == (int)CharacterState.finStudyAll) {    // HRおわり  / 体育おわり
					if (type == 1) {    // 教師
						showTalkText ("本日の授業はここまで");
					}
					if (type == 0) {   // 生徒
						if (Vector3.Distance (transform.position, getMyDesk (CharNo).transform.position) <= 2) {
							showTalkText ("全部終わったあ！");  
							pointText ("+5 inteligence", Color.white);
							inteli += 5;  
							yield return new WaitForSeconds (Random.Range (2.0f, 5.0f) / Main.speed4);
						}
					}
				}
			}

			// Routes a character to club activity by clubNo and current cosNo. A matching costume
			// goes straight to the club state. A non-matching costume goes to gotoLocker, which
			// later logic can redirect. The game club needs no costume. For sex 1, karate in
			// another costume falls to freetime, since that branch has no locker case for it.
			if (state == (int)CharacterState.finStudyAll) { // HR終わり / 体育終わり  のとき、部活は??
				if (sex == 1) {

					if (clubNo == (int)Club.tennis && cosNo == 2) {
						state = (int)CharacterState.toTennisClub;
						routine = stateTennisClub();
					} else if (clubNo == (int)Club.basket && cosNo == 2) {
						state = (int)CharacterState.toBaskeClub;
						routine = stateBaskeClub();
					} else if (clubNo == (int)Club.swimming && cosNo == 1) {
						state = (int)CharacterState.toSwimmingClub;
						routine = stateSwimmingClub();
					} else if (clubNo == (int)Club.karate && cosNo == 0) {
						state = (int)CharacterState.toKarateClub;
						routine = statekarateClub();
					} else if (clubNo == (int)Club.game) {
						state = (int)CharacterState.toGameClub;
						routine = stateGameClub();
					} else if (clubNo == (int)Club.tennis && cosNo != 2) {
						state = (int)CharacterState.gotoLocker;
						routine = stateLocker();
					} else if (clubNo == (int)Club.swimming && cosNo != 1) {
						state = (int)CharacterState.gotoLocker;
						routine = stateLocker();
                    } else if (clubNo == (int)Club.basket && cosNo != 2)
                    {
                        state = (int)CharacterState.gotoLocker;
                        routine = stateLocker();
                    }
                    else {
						state = (int)CharacterState.freetime;
						routine = stateFreeTime ();
					}
				} else {   // male
					if (clubNo == (int)Club.tennis && cosNo != 5) {
						state = (int)CharacterState.gotoLocker;
						routine = stateLocker();
					} else if (clubNo == (int)Club.tennis && cosNo == 5) {
						state = (int)CharacterState.toTennisClub;
						routine = stateTennisClub();
					} else if (clubNo == (int)Club.swimming && cosNo != 3) {
						state = (int)CharacterState.gotoLocker;
						routine = stateLocker();
                    } else if (clubNo == (int)Club.swimming && cosNo == 3) {
						state = (int)CharacterState.toSwimmingClub;
						routine = stateSwimmingClub();
					} else 	if (clubNo == (int)Club.game) {
						state = (int)CharacterState.toGameClub;
						routine = stateGameClub();
                    } else 	if (clubNo == (int)Club.karate && cosNo != 11) {
						state = (int)CharacterState.gotoLocker;
						routine = stateLocker();
                    }
                    else if (clubNo == (int)Club.karate && cosNo == 11) {
						state = (int)CharacterState.toKarateClub;
						routine = statekarateClub();
					} else if (clubNo == (int)Club.basket && cosNo != 5) {
						state = (int)CharacterState.gotoLocker;
						routine = stateLocker();
                    }
                    else if (clubNo == (int)Club.basket && cosNo == 5) {
						state = (int)CharacterState.toBaskeClub;
						routine = stateBaskeClub();
					} else {
						state = (int)CharacterState.freetime;
						routine = stateFreeTime ();
					}
				}
			}

			// This runs after the club routing, so it can redirect a locker trip chosen there as
			// well as a gotoLocker state that came in directly. If the costume already fits the
			// taikuNo activity (sex 1: 1 tennis/2, 2 swimming/1, 4 karate/0, 5 basket/2), the
			// character skips the locker. Otherwise gotoLocker and stateLocker stay.
			if (state == (int)CharacterState.gotoLocker && taikuNo != 0) {  // 授業中で体育なら
				if (sex == 1) {
					if (taikuNo == 1 && cosNo == 2) {
						state = (int)CharacterState.toTennisClub;
						routine = stateTennisClub();
					} else if (taikuNo == 2 && cosNo == 1) {
						state = (int)CharacterState.toSwimmingClub;
						routine = stateSwimmingClub();
                    } else if (taikuNo == 4 && cosNo == 0) {
                        state = (int)CharacterState.toKarateClub;
                        routine = statekarateClub();
                    }
					else if (taikuNo == 5 && cosNo == 2) {
						state = (int)CharacterState.toBaskeClub;
						routine = stateBaskeClub();
					}
				} else {
					if (taikuNo == 1 && cosNo == 5) {
						state = (int)CharacterState.toTennisClub;
						routine = stateTennisClub();
					} else if (taikuNo == 2 && cosNo == 3) {
						state = (int)CharacterState.toSwimmingClub;
						routine = stateSwimmingClub();
                    } else if (taikuNo == 4 && cosNo == 11) {
                        state = (int)CharacterState.toKarateClub;
                        routine = statekarateClub();
                    }
                    else if (taikuNo == 5 && cosNo == 5) {
						state = (int)CharacterState.toBaskeClub;
						routine = stateBaskeClub();
					}
				}

			}

			// gotoGate2 gets its routine only here. Characters wearing the listed costumes visit
			// the locker (gotoLocker2) first; everyone else walks to the gate directly.
			if (state == (int)CharacterState.gotoGate2)  {   // 体育終わり
				if (sex == 1) {
					if (cosNo==1) {
						state=(int)CharacterState.gotoLocker2;
						routine=stateLocker2();
					} else {
						routine = stateGotoGate2();
					}
				} else {
					// For the other sex, costumes 3 to 6 and 11 trigger the locker trip.
					if ((cosNo >= 3 && cosNo <= 6) || cosNo == 11) {
						state=(int)CharacterState.gotoLocker2;
						routine=stateLocker2();
					} else {
						routine=stateGotoGate2();
					}
				}
            }

   			// A state of -1 means no state was assigned, so the character falls back to free time.
   			if (state == -1) {
				state = (int)CharacterState.freetime;
				routine = stateFreeTime();
			}

			// Cleared just before the routine starts, so only a request made while this routine
			// runs can keep the loop going.
			newGoalTanomu = false;
			if (routine == null)
				Debug.Log("#" + CharNo + " state" + (CharacterState)state + " clubNo=" + clubNo + "type=" + type + " no=" + CharNo);
			yield return StartCoroutine(routine);

			// Without such a request the loop ends and eventSystem completes.
			if (!newGoalTanomu) break;
		}
	}

	/// <summary>
	/// Exits at once, hiding the item panel, unless a food item is actually held.
	/// </summary>
	IEnumerator stateEat() {
		if (holdItem == null || isItemHave < 0 || !isFoods (holdItem)) {    // ゴミは食べられない
			itemWindow = false;
			PanelImage.enabled = false;
			yield break;
		}
		// isStateEat marks the whole eating sequence; every exit path below resets it.
		isStateEat = true;

		// The item number is kept locally while isItemHave stays at -1 for the 5.5 seconds of
		// animation. It is restored just before each itemDelete call.
		int itemNo = isItemHave;
		isItemHave = -1;  // ダメージ受けないためのおまじない
		anim.SetTrigger ("Eat");
		yield return new WaitForSeconds (1.5f);
		EatOrDrinkSound ();
		yield return new WaitForSeconds (4.0f);

		// After the waits the held object is checked again, since it may no longer be food when
		// the meal ends.
		if (!isFoods (holdItem)) {   //  食事してる途中で死んだ場合などはここで終わり
			itemWindow = false;
			PanelImage.enabled = false;
			isStateEat = false;
			yield break;
		}
		// Hunger is floored at 0, power capped at 100 and hp capped at hpMax. Example: hungry 30
		// becomes 0, not -20.
		hungry -= 50;
		if (hungry < 0) hungry = 0;
		pointText ("-50hungry", Color.white);
		emotion += 10;
		pointText ("+10emotion", Color.yellow);
		power += 30;
		if (power > 100) power = 100;
		hp += 30;
		if (hp > hpMax) hp = hpMax;
		if (Main.English)
			showTalkText ("delicious");
		else
			showTalkText ("うまい");

		// For this item the normal effects are applied first. The item is then deleted, and after
		// another 6.5 seconds the eater is killed; if it is the player, the game is over.
		if (itemNo == 12) {  // カレーうどん
			isItemHave = itemNo;
			itemDelete ();
			itemWindow = false;
			PanelImage.enabled = false;

			yield return new WaitForSeconds(4.0f);
			if (Main.English)
				showTalkText ("stomachache");
			else
				showTalkText ("お腹が痛い");
			yield return new WaitForSeconds(2.5f);
			kill(transform.forward, 10, 0);
			if (CharNo == playerNo) {
				Main.isGameOver = true;
				main.playBGM (main.SoundEffect21);
			}
			isStateEat = false;
			itemWindow = false;
			PanelImage.enabled = false;
			yield break;
		}
		isItemHave = itemNo;
		itemDelete();
		isStateEat = false;
		itemWindow = false;
		PanelImage.enabled = false;
	}
	/// <summary>
	/// Same sequence as stateEat. Entry requires isFoods, but the mid-animation check requires
	/// isDrink. A drink gives -30 hungry, +20 power and +20 hp, with no emotion change.
	/// </summary>
	IEnumerator stateDrink() {
		if (holdItem == null || isItemHave < 0 || !isFoods (holdItem)) {
			itemWindow = false;
			PanelImage.enabled = false;
			yield break;
		}
		isStateEat = true;
		int itemNo = isItemHave;
		isItemHave = -1;  // ダメージ受けないためのおまじない
		anim.SetTrigger("Eat");
		yield return new WaitForSeconds(2.0f);
		playSound(main.SoundEffect24);
		yield return new WaitForSeconds(3.5f);
		if (!isDrink(holdItem)) {   //  飲んでる途中で死んだ場合などはここで終わり
			itemWindow = false;
			PanelImage.enabled = false;
			isStateEat = false;
			yield break;
		}
		hungry -= 30;
		if (hungry < 0) hungry = 0;
		pointText ("-30hungry", Color.white);
		power += 20;
		if (power > 100) power = 100;
		hp += 20;
		if (hp > hpMax) hp = hpMax;
		if (Main.English)
			showTalkText ("delicious");
		else
			showTalkText ("うまい");
		isItemHave = itemNo;
		itemDelete();
		isStateEat = false;
		itemWindow = false;
		PanelImage.enabled = false;
	}
	/// <summary>
	/// Holds the character in freeze (which parks the eventSystem loop), waits until the damage
	/// animation stops, then splashes the given part and kills the character with a third argument
	/// of 0.5.
	/// </summary>
	IEnumerator damageMotion(string parts) { 
		freeze = true;
		anim.SetTrigger("damage");
		while(isAnime("damage"))
			yield return null;
		splash(parts);  
		kill(transform.forward, 10, 0.5f);
	}

	/// <summary>
	/// Applies one hit from character no2. While timer3 is positive, further hits are ignored; each
	/// accepted hit sets it to 0.5. Damage is first scaled by 1.3 and then by body part. Example:
	/// 20 becomes 26, and 52 on the head.
	/// </summary>
	public void getDamage2(int no2, string parts, Vector3 pos, Vector3 forward, float attackpower, float damage) {  // ダメージを受ける  Damage is taken.
		if (isExit)  return;

		// やられた側の処理
		if (timer3 > 0) return;

		timer3 = 0.5f;
		damage = 1.3f * damage;

		if (Main.BloodOk) {
			playSound(main.SoundEffect7);
			GameObject prefab2 = GameObject.Instantiate(BloodEffect, pos, Quaternion.identity);  //splash
			Destroy(prefab2,3.0f);
		}

		// すでに死んでるか寝ているとき
		if (isDead || isRagDoll) {
			// Hitting a body only pushes the hip and torso rigidbodies with an impulse along
			// forward plus up. When the player strikes, the murder flags are updated too: cleared
			// for a zombie target, set for a human one.
			if (no2 == playerNo) Main.Characters[no2].emotion += 1;
            if (playerHipmaster.GetComponent<Rigidbody>())
                playerHipmaster.GetComponent<Rigidbody>().AddForce (forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
            if (playerTorso.GetComponent<Rigidbody>())
                playerTorso.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
			if (no2 == playerNo) {
				if (type >= 50) {
					clearMurderNo (no2);
					Main.Characters[no2].nowMurder = false;
					Main.Characters[no2].nowSwing = false;
				} else {
					Main.Characters[no2].nowMurder = true;
					if (main.isZombie) clearMurderNo (no2);
				}
			}
			return;
		}

		// This is a substring match on the part name. Head or neck is tested first, so such a hit
		// is doubled and never gets the torso bonus. A torso hit multiplies damage by 1.5 and also
		// doubles the knock-back force.
		if (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0) {   // 首と頭なら致命傷
			damage *= 2;
		} else if (parts.IndexOf("Torso") >= 0 || parts.IndexOf("Hips") >= 0 || parts.IndexOf("Spine") >= 0 || parts.IndexOf("HipMaster") >= 0) {// 胴体なら少し致命傷
			damage *= 1.5f;
			attackpower *= 2;
		}

		// Zombie target. When the player is the attacker, any murder state is cleared, a freeze is
		// lifted and main.isZombie is set, so hitting zombies is not treated as murder.
		if (type >= 50) {  // for zombie
			playSound(main.SoundEffect6);
			if (no2 == playerNo) {
				clearMurderNo (no2);
				if (Main.Characters[no2].freeze) {
					Main.Characters[no2].freeze = false;
				}
				Main.Characters[no2].nowMurder = false;
				Main.Characters[no2].nowSwing = false;
				main.isZombie = true;
			}
			hp -= damage;
			emotion -= 30;
			// Attackers with type 4 or below change everyone's reputation by damage/60, so a
			// 52-damage hit passes about 0.87.
			if (Main.Characters[no2].type <= 4)
				main.setAllReputation(no2, damage / 60);
			// A player kill adds to both kill counters. Missions 7, 8 and 9 are completed once the
			// environment count reaches 10, 100 and 200, and mission 6 on every kill.
			if (hp <= 0) {
				if (no2 == playerNo) {
                    Main.Characters[no2].zombieKillCount++;
                    main.Environment.zombieKillerCount++;
					if (main.Environment.zombieKillerCount >= 10)
						main.SetMissionComplete (7);
					if (main.Environment.zombieKillerCount >= 100)
						main.SetMissionComplete (8);
					if (main.Environment.zombieKillerCount >= 200)
						main.SetMissionComplete (9);
					main.SetMissionComplete (6);
				}
				if (no2 != playerNo && Main.Characters[no2].type == 0)  // 生徒が殺した
					main.SetMissionComplete (10);

				// Killing a zombie gives the attacker 90% of its money and leaves it 10%. Example:
				// 100 gives the attacker 90, and the zombie keeps 10.
				Main.Characters[no2].money += (int)(money * 0.9f);
				money = (int)(0.1f * money);
				pointText ("Killed", Color.red);
				kill(forward, attackpower, 0);
				Main.Characters[no2].emotion += 10;
				if (CharNo == playerNo) {
					Main.isGameOver = true;
					main.playBGM (main.SoundEffect21);
				}
				if (no2 == playerNo) {
                    if (no2 != playerNo)
						Main.Characters[no2].anim.SetTrigger("Joy");
					main.webApiInc("AllZomKilled", 1);
				}
			} else {
                // A surviving zombie drops to a crawl; the damage trigger fires only on the first
                // hit, while it is still upright.
                pointText ("-" + damage + "hp", Color.red);
                if (!isCrouch && anim)  {
                    anim.SetTrigger("damage");
                }
                Main.Characters[no2].emotion += 3;
                isCrouch = true;
                if (anim) anim.SetBool("ZomCrawl", true);
                if (anim) anim.SetBool("ZomWalk", false);
			}
		} else {
			killedVoice(CharNo);
			if (no2 == playerNo) {
				Main.Characters[no2].nowMurder = true;   // for player
				if (main.isZombie) clearMurderNo (no2);   // for player
			}
			// Human target. The reputation loss is damage/4 with a floor of 2. Example: 26 damage
			// gives -6.5, and 5 damage gives -2 instead of -1.25.
			hp -= damage;
			emotion -= 30;
			float point = damage / 4;
			if (point < 2) point = 2;
			if (Main.Characters[no2].type <=4)
				setReputation(CharNo, no2, -point);
			// On a human kill the attacker takes 10% of the money only when no2 is 70 or less,
			// while the victim keeps 90%. Example: 100 gives +10 to the attacker, and the victim
			// keeps 90.
			if (hp <= 0) {
				pointText ("Killed", Color.red);
				if (no2 <= 70)
					Main.Characters[no2].money += (int)(money * 0.1f);
				money = (int)(0.9f * money);
				kill(forward, attackpower, 0);
				Main.Characters[no2].emotion += 10;
				if (CharNo == playerNo) {
					Main.isGameOver = true;
					main.playBGM (main.SoundEffect21);
				}
				// Types 1 to 4 count as teacher kills. The human kill count grows only for the
				// player, and only outside zombie mode.
				if (type >= 1 && type <= 4)
					Main.teacherKillCount++;
				if (main.isZombie == false && no2 == playerNo)
					Main.humanKillerCount++;
			} else {
				// A sleeping victim is pulled out of its ragdoll before reacting.
				if (sleep) {
					restoreRagDoll(CharNo, true, true);
					sleep = false;
				}
                pointText ("-" + damage + "hp", Color.red);
                if (anim)
				    anim.SetTrigger("damage");
                Main.Characters[no2].emotion += 3;
				if (Main.English)
					showTalkText ("Ouch!");
				else
					showTalkText ("痛い");
				// Types 40 to 44 and type 47 flee into escape2 unless they are already there. Type
				// 45 calls for backup instead of fleeing. Any other type flees into escape and
				// remembers no2 as murderNo.
				if (type >= 40 && type < 45 && state != (int)CharacterState.escape2) {    // 桜以外の警察官
					state = (int)CharacterState.escape2;
					newGoal();
				}
				else if (type == 47 && state != (int)CharacterState.escape2) {    // 防犯委員
					state = (int)CharacterState.escape2;
					newGoal();
				} else if (type == 45) {    // 警察官（桜）
					if (Main.English) {
						showTalkText ("Send reinforcements");
						Main.Characters[playerNo].showMessage("Sakura(#" + CharNo + "):Send reinforcements");
					} else {
						showTalkText ("応援要請");
						Main.Characters[playerNo].showMessage("Sakura(#" + CharNo + ")より応援要請");
					}
					// Every other living, present type-45 character that is not already capturing
					// is sent to capture no2, with this character recorded as the reporter. goal
					// is cleared so that newGoal uses goalNo.
					for (int i = 0; i < Main.CharacterObjects.Count; i++) {
						if (i == CharNo) continue;
						if (Main.Characters[i] == null) continue;
						if (Main.Characters[i].isDead) continue;
						if (Main.Characters[i].isExit) continue;
						if (Main.Characters[i].type == 45 && Main.Characters[i].state != (int)CharacterState.gotoCapture) {
							Main.Characters[i].reportNo = CharNo;  // 応援を呼んだのが自分であり
							Main.Characters[i].murderNo = no2;  // その原因は主人公
							Main.Characters[i].state = (int)CharacterState.gotoCapture;
							Main.Characters[i].goal = null;
							Main.Characters[i].goalNo = no2;  // 主人公（殺した相手）
							Main.Characters[i].newGoal();
							if (i != CharNo) {
								if (Main.English)
									Main.Characters[i].showTalkText ("roger");
								else
									Main.Characters[i].showTalkText ("了解");
							}
						}
					}
				} else if (state != (int)CharacterState.escape) {
					murderNo = no2;
					state=(int)CharacterState.escape;
					newGoal();
				}
			}
		}
	}

    // クンランのゴーレム用
	public void getDamage2b(int no2, string parts, Vector3 pos, Vector3 forward, float attackpower, float damage) {  // ダメージを受ける  Damage is taken.
		// Same hit flow as getDamage2, minus the attacker-side bookkeeping. There are no murder
		// flags, reputation changes or money transfer. Zombie hits never touch the attacker's
		// flags, and every surviving non-zombie simply flees into escape2.
		if (isExit)  return;

		// やられた側の処理
		if (timer3 > 0) return;

		timer3 = 0.5f;
		damage = 1.3f * damage;

		if (Main.BloodOk) {
			playSound(main.SoundEffect7);
			GameObject prefab2 = GameObject.Instantiate(BloodEffect, pos, Quaternion.identity);  //splash
			Destroy(prefab2,3.0f);
		}

		// すでに死んでるか寝ているとき
		if (isDead || isRagDoll) {
			// Hitting a body only moves the ragdoll and adds a point of emotion for the player;
			// nothing else changes.
			if (no2 == playerNo) Main.Characters[no2].emotion += 1;
            if (playerHipmaster.GetComponent<Rigidbody>())
                playerHipmaster.GetComponent<Rigidbody>().AddForce (forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
            if (playerTorso.GetComponent<Rigidbody>())
                playerTorso.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
			return;
		}

		if (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0) {   // 首と頭なら致命傷
			damage *= 2;
		} else if (parts.IndexOf("Torso") >= 0 || parts.IndexOf("Hips") >= 0 || parts.IndexOf("Spine") >= 0 || parts.IndexOf("HipMaster") >= 0) {// 胴体なら少し致命傷
			damage *= 1.5f;
			attackpower *= 2;
		}

		// The zombie kill counters and missions match getDamage2, but the zombie's money is left
		// untouched.
		if (type >= 50) {  // for zombie live
			playSound(main.SoundEffect6);
			hp -= damage;
			emotion -= 30;
			if (hp <= 0) {
				if (no2 == playerNo) {
					Main.Characters[no2].zombieKillCount++;
					main.Environment.zombieKillerCount++;
					if (main.Environment.zombieKillerCount >= 10)
						main.SetMissionComplete (7);
					if (main.Environment.zombieKillerCount >= 100)
						main.SetMissionComplete (8); 
					if (main.Environment.zombieKillerCount >= 200)
						main.SetMissionComplete (9);
					main.SetMissionComplete (6);
				}
				if (no2 != playerNo && Main.Characters[no2].type == 0)  // 生徒が殺した
					main.SetMissionComplete (10);
				pointText ("Killed", Color.red);
				kill(forward, attackpower, 0);
				Main.Characters[no2].emotion += 10;
				if (CharNo == playerNo) {
					Main.isGameOver = true;
					main.playBGM (main.SoundEffect21);
				}
			} else {
                pointText ("-" + damage + "hp", Color.red);
                if (!isCrouch)  {
                    anim.SetTrigger("damage");
                }
                Main.Characters[no2].emotion += 3;
                isCrouch = true;
                anim.SetBool("ZomCrawl", true);
                anim.SetBool("ZomWalk", false);
			}
		} else {
			killedVoice(CharNo);
			hp -= damage;
			emotion -= 30;
			// Teacher and human kill counts follow the same rules as getDamage2.
			if (hp <= 0) {
				pointText ("Killed", Color.red);
				kill(forward, attackpower, 0);
				Main.Characters[no2].emotion += 10;
				if (CharNo == playerNo) {
					Main.isGameOver = true;
					main.playBGM (main.SoundEffect21);
				}
				if (type >= 1 && type <= 4)
					Main.teacherKillCount++;
				if (main.isZombie == false && no2 == playerNo)
					Main.humanKillerCount++;
			} else {
				if (sleep) {
					restoreRagDoll(CharNo, true, true);
					sleep = false;
				}
                pointText ("-" + damage + "hp", Color.red);
                anim.SetTrigger("damage");
                Main.Characters[no2].emotion += 3;
				if (Main.English)
					showTalkText ("Ouch!");
				else
					showTalkText ("痛い");
				// Unlike getDamage2, every surviving human victim, police included, flees into
				// escape2, and no reinforcements are called.
				if (state != (int)CharacterState.escape2) {
					state=(int)CharacterState.escape2;
					newGoal();
				}
			}
		}
	}

    
}//class

}//namespace
