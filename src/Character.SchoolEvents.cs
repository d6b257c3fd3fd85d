/*
 * Runs one character's coroutines for school events: an all-school assembly in the gym, a
 * height-and-weight measuring queue, a public accident scene, and a maid cafe with a
 * heart-injection follow-up. Most movement uses one pattern: set goal or goalPos, call calcPath,
 * clear isGoal and isGoal2, then yield every frame until isGoal turns true. Characters coordinate
 * through statics on Main: the Characters and CharacterObjects lists indexed by character number,
 * the mesure1 and mesure2 slots that order the measuring queue, and each customer's cafeState,
 * cafeOrder and cafeTargeted fields, which the maid reads and writes. Spoken lines go through
 * showTalkText in English or Japanese according to Main.English, and most waits divide by
 * Main.speed4, so a larger value plays the scene faster.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

namespace Yandere {
	public partial class Character : MonoBehaviour {
		/// <summary>プレイヤー用の全校集会の流れ</summary>
		IEnumerator stateAllSchoolMeetings(){
			// Types 2 and 40 or above do not attend; they drop back to free time at once and set
			// newGoalTanomu.
			if (type == 2 || type>=40) {
				state = (int)CharacterState.freetime;
				newGoalTanomu = true;
				yield break;
			}
			// Type 0 lines up in a grid behind the Gym1 waypoint, with eight per row; for example,
			// CharNo 19 goes 19/8 = 2 rows back (+2.4 on z) and 19%8 = 3 columns over (-4.5 on x).
			if (type == 0) {
				goal = null;
				goalPos = GameObject.Find ("WayPoint/Gym1").transform.position;
				goalPos+= (CharNo / 8) * new Vector3 (0, 0, 1.2f);
				goalPos-= (CharNo%8)*new Vector3(1.5f,0,0);
			} else if (type == 1 || type==4) {
				goal = null;
				goalPos = GameObject.Find ("WayPoint/Gym2").transform.position;
				goalPos+= (CharNo % 10) * new Vector3 (0,0,0.5f);
			} else if (type == 3) {//教頭
				goal = GameObject.Find ("WayPoint/Gym0");
			}
			// isGoal is cleared after calcPath so that an arrival flag left over from an earlier
			// trip cannot end the wait loop below at once.
			calcPath();
			isGoal = false;isGoal2 = false;
			speed = UnityEngine.Random.Range(1.5f,2.5f);
			if (type == 1 ||type==2) {//先生・校長だけ
				speed =2.5f;
			}
			if (type == 3) {//教頭はよこ歩き
				speed = 1f;
			}
			// Polls once per frame; the coroutine does not go on until movement has set isGoal.
			while (!isGoal) {//目的地に向かって動いている最中
				yield return null;
			}
			// Snaps to the exact target so that the grid stays aligned even if the walk stopped a
			// little short.
			transform.position = goalPos;
			if (type == 0) {//生徒
				transform.rotation = GameObject.Find ("WayPoint/Gym1").transform.rotation;
			} else if (type == 3) {//教頭
				transform.rotation = GameObject.Find ("WayPoint/Gym0").transform.rotation;
				// From here on, only the type 3 character drives the scripted assembly for
				// everyone; for example, with speed4 = 2 this first wait is 5 seconds.
				yield return new WaitForSeconds (10f/Main.speed4);//体育館の左の先生達にメッセージ
				if (Main.English) {
					// Announcements are spoken through the character at index CharNo - 2, so this
					// scene expects that character to exist next to this one in the list.
					Main.Characters [CharNo - 2].showTalkText ("We will start \n the all school meeting");
				} else {
					Main.Characters [CharNo - 2].showTalkText ("全校集会を\n始めます");
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				if (Main.English) {
					Main.Characters[CharNo-2].showTalkText("A speech from \nthe principal\n begins");
				} else {
					Main.Characters[CharNo-2].showTalkText("校長先生から\nお話があります");
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				if (Main.English) {
					showTalkText ("Hello \neveryone!");
				} else {
					showTalkText ("みなさん\nこんにちわ");
				}
				// Clears the announcer's bubble so only this character's greeting shows.
				Main.Characters[CharNo-2].showTalkText ("");
				yield return new WaitForSeconds(2f/Main.speed4);
				// The CharacterObjects[i] check skips slots whose object has been destroyed; only
				// type 0 characters join the greeting.
				for (int i = 0; i < Main.CharacterObjects.Count; i++) {
					if (Main.CharacterObjects[i] && Main.Characters[i].type==0) {
						Main.Characters [i].anim.SetTrigger ("Greet");
						if (Main.English) {
							Main.Characters [i].showTalkText ("hello");
						} else {
							Main.Characters [i].showTalkText ("こんにちわ");
						}
					}
				}
				yield return new WaitForSeconds(7f/Main.speed4);
				if (Main.English) {
					showTalkText ("You are \nnot energetic.\n once again!");
				} else {
					showTalkText ("元気がないな\nもう一度！");
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				if (Main.English) {
					showTalkText ("Hello \neveryone!");
				} else {
					showTalkText ("みなさん\nこんにちわ！");
				}
				yield return new WaitForSeconds(1f/Main.speed4);
				for (int i = 0; i < Main.CharacterObjects.Count; i++) {
					if (Main.CharacterObjects[i] && Main.Characters[i].type==0) {
						// The second greeting uses the Greet2 trigger for the louder reply after
						// the "not energetic" line.
						Main.Characters[i].anim.SetTrigger ("Greet2");
						if (Main.English) {
							Main.Characters[i].showTalkText("HELLO!");
						} else {
							Main.Characters[i].showTalkText ("こんにちわ！");
						}
					}
				}
				yield return new WaitForSeconds(5f/Main.speed4);
				if (Main.English) {
					showTalkText ("Good!");
				} else {
					showTalkText ("よろしい");
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				for (int i = 0; i < Main.CharacterObjects.Count; i++) {
					if (Main.CharacterObjects[i] && Main.Characters[i].type==0) {
						Main.Characters [i].showTalkText ("");
					}
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				//校長の声する
				if (Main.English) {
					showTalkText ("(The speech from\n the principal)");
				} else {
					showTalkText ("(校長からの言葉)");
				}
				yield return new WaitForSeconds(13f/Main.speed4);
				if (Main.English) {
					showTalkText ("My speech is over");
				} else {
					showTalkText ("私からは\n以上です");
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				if (Main.English) {
					Main.Characters[CharNo-2].showTalkText("All school meeting\n has ended.");
				} else {
					Main.Characters[CharNo-2].showTalkText ("これにて\n全校集会を\n終わります");
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				if (Main.English) {
					Main.Characters[CharNo-2].showTalkText ("Rei!");
				} else {
					Main.Characters[CharNo-2].showTalkText ("一同礼！");
				}
				yield return new WaitForSeconds(1f/Main.speed4);
				for (int i = 0; i < Main.CharacterObjects.Count; i++) {
					// This pass also requires an Animator before setting the trigger.
					if (Main.CharacterObjects[i] && Main.Characters[i].type==0 && Main.Characters[i].anim != null) {
						Main.Characters [i].anim.SetTrigger ("Greet");
						Main.Characters [i].showTalkText ("");
					}
				}
				yield return new WaitForSeconds(5f/Main.speed4);
				if (Main.English) {
					Main.Characters [CharNo - 2].showTalkText ("dissolve");
				} else {
					Main.Characters [CharNo - 2].showTalkText ("解散！");
				}
				yield return new WaitForSeconds(3f/Main.speed4);
				//解散 全校のキャラを帰宅状態にする
				for (int i = 0; i < Main.CharacterObjects.Count; i++) {
					// Dismissal sends every live character below type 40, this one included, back
					// to free time with timer2 set to 20, which ends the assembly for all who were
					// waiting at their spots.
					if (Main.CharacterObjects[i] && Main.Characters[i].type < 40) {
						Main.Characters [i].timer2 = 20;
						Main.Characters [i].newGoal0 ((int)CharacterState.freetime,null);
					}
				}
			} else {//プレイヤーはどこでも立っていればいい
				// Other attendees only turn to face the Gym2 direction and end here; they stay
				// standing until the type 3 dismissal switches their state.
				transform.rotation = GameObject.Find ("WayPoint/Gym2").transform.rotation;
			}
			yield break;
		}


		/// <summary>プレイヤー用の身体測定の流れ</summary>
		IEnumerator statePhysicalMeasure(){
			// Characters with sex 1 and all types above 4 skip the measuring and return to free
			// time.
			if (sex == 1 || type > 4) {
				newGoalTanomu = true;
				state = (int)CharacterState.freetime;
				yield break;
			}
			if (type == 0) {//生徒用
				speed = UnityEngine.Random.Range(1f,2.5f);
				if (Main.English) {
					showTalkText ("Phyical Mesurement\nI'll goto my locker");
				} else {
					showTalkText ("身体測定だから\nロッカーに行きます");
				}
				goal = null;
				// Locker objects are numbered from 1, so CharNo 0 uses locker1; the stop point is
				// 0.5 in front of the locker's forward face.
				GameObject ob=GameObject.Find("/SCHOOL_ALL/lockers/locker"+(CharNo+1));
				goalPos =ob.transform.position+ob.transform.forward*0.5f;
				calcPath();
				anim.SetBool ("SitDown", false);
				anim.SetBool ("SitDown2", false);
				isGoal = false;isGoal2=false;
				while (!isGoal) {
					yield return null;
				}
				LookAtNow (ob);
				GameObject door = GameObject.Find ("/SCHOOL_ALL/lockers/locker" + (CharNo + 1) + "/door");
				// The door is shown open by moving and turning it locally; lines further down set
				// it back to identity and zero to close it.
				door.transform.localRotation = Quaternion.Euler (new Vector3 (0, 90, 0));
				door.transform.localPosition = new Vector3 (0.015f, 0, 0.523f);
				// The +1 keeps a one-second floor; for example, speed4 = 2 gives 5/2 + 1 = 3.5
				// seconds.
				yield return new WaitForSeconds (5f/Main.speed4+1f);
				// Costume 4 is shown as an in-between step before costume 5 is put on, and the
				// return trip repeats the same step before the uniform.
				cosNo = 4;
				main.costumeEyeChange (CharNo, cosNo, eyeColor, 0);
				if (Main.English) {
					showTalkText ("I changed to bath towel");
				} else {
					showTalkText ("バスタオルにチェンジ");
				}
				yield return new WaitForSeconds (5f/Main.speed4+1f);
				cosNo = 5;
				main.costumeEyeChange (CharNo, cosNo, eyeColor, 0);
				if (Main.English) {
					showTalkText ("I changed to the gym suit");
				} else {
					showTalkText ("体操着にチェンジ");
				}
				door.transform.localRotation = Quaternion.identity;
				door.transform.localPosition = Vector3.zero;
				goal = null;
				// nurse4 marks where students gather before the measuring stations.
				goalPos = nurse4.transform.position;
				calcPath ();
				isGoal = false; isGoal2 = false;
				while (!isGoal) {
					yield return null;
				}
				showTalkText ("");
				transform.position = goalPos;//保健室の入り口
				// personalSpace is called after the snap so that students who reach the same
				// entrance point spread out instead of overlapping.
				personalSpace ();
				LookAtNow (nurse2.transform.position);
				//順番
				while (true) {
					//身長
					if (Main.nurseNo >= 0 && Main.Characters [Main.nurseNo].state != (int)CharacterState.physicalMeasure)
						Main.Characters [Main.nurseNo].newGoal0 ((int)CharacterState.physicalMeasure,null);//身体測定は見習いに任せる
					// mesure1 works as a lock: -1 means free, -2 means the station is not ready
					// yet, and any other value is the number of the student holding it. Only a
					// student who sees -1 claims it, so one student at a time moves on.
					if (Main.mesure1 == -1) {
						Main.mesure1 = CharNo;
						goal = null;
						goalPos = nurse2.transform.position;
						speed = 0.6f;
						calcPath ();
						isGoal = false; isGoal2 = false;
						while (!isGoal) {
							yield return null;
						}
						if (Main.English) {
							showTalkText ("Has my height\nincreased?");
						} else {
							showTalkText ("背伸びたかな？");
						}
						for (int i = 0; i < Main.CharacterObjects.Count; i++) {
							if (Main.CharacterObjects[i] && Main.Characters[i].isGoal && Main.Characters[i].type==0) {//身長を図るために並んでいる生徒が何かのセリフをしゃべってたら ブツ切れで次の生徒が話すのでここで消す
								Main.Characters[i].showTalkText ("");
							}
						}
						if (Main.nurseNo >= 0) Main.Characters [Main.nurseNo].showTalkText ("");
						transform.rotation = nurse2.transform.rotation;
						transform.position = nurse2.transform.position;//身長計の有る場所に移動
						yield return new WaitForSeconds (5f/Main.speed4+1f);//身長
						// Height scales with the height field around 158; for example, height 1.1
						// gives 158 + 0.1 × 158 = 173.8 cm.
						float sincho = 158 + (height - 1) * 158;//158cmから
						if (Main.English) {
							if (Main.nurseNo >= 0) Main.Characters [Main.nurseNo].showTalkText ("your height is\n" + sincho.ToString ("0.0") + "cm");
						} else {
							if (Main.nurseNo >= 0) Main.Characters [Main.nurseNo].showTalkText ("身長" + sincho.ToString ("0.0") + "cm");
						}
						yield return new WaitForSeconds (2f/Main.speed4+1f);//身長
						//体重
						while (true) {
							// The weighing slot is claimed the same way while mesure1 is still
							// held, so the next student cannot start on height until this one has
							// been weighed.
							if (Main.mesure2 == -1) {
								Main.mesure2 = CharNo;
								goal = null;
								goalPos = nurse3.transform.position;
								speed = 0.6f;
								calcPath ();
								isGoal = false; isGoal2 = false;
								while (!isGoal) {
									yield return null;
								}
								showTalkText ("・・・");//体重計に乗っている表現
								transform.rotation = nurse3.transform.rotation;
								transform.position = nurse3.transform.position;//体重計
								yield return new WaitForSeconds (5f/Main.speed4+1f);//体重
								// Weight scales the same way from 53; height 1.02 gives 54.06 kg,
								// which passes the 54 threshold below, and any height of about
								// 1.019 or more does so.
								float taiju = 53f + (height - 1f) * 53f;//53キロから始まる
								if (Main.English) {
									if (Main.nurseNo >= 0) Main.Characters [Main.nurseNo].showTalkText ("Your weight is\n" + taiju.ToString ("0.0") + "kg");
								} else {
									if (Main.nurseNo >= 0) Main.Characters [Main.nurseNo].showTalkText ("体重" + taiju.ToString ("0.0") + "kg");
								}
								if (taiju >= 54f) {
									if (Main.English) {
										showTalkText ("I’m \nfreaking out.");
									} else {
										showTalkText ("やばい");
									}
									anim.SetTrigger ("Sad");
									for (int i = 0; i < Main.CharacterObjects.Count; i++) {
										// Each waiting type 0 student has a 5000 in 10000 (50%)
										// chance of echoing the reaction.
										if (Main.CharacterObjects[i] && Main.Characters[i].isGoal && Main.Characters[i].type==0 && UnityEngine.Random.Range (0, 10000) < 5000) {
											if (Main.English) {
												Main.Characters [i].showTalkText ("You’re \nfreaking out.");
											} else {
												Main.Characters [i].showTalkText ("やばい");
											}
										}
									}
								}
								yield return new WaitForSeconds (2f/Main.speed4+1f);
								if (Main.English) {
									if (Main.nurseNo >= 0) Main.Characters [Main.nurseNo].showTalkText ("Next!");
								} else {
									if (Main.nurseNo >= 0) Main.Characters [Main.nurseNo].showTalkText ("次");
								}
								// Both slots are freed together only after weighing, which lets
								// the next student in the polling loop claim mesure1.
								Main.mesure1 = -1;
								Main.mesure2 = -1;
								showTalkText ("");
								//自分のロッカーに戻って 服をに着替える
								goal = null;
								ob = GameObject.Find ("/SCHOOL_ALL/lockers/locker" + (CharNo + 1));
								goalPos = ob.transform.position + ob.transform.forward * 0.5f;
								calcPath ();
								anim.SetBool ("SitDown", false);
								anim.SetBool ("SitDown2", false);
								isGoal = false; isGoal2=false;
								speed = 2f;
								while (!isGoal) {
									yield return null;
								}
								LookAtNow (ob);
								door = GameObject.Find ("/SCHOOL_ALL/lockers/locker" + (CharNo + 1) + "/door");
								door.transform.localRotation = Quaternion.Euler (new Vector3 (0, 90, 0));
								door.transform.localPosition = new Vector3 (0.015f, 0, 0.523f);
								yield return new WaitForSeconds (5f/Main.speed4+1f);
								cosNo = 4;
								main.costumeEyeChange (CharNo, cosNo, eyeColor, 0);
								if (Main.English) {
									showTalkText ("I changed to bath towel");
								} else {
									showTalkText ("バスタオルにチェンジ");
								}
								yield return new WaitForSeconds (5f/Main.speed4+1f);
								// costumeEyeChange is then applied with whatever cosNo
								// setSchoolUniform has set.
								setSchoolUniform ();
								main.costumeEyeChange (CharNo, cosNo, eyeColor, 0);
								if (Main.English) {
									showTalkText ("I changed to uniform");
								} else {
									showTalkText ("制服にチェンジ");
								}
								door.transform.localPosition = Vector3.zero;
								door.transform.localRotation = Quaternion.identity;
								// Setting free time and newGoalTanomu before yield break ends the
								// measurement for this student.
								state = (int)CharacterState.freetime;
								newGoalTanomu = true;
								yield break;
							}
							yield return null;
						}
					}
					// A student who finds the height slot taken checks again every 0.1 seconds.
					yield return new WaitForSeconds (0.1f);
				}
			}
			if (type == 4) {//先生・保健室の先生
				// Setting -2 keeps students from claiming either slot while the type 4 character
				// is still walking to its post.
				Main.mesure1 = -2;
				Main.mesure2 = -2;
				goal = null;
				goalPos = nurse.transform.position;
				calcPath ();
				isGoal = false; isGoal2 = false;
				speed = 2.5f;
				while (!isGoal) {
					yield return null;
				}
				if (Main.English) {
					showTalkText ("Start \nPhisical Mesurement!");
				} else {
					showTalkText ("身体測定\nはじめるわよ");
				}
				transform.position = goalPos;
				LookAtNow (playerNo);
				// Opening both slots only after arrival makes every measurement start with this
				// character in place.
				Main.mesure1 = -1;
				Main.mesure2 = -1;
				// This loop never exits: it keeps turning toward whichever student holds mesure1,
				// or else mesure2, every 0.1 seconds.
				while (true) {
					if (Main.mesure1 >= 0) {
						LookAtNow (Main.mesure1);
					} else if (Main.mesure2 >= 0) {
						LookAtNow (Main.mesure2);
					}
					yield return new WaitForSeconds (0.1f);
				}
			}
			yield break;
		}

		/// <summary>おしっこを漏らしたときはこれを実行する</summary>
		IEnumerator statePee(){
			// English has a single line; in Japanese the wording depends on sex.
			if (Main.English) {
				showTalkText ("I had an accident.");
			}else if (sex == 0) {
				showTalkText ("いやーん");
			}else{
				showTalkText ("うわー");
			}
			anim.SetBool ("APPREHENDED", true);//泣く
			// wait stays true for the whole scene and is cleared only after the long delay below.
			wait = true;
			yield return new WaitForSeconds (2f);
			StartCoroutine(EmotionMarkMoving ("Namida",-1));
			// Spawns the Urine prefab from Resources at the hip bone, facing the character's
			// direction.
			Instantiate ((GameObject)Resources.Load ("Urine"), playerHipmaster.transform.position, transform.rotation);

			// The urine counter is reset to zero because the accident has just used it up.
			urine=0;
			for (int i = 0; i < Main.CharacterObjects.Count; i++) {
				if (i == CharNo)
					continue;
				if (Main.Characters [i] == null)
					continue;
				// Skips itself, empty slots and anything of type 50 or above.
				if (Main.Characters [i].type >= 50)
					continue;
				// Every onlooker that passes lookable(CharNo, 10) drops what it was doing and
				// comes to this spot: the Call state with reportNo pointing here and goalPos set
				// to the current position.
				if (Main.Characters [i].lookable (CharNo, 10)) {
					Main.Characters [i].state = (int)CharacterState.Call;
					Main.Characters [i].goal = null;
					Main.Characters [i].reportNo = CharNo;
					Main.Characters [i].goalPos = transform.position;
					// goalNo -1 with a null goal makes the new path use goalPos before newGoal
					// recomputes the route.
					Main.Characters [i].goalNo = -1;
					Main.Characters [i].newGoal ();
					if (Main.English) {
						Main.Characters [i].showTalkText ("wow");
					} else {
						Main.Characters [i].showTalkText ("わお");
					}
				}
			}
			// The 3-second part is fixed and the rest scales; at speed4 = 1 this is 28 seconds,
			// and at speed4 = 5 it is 8 seconds.
			yield return new WaitForSeconds (3f + 25f/Main.speed4);
			wait = false;
			anim.SetBool ("APPREHENDED", false);
			if (Main.English) {
				showTalkText("It's awful");
			} else {
				showTalkText ("最悪");
			}
			// The emotion penalty is applied only once the scene has fully played out, and the
			// same -50 is shown as floating text.
			emotion -= 50;
			pointText ("-50emotion", Color.blue);
		}
		/// <summary>自分をメイドだと勘違いして注射するやつ</summary>
		IEnumerator stateHeartAttack(int no2){
			showTalkText ("");
			// cafeState 0 means the target is leaving, so the heart effect is skipped entirely.
			if (Main.Characters[no2].cafeState == 0)//相手が立ち去ろうとししてたら
				yield break;
			freeze = true;
			// The effect's start position is saved so each pass, and the end of the scene, can
			// reset it.
			Vector3 old = heart.transform.position;
			heart.Play();
			anim.SetTrigger ("HeartInjection");
			// Two passes, i = 0 and i = 1, each restarting the heart from its saved position.
			for (int i = 0; i <= 1; i++) {//1以下
				if (Main.English) {
					showTalkText ("Moe\n Moe\n injection!");
				} else {
					showTalkText ("萌え、\n萌え、\nきゅ～ん！");
				}
				yield return null;
				heart.transform.position = old;
				for (int j = 0; j < 40; j++) {//40フレーム飛んでいく
					// Lerp with Time.deltaTime as t closes only that fraction of the remaining gap
					// each frame; at 60 fps, 40 frames cover about 1 - (59/60)^40, which is
					// roughly 49% of the way.
					heart.transform.position = Vector3.Lerp (heart.transform.position, Main.Characters[no2].playerHead.transform.position, Time.deltaTime);
					yield return null;
					LookAtNow(no2);//相手の方向きっぱなし
					if (Main.Characters [no2].cafeState == 0)
						break;
				}
				if (Main.Characters [no2].cafeState == 0)
					break;
			}
			showTalkText ("");
			heart.Stop ();
			heart.transform.position = old;
			// The evaluation is sent only if the target has not started leaving during the
			// animation.
			if (Main.Characters [no2].cafeState != 0) {
				Main.Characters [no2].sendEval0 (CharNo, 5);
			}
			freeze = false;
		}
		/// <summary>お世話バージョンのheartattack ««ぷにっ きゅ～ん⤵ ««おひざのうえー⤵</summary>
		IEnumerator stateHeartAttack2(int no2){
			showTalkText ("");
			freeze = true;
			Vector3 old = heart.transform.position;
			heart.Play();
			anim.SetTrigger ("HeartInjection");
			// Four passes of 100 frames each with no early exit; at 60 fps each pass brings the
			// heart about 81% of the way.
			for (int i = 0; i < 4; i++) {
				if (Main.English) {
					showTalkText ("Moe\n Moe\n injection!");
				} else {
					showTalkText ("萌え、\n萌え、\nきゅ～ん！");
				}
				yield return null;
				heart.transform.position = old;
				for (int j = 0; j < 100; j++) {//100フレーム飛んでいく
					heart.transform.position = Vector3.Lerp (heart.transform.position, Main.Characters[no2].playerHead.transform.position, Time.deltaTime);
					yield return null;
					LookAtNow(no2);//相手の方向きっぱなし
				}
			}
			showTalkText ("");
			heart.Stop ();
			heart.transform.position = old;
			freeze = false;
			// The target is restored first and stays frozen for another 1 + 3/speed4 seconds
			// before it can move.
			RestoreZombie (no2);
			yield return new WaitForSeconds(1f+3f/Main.speed4);
			Main.Characters [no2].freeze = false;
		}

		/// <summary>
		/// Maid behaviour: after a short delay it claims a random cafe chair as its post, then
		/// loops forever, every 0.2 seconds scanning all characters to greet arrivals, see off
		/// leavers, and take, fetch and deliver one order at a time.
		/// </summary>
		IEnumerator stateCafeMaid(){
			yield return new WaitForSeconds (2);
			showTalkText ("");
			speed = UnityEngine.Random.Range (2.5f, 3.5f);
			while (true) {
				// A new random chair is picked after each attempt that ends with isGoal2 instead
				// of isGoal.
				int startNo = UnityEngine.Random.Range (0, main.CafeChair.Length);
				goal = main.CafeChair [startNo];
				// goalBias is the offset from here to getEscapePos(1), which moves the final stop
				// away from the chair's exact point.
				goalBias = getEscapePos(1) - transform.position;
				calcPath ();
				isGoal = false;
				isGoal2 = false;
				while (!isGoal && !isGoal2) {//目的地に向かって動いている最中は止まる
					yield return null;
				}
				if (isGoal)
					break;
				yield return null;
			}
			transform.rotation = goal.transform.rotation;
			personalSpace ();
			while (true) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < Main.CharacterObjects.Count; i++) {
					isGoal = true;
					if (Main.CharacterObjects [i] == null)
						continue;
					// A customer in cafeState 1 who is within 5 units is greeted with a line
					// chosen by sex, and cafeState is left at 1.
					if (Main.Characters [i].cafeState == 1) {
						float dist = Vector3.Distance (Main.CharacterObjects [i].transform.position, transform.position);
						if (dist <= 5) {
							if (Main.English) {
								if (Main.Characters [i].sex == 0) {
									showTalkText ("Welcome home, Mistress!");
								} else {
									showTalkText ("Welcome home, Master!");
								}
							} else {
								if (Main.Characters [i].sex == 0) {
									showTalkText ("お帰りなさいませ\nお嬢様");
								} else {
									showTalkText ("お帰りなさいませ\nご主人様");
								}
							}
							LookAtNow (i);
							anim.SetTrigger ("Greet");
							Main.Characters [i].cafeState = 1;
							yield return new WaitForSeconds (1f+2f/Main.speed4);
							showTalkText ("");
						}
					}
					// Customers in cafeState 4 are seen off only between 1 and 5 units away, and
					// then move to state 5.
					if (Main.Characters [i].cafeState == 4) {
						float dist = Vector3.Distance (Main.CharacterObjects [i].transform.position, transform.position);
						if (dist >= 1 && dist <= 5) {
							if (Main.English) {
								showTalkText ("Thank you \nfor\n coming today.");
							} else {
								showTalkText ("行って\nらっしゃいませ!");
							}
							LookAtNow (i);
							anim.SetTrigger ("Greet");
							Main.Characters [i].cafeState = 5;
							yield return new WaitForSeconds (1f+3f/Main.speed4);
							showTalkText ("");
						}
					}
					// The order is claimed by writing this maid's number into cafeTargeted, so
					// other maids, which need -1, skip the same customer.
					if (Main.Characters [i].cafeOrder != "" && Main.Characters [i].cafeTargeted==-1 && Main.Characters [i].cafeState == 2) {
						Main.Characters [i].cafeTargeted = CharNo;
						while (true) {
							goal = null;
							goalPos = Main.CharacterObjects[i].transform.position;
							goalBias = Main.CharacterObjects[i].transform.forward;//相手の背中側 'Target’
							calcPath();
							isGoal=false;isGoal2=false;
							while (!isGoal && !isGoal2) {//動いている最中
								if (Main.Characters [i].cafeState != 2)
									break;
								yield return new WaitForSeconds (0.1f);
							}
							if (Main.Characters [i].cafeState != 2)//店内放送の影響
								break;
							if (isGoal && !isGoal2)
								break;
							// When the approach ends on isGoal2, the maid waits 1 + 1/speed4
							// seconds and paths to the customer's current position again.
							yield return new WaitForSeconds (1f+1f/Main.speed4);
						}
						// If the customer left state 2 on the way, the claim is released only if
						// it is still this maid's, so another maid's claim is left alone.
						if (Main.Characters [i].cafeState != 2) {//店内放送の影響
							if (Main.Characters [i].cafeTargeted == CharNo) {//消す
								Main.Characters [i].cafeTargeted = -1;
							}
							isGoal = true;
						} else {
							personalSpace ();
							if (Main.English) {
								showTalkText ("Are you ready\n to order?");
							} else {
								showTalkText ("オーダーを\nお聞きします");
							}
							LookAtNow (i);
							yield return new WaitForSeconds (1f+2f/Main.speed4);
							if (Main.English) {
								showTalkText (Main.Characters [i].cafeOrder + "\nSure");
							} else {
								showTalkText (Main.Characters [i].cafeOrder + "\nですね");
							}
							yield return new WaitForSeconds (1f+1f/Main.speed4);
							if (Main.English) {
								showTalkText ("I’ll be \nright back\n with it");
							} else {
								showTalkText ("少々\nお待ちください");
							}
							anim.SetTrigger ("Greet");
							yield return new WaitForSeconds (1f+1f/Main.speed4);
							showTalkText ("");
							// The order is matched by the name of a CafeFood object; if no name
							// equals cafeOrder, nothing is fetched and the maid goes back to
							// scanning.
							for (int ix = 0; ix < main.CafeFood.Length; ix++) {
								if (Main.Characters [i].cafeState == 0)
									break;
								if (main.CafeFood [ix].name == Main.Characters [i].cafeOrder) {
									while (true) {
										goal = main.CafeFood [ix];
										calcPath ();
										isGoal = false;
										isGoal2 = false;
										while (!isGoal && !isGoal2) {//目的地に向かって動いている最中は止まる
											if (Main.Characters [i].cafeOrder == "")
												break;
											if (Main.Characters [i].cafeState != 2)
												break;
											yield return new WaitForSeconds (0.1f);
										}
										// Every wait on this trip stops if the order was cleared
										// or the customer left state 2, and the same checks run
										// again after each loop.
										if (Main.Characters [i].cafeOrder == "")//他の客がサクサク注文出してたら 
											break;
										if (Main.Characters [i].cafeState != 2)//店内放送の影響
											break;
										if (isGoal && !isGoal2) {
											break;
										}
									}
									if (Main.Characters [i].cafeOrder == "")
										break;
									if (Main.Characters [i].cafeState != 2)//店内放送の影響
										break;
									transform.position = goal.transform.position;
									LookAtNow (main.CafeFood [ix]);
									// The food is loaded from Resources under foods/ by the same
									// name as the matched CafeFood object.
									GameObject ob=Instantiate((GameObject)Resources.Load("foods/" + main.CafeFood [ix].name));
									// Instantiate appends "(Clone)" to the name; removing it gives
									// the held object the plain menu name.
									ob.name = ob.name.Replace ("(Clone)", "");
									holdItem = ob;
									isItemHave = ix;
									itemEquipRightHand (holdItem, playerRightHand);
									yield return new WaitForSeconds (1f/Main.speed4);
									while (true) {
										goal = null;
										goalPos = Main.CharacterObjects[i].transform.position;
										goalBias = Main.CharacterObjects[i].transform.forward;//相手の背中側 'Target’
										calcPath();
										isGoal=false;isGoal2=false;
										while (!isGoal && !isGoal2) {//動いている最中
											if (Main.Characters [i].cafeOrder == "")//他の客がサクサク注文出してたら 
												break;
											if (Main.Characters [i].cafeState != 2)//店内放送の影響
												break;
											yield return new WaitForSeconds (0.1f);
										}
										if (Main.Characters [i].cafeOrder == "")//他の客がサクサク注文出してたら 
											break;
										if (Main.Characters [i].cafeState != 2)//店内放送の影響
											break;
										if (isGoal && !isGoal2)
											break;
										yield return new WaitForSeconds (1f/Main.speed4);
									}
									// If the order went away while the food was being carried, the
									// spawned food is destroyed and the maid's hands are cleared
									// before it stops serving this customer.
									if (Main.Characters [i].cafeOrder == "" || Main.Characters [i].cafeState != 2) {//他の客がサクサク注文出してたら  | 店内放送の影響
										Destroy (holdItem);
										holdItem = null;
										isItemHave = -1;
										break;
									}
									//商品を渡す
									if (Main.English) {
										showTalkText ("Here’s \nyour order");
									} else {
										showTalkText ("お待たせしました");
									}
									LookAtNow (i);
									anim.SetTrigger ("Greet");
									yield return new WaitForSeconds(1f+1f/Main.speed4);
									// The food is handed over only to a customer with empty hands;
									// otherwise it is destroyed.
									if (Main.Characters [i].holdItem == null) {
										Main.Characters [i].holdItem = holdItem;
										Main.Characters [i].isItemHave = isItemHave;
										Main.Characters [i].itemEquipRightHand (Main.Characters [i].holdItem, Main.Characters [i].playerRightHand);
										// Only the player pays: 150 is taken from money, the order
										// is cleared and cafeState moves to 3. For any other
										// customer the maid earns 30 instead, and that customer's
										// order and state are left unchanged.
										if (i == playerNo) {//プレイヤー
											if (Main.English) {
												Main.Characters [i].pointText ("-$1.5", Color.red);
											} else {
												Main.Characters [i].pointText ("-150円", Color.red);
											}
											Main.Characters [i].money -= 150;
											Main.Characters [i].cafeOrder = "";
											playSound (main.SoundEffect12);//¥であ～んパクり
											Main.Characters [i].cafeState = 3;//注文してきた人が待つモード
											if (Main.English) {
												Main.Characters [i].showTalkText("Thanks");
											} else {
												Main.Characters [i].showTalkText ("ありがとう");
											}
											Main.Characters [i].anim.SetTrigger ("Greet");
										}else{
											money += 30;
										}
									} else {//他の客がしていたら消す
										Destroy(holdItem);
									}
									holdItem = null;
									isItemHave = -1;
									goal = null;
									// The maid steps back to getEscapePos(0.6) before the heart
									// effect, and stops there if the customer has started leaving.
									goalPos = getEscapePos(0.6f);
									calcPath ();
									isGoal = false;isGoal2 = false;
									while (!isGoal) {
										if (Main.Characters [i].cafeState == 0)
											break;
										yield return null;
									}
									if (Main.Characters [i].cafeState == 0)
										break;
									LookAtNow (i);
									// Yielding the nested coroutine holds the maid until the heart
									// effect ends; the break then ends the food search, and
									// scanning goes on with the next character.
									yield return StartCoroutine(stateHeartAttack (i));
									break;
								}
							}
						}
					}
				}
			}
		}
	}
}
