/*
 * Handles one character's conversations and social reactions. Talkable2 decides whether a
 * character accepts a talk. startTalk and startTalk2 open a talk and set isCommunicate, talkingNo,
 * lastCommunicateNo and the timer2 cooldown. The stateTalk coroutine reads those fields after a
 * delay and, through sendEval on the partner, changes emotion and reputation. stopTalking clears
 * them again. The group commands and report redirect nearby characters by setting state and goal
 * fields before calling newGoal. GameOver, GameOver2, Zombie and Mob poll buttons, timers and
 * movement on every call, so they run as per-frame handlers.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections.Generic;

namespace Yandere
{
	public partial class Character : MonoBehaviour {

		/// <summary>
		/// Checks whether this character accepts a talk from character no2. The first checks (dead,
		/// already talking, isMobile, state -1, freeze, sleep, type 50 or more) refuse silently.
		/// The language-specific checks put a refusal reason in the talk balloon. The final
		/// distance check is silent again.
		/// </summary>
		public bool Talkable2 (int no2) {
			if (isDead) {
				return false;
			}
			if (isCommunicate) {
				return false;
			}
			if (isMobile) {
				return false;
			}
			if (state == -1) {
				return false;
			}
			if (freeze) {
				return false;
			}
			if (sleep) {
				return false;
			}
			if (type >= 50) {
				return false;
			}

			if (Main.English) {
				// A repeat talk with the same partner is blocked while reputation toward no2 is
				// under 60 and greenTimer is not running. For example, reputation 59 is refused
				// and 60 passes. The countdown shown is timer2 cut down to a whole number.
				if (lastCommunicateNo == no2 && reputation [no2] < 60 && main.Environment.greenTimer <= 0f) {
					showTalkText ("I'm sorry\nWe already talked\n(" + (int)timer2 + "sec)");
					return false;
				}
				// timer2 is the cooldown set by startTalk or startTalk2, and any positive value
				// refuses. Only the waiting message has a Spanish variant inside the English
				// branch.
				if (timer2 > 0) {
					if (Main.Spanish) {
						showTalkText ("sólo un momento\n(" + (int)timer2 + "sec)");
					} else {
						showTalkText ("just a moment\n(" + (int)timer2 + "sec)");
					}
					return false;
				}
				if (state == (int)CharacterState.gotoClassRoom || state == (int)CharacterState.escape || state == (int)CharacterState.escape2 || state == (int)CharacterState.gotoCapture || state == (int)CharacterState.gotoAccident) {
					showTalkText ("I'm busy");
					return false;
				}
				// Characters whose heights differ by more than 0.1 are refused, for example when
				// one of them is on stairs.
				if (Mathf.Abs (transform.position.y - Main.CharacterObjects [no2].transform.position.y) > 0.1f) {
					showTalkText ("It's disturbing others");
					return false;
				}
				// This tiredness check exists only in the English branch: type 0 with power under
				// 30 refuses. The Japanese branch below has no such check.
				if (type == 0) {
					if (power < 30f) {
						showTalkText ("Sorry\nI'm tired");
						return false;
					}
				}
				if (isAnime ("Sleep")) {
					showTalkText ("I'm sleepy ");
					return false;
				}
			} else {
				// Mirrors the English checks, but picks the wording by sex.
				if (lastCommunicateNo == no2 && reputation [no2] < 60 && main.Environment.greenTimer <= 0f) {
					if (sex == 0) {
						showTalkText ("さっき話したでしょ\n(" + (int)timer2 + "秒)");
					} else {
						showTalkText ("さっき話したじゃん\n(" + (int)timer2 + "秒)");
					}
					return false;
				}
				if (timer2 > 0) {
					if (sex == 0) {
						showTalkText ("ちょっと待って\n(" + (int)timer2 + "秒)");
					} else {
						showTalkText ("ちょっと\n待っててよ\n(" + (int)timer2 + "秒)");
					}
					return false;
				}
				if (state == (int)CharacterState.gotoClassRoom || state == (int)CharacterState.escape || state == (int)CharacterState.escape2 || state == (int)CharacterState.gotoCapture || state == (int)CharacterState.gotoAccident) {
					if (sex == 0) {
						showTalkText ("今忙しいの");
					} else {
						showTalkText ("今忙しいんだ");
					}
					return false;
				}
				if (Mathf.Abs (transform.position.y - Main.CharacterObjects [no2].transform.position.y) > 0.1f) {
					showTalkText ("ここでは邪魔になるよ");
					return false;
				}
				if (isAnime ("Sleep")) {
					showTalkText ("眠い");
					return false;
				}
			}
			// The pair must stand between 0.2 and 1 apart. For example, 1.05 returns false with no
			// balloon text.
			float dist = Vector3.Distance (transform.position, Main.CharacterObjects [no2].transform.position);
			if (dist < 0.2f || dist > 1f) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Opens a talk with no2 and schedules its outcome. It faces the partner, records it in
		/// lastCommunicateNo and talkingNo, sets a 40 to 99 cooldown, shows the line, then starts
		/// stateTalk, which later decides praise or criticism.
		/// </summary>
		public bool startTalk(int no2,string text)
		{
			// Both indexes must fit reputation, because reputation[CharNo] is incremented below
			// and stateTalk reads reputation[no2].
			if (CharNo < 0 || no2 < 0) {
				return false;
			}
			if (CharNo >= reputation.Length) {
				return false;
			}
			if (no2 >= reputation.Length) {
				return false;
			}
			// pushTalk is paired with the popTalk in stopTalking, which runs only while
			// isCommunicate is true.
			pushTalk ();
			state = (int)CharacterState.talking;
			anim.SetFloat ("speed", 0);
			if (CharNo == playerNo) {
				AimX = 0;
				AimY = 0;
			}
			LookAtNow (no2);
			lookTarget = no2;
			this.LookAtTarget (no2);
			lastCommunicateNo = no2;
			isCommunicate = true;
			talkingNo = no2;
			// The integer overload of Random.Range excludes its maximum, so the cooldown is 40 to
			// 99.
			timer2 = Random.Range (40,100);
			reputation[CharNo]++;
			// An empty line is replaced with a generic whisper so the balloon is never blank at
			// the start.
			if (text==string.Empty) {
				if (Main.English) {
					text = "buzz-buzz";
				} else {
					text = "ひそひそ";
				}
			}
			showTalkText (text);
			if (!isAnime ("SitDown")) {
				personalSpace ();
			}
			// stateTalk reads isCommunicate and talkingNo, so they must be set before it starts.
			StartCoroutine (stateTalk (no2));
			talkTimer = 20;
			return true;
		}
		/// <summary>
		/// Does the same setup as startTalk but starts no stateTalk, so no praise or criticism
		/// follows. The caller is left to end the talk with stopTalking. The player gets a shorter
		/// cooldown of 20 to 34.
		/// </summary>
		public bool startTalk2(int no2,string text)
		{
			if (CharNo < 0 || no2 < 0) {
				return false;
			}
			if (CharNo >= reputation.Length) {
				return false;
			}
			if (no2 >= reputation.Length) {
				return false;
			}
			pushTalk ();
			state = (int)CharacterState.talking;
			anim.SetFloat ("speed", 0);
			if (CharNo == playerNo) {
				AimX = 0;
				AimY = 0;
			}
			LookAtNow (no2);
			lookTarget = no2;
			this.LookAtTarget (no2);
			lastCommunicateNo = no2;
			isCommunicate = true;
			talkingNo = no2;
			if (CharNo == playerNo) {
				timer2 = Random.Range (20,35);
			} else {
				timer2 = Random.Range (40,100);
			}
			// The increment is limited to CharNo below 70 as well as to the reputation bounds.
			if (CharNo >= 0 && CharNo < 70 && reputation.Length > CharNo) {
				reputation[CharNo]++;
			}
			if (text==string.Empty) {
				if (Main.English) {
					text = "buzz-buzz";
				} else {
					text = "ひそひそ";
				}
			}
			showTalkText (text);
			if (!isAnime ("SitDown")) {
				personalSpace ();
			}
			talkTimer = 20;
			return true;
		}
		/// <summary>
		/// Waits, then rolls the outcome of the talk. The wait is 10 seconds, or 1 when the partner
		/// is the player, divided by Main.speed4; for example, speed4 2 waits 5 seconds. The
		/// coroutine leaves isCommunicate set after the outcome.
		/// </summary>
		IEnumerator stateTalk(int no2)
		{
			if (isCommunicate==false || talkingNo == -1) {
				yield break;
			}
			if (no2 < 0 || no2 >= reputation.Length) {
				yield break;
			}

			var talkTime = 10f;
			if (no2 == playerNo) {
				talkTime = 1f;
			}
			yield return new WaitForSeconds( talkTime/Main.speed4);

			// The talk may have ended during the wait. stopTalking is a no-op when isCommunicate
			// is already false.
			if (isCommunicate==false || talkingNo == -1) {
				stopTalking ();
				yield break;
			}

			// jc runs from 0 to 9999. Above praiseCond means praise, from 1001 up to praiseCond
			// means criticism, and 1000 or less means neither. A forced 10000 beats every
			// threshold (the highest is 7000), so teacher-to-player talks and type 3 always
			// praise.
			var jc = Random.Range (0, 10000);
			var praiseCond = 5000;
			if (isTeacher(type) && no2 == playerNo) {//先生-プレイヤー間のポジに偏らせる
				jc = 10000;
			}
			if (type ==3) {
				jc = 10000;
			}
			// Higher reputation toward the partner lowers the threshold. At 35 the threshold is
			// 4000, giving about 60% praise and 30% criticism. At -35 it is 7000, giving about 30%
			// praise and 60% criticism.
			if (reputation [no2] > 30) {
				praiseCond = 4000;
			} else if (reputation [no2] > 10) {
				praiseCond = 4500;
			} else if (reputation [no2] < -30) {
				praiseCond = 7000;
			} else if (reputation [no2] < -10) {
				praiseCond = 6000;
			} else {
				praiseCond = 5000;
			}
			if (jc > praiseCond) {
				if (sex == 0) {
					if (Main.English) {
						showTalkText (good2E[Random.Range (0, good2E.Length)]);
					} else {
						showTalkText (good2[Random.Range (0, good2.Length)]);
					}
				} else {
					if (Main.English) {
						showTalkText (good2E[Random.Range (0, good2E.Length)]);
					} else {
						showTalkText (b_good2[Random.Range (0, b_good2.Length)]);
					}
				}
				// On praise the partner's sendEval receives 5 to 14, while this speaker's emotion
				// drops by 3.
				var sendEvalValue1 = Random.Range (5, 15);
				emotion -= 3;
				Main.Characters[talkingNo].sendEval (CharNo, sendEvalValue1);
				talkTimer = 20;
			} else if (jc > 1000) {
				if (sex == 0) {
					if (Main.English) {
						showTalkText (bad2E[Random.Range (0, bad2E.Length)]);
					} else {
						showTalkText (bad2[Random.Range (0, bad2.Length)]);
					}
				} else {
					if (Main.English) {
						showTalkText (bad2E[Random.Range (0, bad2E.Length)]);
					} else {
						showTalkText (b_bad2[Random.Range (0, b_bad2.Length)]);
					}
				}
				// On criticism the partner receives a negative 5 to 14, and this speaker's emotion
				// rises by 20.
				var sendEvalValue2 = Random.Range (5, 15);
				emotion += 20;
				Main.Characters[talkingNo].sendEval (CharNo, -sendEvalValue2);
				talkTimer = 20;
			} else {
				// The neutral result makes no change except a short talkTimer of 2 instead of 20.
				talkTimer = 2;
			}
		}

		/// <summary>
		/// Ends the talk on both sides. talkingNo is copied first because stopTalking resets it to
		/// -1.
		/// </summary>
		public void stopTaklingEachOther()
		{ 
			int no2 = talkingNo;
			if (isCommunicate) {
				stopTalking ();
			}
			if (no2 >= 0 && Main.Characters [no2].isCommunicate) {
				Main.Characters [no2].stopTalking ();
			}
		}
		/// <summary>
		/// Only acts while isCommunicate is true, so repeated calls are harmless. It also hides the
		/// player's PanelImage.
		/// </summary>
		public void stopTalking()
		{
			if (isCommunicate ) {
				if (CharNo == playerNo && PanelImage.enabled) {
					PanelImage.enabled = false;
				}
				popTalk ();
				isCommunicate = false;
				talkingNo = -1;
				showTalkText (string.Empty);  
			}
		}
		/// <summary>
		/// Spawns a floating text from the "point" prefab, half a unit below the head with a random
		/// offset of up to 0.1 on each axis. It is skipped beyond 6 units from the camera, and
		/// while pointTimer is still positive from the last call.
		/// </summary>
		public void pointText(string text,Color col)
		{
			if (distCamera > 6f) {
				return;
			}
			if (pointTimer>0) {
				return;
			}
			pointTimer = 0.3f;
			Vector3 vec = new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-0.1f, 0.1f), Random.Range (-0.1f, 0.1f));
			GameObject ps = (GameObject)Instantiate (Resources.Load ("point"), playerHead.transform.position - Vector3.up * 0.5f + vec, transform.rotation);
			ps.GetComponent<point>().text = text;
			ps.GetComponent<point>().col = col;
		}
		/// <summary>
		/// Reacts to an evaluation from no2. A positive value adds to emotion with a joy face and a
		/// line. A negative value subtracts with a sad face. Each reaction is skipped if the same
		/// animation is already playing.
		/// </summary>
		public void sendEval(int no2,float value)
		{
			LookAtNow (no2);
			if (value > 0 && !isAnime ("Joy")) {
				emotion += value;
				JoyFace (CharNo);
				anim.SetTrigger ("Joy");
				if (sex == 0) {
					if (Main.English) {
						showTalkText (goodE[Random.Range (0, goodE.Length)]);
					} else {
						showTalkText (good[Random.Range (0, good.Length)]);
					}
				} else {
					if (Main.English) {
						showTalkText (goodE[Random.Range (0, goodE.Length)]);
					} else {
						showTalkText (b_good[Random.Range (0, b_good.Length)]);
					}
				}
				StartCoroutine(EmotionMarkMoving ("Smile",no2));
			}
			if (value < 0 && !isAnime ("Sad")) {
				emotion += value;
				SadFace (CharNo);
				anim.SetTrigger ("Sad");
				if (sex == 0) {
					if (Main.English) {
						showTalkText (badE[Random.Range (0, badE.Length)]);
					} else {
						showTalkText (bad[Random.Range (0, bad.Length)]);
					}
				} else {
					if (Main.English) {
						showTalkText (badE[Random.Range (0, badE.Length)]);
					} else {
						showTalkText (b_bad[Random.Range (0, b_bad.Length)]);
					}
				}
				StartCoroutine(EmotionMarkMoving ("Namida",no2));
			}
			// Reputation is updated even when the reaction was skipped or value is 0, and it is
			// updated with the pair in both orders.
			setReputation (CharNo, no2, value);
			setReputation (no2, CharNo, value);
		}
		/// <summary>
		/// Gives the same face and emotion reaction as sendEval, without any spoken line. It calls
		/// setReputation only once, with (CharNo, no2).
		/// </summary>
		public void sendEval0(int no2,float value)
		{
			LookAtNow (no2);
			if (value > 0 && !isAnime ("Joy")) {
				emotion += value;
				JoyFace (CharNo);
				anim.SetTrigger ("Joy");
				StartCoroutine(EmotionMarkMoving ("Smile",no2));
			}
			if (value < 0 && !isAnime ("Sad")) {
				emotion += value;
				SadFace (CharNo);
				anim.SetTrigger ("Sad");
				StartCoroutine(EmotionMarkMoving ("Namida",no2));
			}
			setReputation (CharNo, no2, value);
		}
		/// <summary>
		/// Makes every eligible character within 6 units follow this one. Eligible means alive,
		/// type under 50, and not already following or called. Each gets goalNo set to this
		/// character, so newGoal tracks it as it moves.
		/// </summary>
		public void sendFollowMe()
		{
			if (Main.English) {
				showTalkText ("Follow me");
			} else {
				showTalkText ("ついてきて");
			}

			// The loop is bounded by CharacterObjects.Count and indexes Characters with the same
			// i, so the two lists are treated as parallel.
			for (int i = 0; i < Main.CharacterObjects.Count; i++) {
				if (CharNo == i) {
					continue;
				}
				if (Main.CharacterObjects [i] == null) {
					continue;
				}
				Character chc = Main.Characters [i];
				if (chc == null) {
					continue;
				}
				if (chc.state == (int)CharacterState.FollowMe) {
					continue;
				}
				if (chc.state == (int)CharacterState.Call) {
					continue;
				}
				if (chc.isDead) {
					continue;
				}
				if (chc.type >= 50) {
					continue;
				}
				if (getDistance (i) > 6) {
					continue;
				}
				chc.state = (int)CharacterState.FollowMe;
				chc.goal = null;
				chc.goalNo = CharNo;
				chc.newGoal ();
			}
		}
		/// <summary>
		/// Uses the same filter as sendFollowMe, but sends each character to a fixed position
		/// rather than to this character, and records the caller in reportNo.
		/// </summary>
		public void sendCall()
		{
			if (Main.English) {
				showTalkText ("Call");
			} else {
				showTalkText ("こっちにきて");
			}

			for (int i = 0; i < Main.CharacterObjects.Count; i++) {
				if (CharNo == i) {
					continue;
				}
				if (Main.CharacterObjects [i] == null) {
					continue;
				}
				Character chc = Main.Characters [i];
				if (chc == null) {
					continue;
				}
				if (chc.state == (int)CharacterState.FollowMe) {
					continue;
				}
				if (chc.state == (int)CharacterState.Call) {
					continue;
				}
				if (chc.isDead) {
					continue;
				}
				if (chc.type >= 50) {
					continue;
				}
				if (getDistance (i) > 6) {
					continue;
				}
				chc.reportNo = CharNo;
				chc.state = (int)CharacterState.Call;
				chc.goal = null;
				// The position is captured when the call is made, and goalNo -1 makes movement use
				// goalPos. Callers who later move are not tracked.
				chc.goalPos = transform.position;
				chc.goalNo = -1;
				chc.newGoal ();
			}
		}
		/// <summary>
		/// Releases every living follower or called character to freetime, with no distance limit.
		/// </summary>
		public void sendByeBye()
		{
			showTalkText ("Bye Bye");
			for (int i = 0; i < Main.CharacterObjects.Count; i++) {
				if (CharNo == i) {
					continue;
				}
				if (Main.CharacterObjects [i] == null) {
					continue;
				}
				Character chc = Main.Characters [i];
				if (chc == null) {
					continue;
				}
				if (chc.isDead) {
					continue;
				}
				if (chc.type >= 50) {
					continue;
				}
				if (chc.state == (int)CharacterState.FollowMe || chc.state == (int)CharacterState.Call) {
					chc.state = (int)CharacterState.freetime;
					chc.newGoal ();
				}
			}
		}


		/// <summary>
		/// Only teachers act on a report. If a murderer is known, the teacher goes to capture them.
		/// If there is a body without a murderer, the teacher walks to the body. In the message,
		/// the reporter is shown 1-based; for example, talkNo 4 appears as "#5".
		/// </summary>
		public void report(int murderNo2,int deadNo2,int talkNo)
		{
			if (isTeacher(type) == false) {
				return;
			}

			// Capturing starts only if this teacher is not already capturing and has no murderNo
			// yet.
			if (murderNo2>=0 && state!=(int)CharacterState.gotoCapture && murderNo<0) {
				if (Main.English) {
					Main.Characters [playerNo].showMessage (getName(CharNo) + " got a report from "+getName(talkNo)+"(#"+((talkNo)+1)+")");
				} else {
					Main.Characters [playerNo].showMessage (getName(CharNo) + "が"+getName(talkNo)+"(#"+((talkNo)+1)+")から報告を受けた");
				}
				// The message is already shown when a missing animator stops the rest.
				if (anim == null) {
					return;
				}
				anim.SetFloat ("speed", 0);
				isGoal = true;
				LookAtNow (talkNo);
				reportNo = talkNo;
				murderNo = murderNo2;
				deadNo = deadNo2;
				state = (int)CharacterState.gotoCapture;
				goal = null;
				goalNo = murderNo2;
				newGoal ();
				return;
			}
			// An accident is taken only when no murder or body is pending and the teacher is not
			// already heading to one.
			if (murderNo2<0 && deadNo2>=0 && state!=(int)CharacterState.gotoAccident && state!=(int)CharacterState.gotoCapture && murderNo<0 && deadNo<0) {
				// A type 45 teacher reacts only to bodies of other type 45 characters.
				if (type == 45 && Main.Characters [deadNo2].type!=45) {//部員だけに報告
					return;
				}
				if (anim == null) {
					return;
				}
				anim.SetFloat ("speed", 0);
				isGoal = true;
				LookAtNow (talkNo);
				reportNo = talkNo;
				murderNo = murderNo2;
				deadNo = deadNo2;
				state = (int)CharacterState.gotoAccident;
				goal = null;
				goalPos = Main.CharacterObjects [deadNo2].transform.position;
				newGoal ();
			}
		}



		/// <summary>
		/// Handles the arrested game over. A non-player character ends any talk (partner first,
		/// while talkingNo is still valid), stops its coroutines, halts, and turns to face the
		/// player. For the player, aiming and pose are reset and the retry screen is shown.
		/// </summary>
		void GameOver()
		{
			main.stopSound2 ();
			BaloonUpdate ();
			if (CharNo != playerNo) {
				if (isCommunicate) {
					if (talkingNo >= 0) {
						Main.Characters [talkingNo].stopTalking ();
					} 
					stopTalking ();
				}
				StopAllCoroutines ();
				isGoal = true;
				anim.SetFloat ("speed", 0);
				if (type == 0) {
					if (Main.Characters[playerNo].isDead == false) {
						if (Main.English) {
							showTalkText ("It's terrible.");
						} else {
							showTalkText ("ひどいよ");
						}
					} else {
						if (Main.English) {
							showTalkText ("What?");
						} else {
							showTalkText ("なに？");
						}
					}
				}
				LookAtNow (playerNo);
				lookTarget = playerNo;
				this.LookAtTarget (playerNo);
				lookWeight = 0;
				personalSpace ();
				return;
			}

			AimX = 0;
			AimY = 0;
			speed = 0;

			StartCoroutine (ItemDrop (false));
			crosshair.enabled = false;
			crosshair2.enabled = false;
			gunLine (Vector3.zero, Vector3.zero);
			if (isMobile==false) {
				anim.SetFloat ("speed", 0);
				anim.SetBool ("Crouch", false);
				anim.SetBool ("Aim", false);
				anim.SetBool ("AimP", false);
				// A jumping player with an enabled controller is pushed down 2 units so the arrest
				// pose starts on the ground.
				if (isJump && controller && controller.enabled) {
					isJump = false;
					anim.SetInteger ("FlyMove", 0);
					controller.Move (Vector3.down * 2);
				}
				if (isAnime ("SitDown")==false) {
					isCrouch = true; 
					anim.SetBool ("APPREHENDED", true);
				}
			}

			if (Main.English) {
				showTalkText ("I'm sorry");
			} else {
				showTalkText ("ごめんなさい");
			}
			showActionText (string.Empty);
			showActionText2 (string.Empty);
			showActionStatic (string.Empty);
			Main.Characters [playerNo].showMessage (string.Empty);
			// The option to continue by rewarded ad is offered, and button B honoured, only while
			// the "rewardedVideo" placement reports ready.
			if (Advertisement.IsReady ("rewardedVideo")) {
				if (Main.English) {
					showActionText1 ("GAME OVER\nYou were Arrested\n(A)Try Again\n(B)Continue by watching Ad");
				} else {
					showActionText1 ("ゲームオーバー\nあなたは捕まった\n(A)はじめから\n(B)動画広告を見て続ける");
				}
				if (main.buttonB ()) {
					main.AdsController.ShowRewardedAd (0);
				}
			} else {
				if (Main.English) {
					showActionText1 ("GAME OVER\nYou were Arrested\n(A)Try Again");
				} else {
					showActionText1 ("ゲームオーバー\nあなたは捕まった\n(A)はじめから");
				}
			}
			// Button A reloads the current scene, which restarts play.
			if (main.buttonA ()) {
				Application.LoadLevel (Application.loadedLevelName);
			}
		}
		/// <summary>
		/// Handles the death game over. It uses the same screen and buttons as GameOver, after
		/// calling clearMurderNo for the player.
		/// </summary>
		void GameOver2()
		{
			BaloonUpdate ();
			clearMurderNo (playerNo);
			main.stopSound2 ();
			showActionText (string.Empty);
			showActionText2 (string.Empty);
			showActionStatic (string.Empty);
			Main.Characters [playerNo].showMessage (string.Empty);
			if (Advertisement.IsReady ("rewardedVideo")) {
				if (Main.English) {
					showActionText1 ("Game over\nYou died\n(A)Try Again\n(B)Continue by watching Ad");
				} else {
					showActionText1 ("ゲームオーバー\nあなたは死んだ\n(A)はじめから\n(B)動画広告を見て続ける");
				}

				if (main.buttonB ()) {
					main.AdsController.ShowRewardedAd (0);
				}
			} else {
				if (Main.English) {
					showActionText1 ("Game over\nYou died\n(A)Try Again");
				} else {
					showActionText1 ("ゲームオーバー\nあなたは死んだ\n(A)はじめから");
				}
			}
			if (main.buttonA ()) {
				Application.LoadLevel (Application.loadedLevelName);
			}
		}
		/// <summary>
		/// Runs a zombie each frame. It breaks any lover link on both sides. On the first call it
		/// switches state and returns. After that it handles vehicle hits, once-per-second upkeep,
		/// and movement along path.corners.
		/// </summary>
		void Zombie()
		{
			anim.SetBool ("Zombie", true);
			anim.SetBool ("ZomEat", false);
			anim.SetBool ("ZomWalk", false);
			anim.SetBool ("ZomCrawl", false);

			if (lover >= 0) {
				if (Main.Characters [lover].lover == CharNo) {
					Main.Characters [lover].lover = -1;
				}
				lover = -1;
			}
			if (CharNo==playerNo) {
				if (Main.English) {
					// Format indexes are {0} hungry, {1} hp, {2} emotion and {3} hpMax, so the
					// text reads emotion, hp over hpMax, then hungry.
					StatusText2.text = string.Format ("Emotion{2:f1} HP{1:f0}/{3:f0} Hungry{0:f0} ",hungry,hp,emotion,hpMax);
				} else {
					StatusText2.text = string.Format ("感情{2:f1} HP{1:f0}/{3:f0} 空腹{0:f0} ",hungry,hp,emotion,hpMax);
				}
				if (Main.VrMode == 1) {
					StatusText2.text = string.Empty;
				}
				speed = 2f;
			}
			// Power rises by speed per second on every call and falls by the same amount while
			// walking, so it is unchanged while moving. For example, standing with speed 2 for one
			// second gains 2.
			power += speed * Time.deltaTime;
			if (power >= 100) {
				power =100;
			}
			if (power < 0) {
				power= 0;
			}
			if (hungry >= 100) {
				hungry =100;
			}
			if (hungry < 0) {
				hungry= 0;
			}
			// StopAllCoroutines cancels work such as a pending stateTalk before the zombie state
			// takes over. isGirl3B becomes zombie2.
			if (state != (int)CharacterState.zombie && state != (int)CharacterState.zombie2) {
				StopAllCoroutines ();
				if(type==(int)CType.isGirl3B){
					state = (int)CharacterState.zombie2;
					newGoal ();
				}else{
					state = (int)CharacterState.zombie;
					newGoal ();
				}
				return;
			}


			// Being within 1.5 of a player riding mobileNo 1 or 3 faster than 3 damages this
			// zombie and ends the frame.
			if (Main.Characters [playerNo].isMobile && Main.Characters [playerNo].mobileNo == 1 && Main.Characters [playerNo].speed > 3) {
				var distp = Vector3.Distance (transform.position, Main.CharacterObjects[playerNo].transform.position);
				if (distp < 1.5f) {
					getDamage2 (playerNo, "Spine", playerTorso.transform.position, Main.CharacterObjects [playerNo].transform.forward, 50f, 30f);
					return;
				}
			}
			if (Main.Characters [playerNo].isMobile && Main.Characters [playerNo].mobileNo == 3 && Main.Characters [playerNo].speed > 3) {
				var distp = Vector3.Distance (transform.position, Main.CharacterObjects[playerNo].transform.position);
				if (distp < 1.5f) {
					getDamage2 (playerNo, "Spine", playerTorso.transform.position, Main.CharacterObjects [playerNo].transform.forward, 50f, 30f);
					return;
				}
			}
			if (freeze) {
				if (timerFast <= 0f) {
					timerFast = 1f;
					LOD ();
				}
				return;
			}
			// When timerFast has reached zero, it is reset to 1 and the camera distance and
			// nearest target are refreshed. Looking and LOD run only within 10 of the camera.
			if (timerFast <= 0f) {
				distCamera = Vector3.Distance ( cameraTransform.position,transform.position);
				timerFast = 1f;
				lookableNearestNo = GetNearest ();
				if (lookableNearestNo >= 0) {
					// If the nearest object has been destroyed, the search is repeated once.
					if (Main.CharacterObjects [lookableNearestNo] == null) {
						lookableNearestNo = GetNearest ();
					}
				}
				if (distCamera < 10f) {
					LookNearestCharacter ();
					LOD ();
				}
			}

			if (isGoal) {
				return;
			}
			if (isAnime ("ZomAttack")) {
				return;
			}
			if (isAnime ("ZomEat")) {
				return;
			}

			if (speed == 0) {
				return;
			}
			if (timerFast <= 0) {
				if (goalNo >= 0) {
					if (Main.Characters [goalNo].isJump == false) {
						if (Vector3.Distance (transform.position, goal.transform.position) < 1.5f) {
							Quaternion qua = Quaternion.LookRotation (goal.transform.position - transform.position);
							qua = Quaternion.Euler (0f, qua.eulerAngles.y, 0f);
							transform.rotation = Quaternion.Lerp (transform.rotation, qua, Time.deltaTime * 10f*Main.speed4);

							Vector3 vec = (goal.transform.position - transform.position).normalized;
							Vector3 vec2 = transform.forward;
							vec2.y = vec.y;
							vec2 = vec2.normalized;
							transform.position += vec2 * Time.deltaTime * speed*Main.speed2*Main.speed4;
							return;
						}
					}
				}
			}
			// Every 1.5 on timer, a target that has drifted at least 1 from goalPos gets a fresh
			// path to its new position.
			if (timer <= 0) {
				timer = 1.5f;
				if (goal) {
					if (Vector3.Distance (goal.transform.position, goalPos) >= 1.0f) {
						goalPos = goal.transform.position;
						goal = null;
						calcPath ();
					}
				}
			}
			var dist = 0f;
			Vector3 pos = transform.position;
			// Height is ignored when it differs by less than 1.5, so slopes do not block arrival.
			// For example, being 1.2 lower and 0.3 away horizontally counts as arrived.
			if (goalNo >= 0) {
				if (Mathf.Abs (pos.y - goal.transform.position.y) < 1.5f) {
					pos.y = goal.transform.position.y;
				}
				dist = Vector3.Distance (pos, goal.transform.position);
				if (dist < 0.4f) {
					transform.position = goal.transform.position;
					isGoal = true;
					return;
				}
			} else {
				if (Mathf.Abs (pos.y - goalPos.y) < 1.5f) {
					pos.y = goalPos.y;
				}
				dist = Vector3.Distance (pos, goalPos);
				if (dist < 0.4f) {
					transform.position = goalPos;
					isGoal = true;
					return;
				}
			}

			if (path.corners.Length == 0) {
				isGoal2 = true; 
				if (anim &&anim.enabled){
					anim.SetFloat ("speed", 0);
				}
				return;
			}

			// Clamping keeps index valid after a recalculated path gets shorter.
			if (index > path.corners.Length - 1) {
				index = path.corners.Length - 1;
			}
			if (index < 0) {
				index = 0;
			}

			pos = transform.position;
			dist = 0f;
			if (Mathf.Abs (pos.y - path.corners [index].y) < 1.5f) {
				pos.y = path.corners [index].y;
			}
			dist = Vector3.Distance (pos, path.corners [index]);
			// Within 0.2 of a corner the zombie snaps to it and advances. At the last corner
			// isGoal2 is set instead.
			if (dist < 0.2f) {
				transform.position = path.corners [index];
				if (index < path.corners.Length - 1) {
					index++;
				} else {
					isGoal2 = true;
				}
				return;
			}
			// Crouching zombies crawl at 0.3 of the walking speed.
			if (isCrouch) {
				anim.SetBool ("Zombie", true);
				anim.SetBool ("ZomEat", false);
				anim.SetBool ("ZomWalk", false);
				anim.SetBool ("ZomCrawl", true);
			} else {
				anim.SetBool ("Zombie", true);
				anim.SetBool ("ZomEat", false);
				anim.SetBool ("ZomWalk", true);
				anim.SetBool ("ZomCrawl", false);
			}


			// The zombie turns toward the corner gradually, yaw only, and moves along its own
			// forward direction. It therefore curves into turns instead of stepping straight at
			// the corner.
			var qua2 = Quaternion.LookRotation (path.corners [index] - transform.position);
			qua2 = Quaternion.Euler (0f, qua2.eulerAngles.y, 0f);
			transform.rotation = Quaternion.Lerp (transform.rotation, qua2, Time.deltaTime * 10f * Main.speed4);

			Vector3 vec2a = (path.corners [index] - transform.position).normalized;
			Vector3 vec2b = transform.forward;
			vec2b.y = vec2a.y;
			vec2b = vec2b.normalized;
			if (isCrouch) {
				transform.position += vec2b * Time.deltaTime * speed * Main.speed2 * Main.speed4*0.3f;
			} else {
				transform.position += vec2b * Time.deltaTime * speed * Main.speed2 * Main.speed4;
			}
			power -= speed * Time.deltaTime;
			// Hunger grows at one tenth of speed per second while walking.
			hungry += speed * Time.deltaTime*0.1f;
		}
		/// <summary>
		/// Runs a background crowd character each frame. Once per second it handles the umbrella
		/// and look and LOD upkeep. It flees a fast vehicle, then walks path.corners toward goalPos
		/// unless sitting, talking or playing a reaction animation.
		/// </summary>
		void Mob()
		{
			if (freeze) {
				return;
			}
			if (timerFast <= 0) {//何もないときはバロンの更新を低速化
				// When it rains (whether 1) and an upward ray of 10 on layer mask 1 hits nothing,
				// an umbrella is attached to the torso. It is removed when something other than
				// "Umbrella" is overhead, or when whether is 0.
				if (main.whether == 1 && kasa == null && !Physics.Raycast (transform.position, Vector3.up, out hit, 10f, 1)) {
					kasa = (GameObject)Instantiate (Resources.Load ("Umbrella2"), playerTorso.transform);
					kasa.name=kasa.name.Replace ("(Clone)", string.Empty);
					kasa.transform.localPosition = new Vector3 (-0.13f, 0.774f, 0.296f);
					kasa.transform.localRotation = Quaternion.Euler (-90f, 0f, 68.454f);
				} else if (main.whether == 1 && kasa != null && Physics.Raycast (transform.position, Vector3.up, out hit, 10f, 1)) {
					if (hit.collider.name != "Umbrella") {
						Destroy (kasa);
					}
				} else if (main.whether == 0 && kasa != null) {
					Destroy (kasa);
				}
				distCamera = Vector3.Distance ( cameraTransform.position,transform.position);
				timerFast = 1f;
				lookableNearestNo = GetNearest ();
				if (distCamera < 10f) {
					LookNearestCharacter ();
					BaloonUpdate ();
					LOD ();
				}
			}
			// A player vehicle faster than 2 within 1.3 makes this character flee in escape2 and
			// costs 10 reputation toward the player. The escape2 check stops this from
			// retriggering.
			if (Main.Characters [playerNo].isMobile && state != (int)CharacterState.escape2) {
				if (Main.Characters [playerNo].speed > 2f) {
					if (getDistance (playerNo) < 1.3f) {

						targetNo = playerNo;
						if (Main.English) {
							showTalkText ("Be carefull!");
						} else {
							showTalkText ("あぶない");
						}
						setReputation (CharNo, playerNo, -10);
						state = (int)CharacterState.escape2;
						newGoal ();
						return;
					}
				}
			}

			// A character seated at its goal copies the goal's rotation so it faces the way the
			// seat does.
			if (isGoal && goal !=null && anim && isAnime ("SitDown")) {
				transform.rotation = goal.transform.rotation;
				return;
			}
			// The speed parameter is zeroed every frame and set again only when walking.
			if (anim && anim.enabled) {
				anim.SetFloat ("speed", 0);
			}
			if (isGoal) {
				return;
			}

			// Talking, sitting and the listed reaction animations all pause movement until they
			// finish.
			if (isCommunicate ) {
				return;
			}
			if (anim && anim.enabled) {
				if (anim.GetBool ("SitDown")) {
					return;
				}
				if (isAnime ("SitDown")) {
					return;
				}
				if (isAnime ("Greet")) {
					return;
				}
				if (isAnime ("Greet2")) {
					return;
				}
				if (isAnime ("Surprised")) {
					return;
				}
				if (isAnime ("Joy")) {
					return;
				}
				if (isAnime ("damage")) {
					return;
				}
				if (isAnime ("Sad")) {
					return;
				}
				if (isAnimeTransit ("SitDown -> idle")) {
					return;
				}
			}
			anim.SetBool ("SitDown", false);

			if (wait) {
				return;
			}
			if (anim && anim.enabled) {
				if (isCrouch) {
					anim.SetBool ("Crouch", true);
				} else {
					anim.SetBool ("Crouch", false);
				}
				anim.SetBool ("Sleep", false);
				anim.SetBool ("SitDown" , false);
				anim.SetBool ("SitDown2", false);
				anim.SetFloat ("speed", speed * Main.speed2 * Main.speed4);
			}

			// The arrival radius is 0.4, using the same height tolerance as Zombie.
			Vector3 pos = transform.position;
			if (Mathf.Abs (pos.y - goalPos.y) < 1.5f) {
				pos.y = goalPos.y;
			}
			float dist = Vector3.Distance (pos, goalPos);
			if (dist < 0.4f) {
				transform.position = goalPos;
				isGoal = true;
				return;
			}
			if (path.corners.Length == 0) {
				isGoal2 = true; 
				if (anim &&anim.enabled){
					anim.SetFloat ("speed", 0);
				}
				return;
			}
			if (index > path.corners.Length - 1) {
				index = path.corners.Length - 1;
			}
			if (index < 0) {
				index = 0;
			}

			pos = transform.position;
			if (Mathf.Abs (pos.y - path.corners [index].y) < 1.5f) {
				pos.y = path.corners [index].y;
			}
			dist = Vector3.Distance (pos, path.corners [index]);
			// Mobs snap to a corner within 0.3, wider than the zombie's 0.2.
			if (dist < 0.3f) {
				transform.position = path.corners [index];
				if (index < path.corners.Length - 1) {
					index++;
				} else {
					isGoal2 = true;
					if (anim &&anim.enabled){
						anim.SetFloat ("speed", 0);
					}
				}
				return;
			}
			// The rotation snaps straight to the corner and the step goes directly at it, unlike
			// the gradual turn in Zombie.
			Quaternion qua = Quaternion.LookRotation (path.corners[index] - transform.position);
			qua = Quaternion.Euler (0f, qua.eulerAngles.y, 0f);
			transform.rotation = qua;
			Vector3 vec1 = (path.corners [index] - transform.position).normalized;
			transform.position += vec1 * Time.deltaTime * speed * Main.speed2*Main.speed4 ;
		}

	}
}
