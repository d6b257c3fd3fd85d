/*
 * Runs one character's whole behaviour for a frame, for the player and for every NPC. Early checks
 * come first and return for the top menu, pause, loading, a dead player and exited characters;
 * timers then count down, and dead characters are handled on their own before returning. Needs
 * such as urine, power, hungry and oxygen then rise or fall and are clamped; frozen and sleeping
 * characters stop there. Live characters go to Mob, Zombie or Player by type, react to what they
 * see, and then follow path.corners toward goalPos. Most reactions set state, call newGoal and
 * return, so each frame takes at most one such decision, and Main's static arrays carry state
 * between characters.
 */
namespace Yandere {
	using UnityEngine;
	public partial class Character : UnityEngine.MonoBehaviour {
		private void Update() {
			// The second argument to setupNPC is true only when the character is neither frozen,
			// asleep nor dead; the next check passes false in the other cases.
			if (playerHipmaster == null && !freeze && !sleep && !isDead) {
				setupNPC(CharNo, true);
			}

			if (playerHipmaster == null) {
				if (freeze || sleep || isDead) {
					setupNPC(CharNo, false);
				}
			}

			// anim is bound lazily from mecanim; for CharNo 45, 47 and the player the checks below
			// fall back to an Animator on this object.
			if (anim == null && mecanim != null) {
				anim = mecanim.GetComponent<Animator>();
			}

			if (CharNo == 45 && anim == null) {
				anim = GetComponent<Animator>();
			}

			if (CharNo == 47 && anim == null) {
				anim = GetComponent<Animator>();
			}

			if (CharNo == playerNo && anim == null) {
				anim = GetComponent<Animator>();
			}

			// On the top menu the player only updates its balloon, types 50 and above do nothing,
			// and every other character goes on through the rest of the frame.
			if (Main.isTopMenu) {
				if (CharNo == playerNo) {
					BaloonUpdate();
					return;
				}

				if (type >= 50) {
					return;
				}
			}

			// Setting speed to 0 before returning stops the walk animation while paused; the next
			// check handles the same pause when there is no animator.
			if (Main.pause && anim) {
				anim.SetFloat("speed", 0f);
				return;
			}

			if (Main.pause) {
				return;
			}

			if (!main.loadComplete) {
				return;
			}

			// A dead player runs GameOver2 on every frame from here on and never reaches the
			// checks below.
			if (CharNo == playerNo && isDead) {
				BaloonUpdate();
				GameOver2();
				return;
			}

			// While isExit is set, both held items are dropped and their slots cleared, the
			// ragdoll is restored if the body is still simulated, and every visible part is
			// switched off. The character returns here on each frame, so nothing below runs for
			// it. Each part is only toggled when it is in the other state.
			if (isExit) {
				if (holdItem != null) {
					ItemDrop();
					isItemHave = -1;
					holdItem = null;
				}

				if (holdItem2 != null) {
					ItemDrop2();
					isItemHave2 = -1;
					holdItem2 = null;
				}

				if (!PhysicsBody.isKinematic) {
					restoreRagDoll(CharNo, true, true);
				}

				if (anim && anim.enabled) {
					anim.enabled = false;
				}

				if (agent && agent.enabled) {
					agent.enabled = false;
				}

				if (skinRender && skinRender.enabled) {
					skinRender.enabled = false;
				}

				if (myHair && myHair.enabled) {
					myHair.enabled = false;
				}

				if (myHair2 && myHair2.enabled) {
					myHair2.enabled = false;
				}

				if (myMegane && myMegane.enabled) {
					myMegane.enabled = false;
				}

				if (Baloon && Baloon.active) {
					Baloon.SetActive(false);
				}

				if (armBand && armBand.enabled) {
					armBand.enabled = false;
				}

				if (kasa != null) {
					Destroy(kasa);
				}

				return;
			}

			// Hair and megane are set up only for sex 0 characters below type 45 that have no hair
			// object yet.
			if (myHair == null && myHair2 == null && sex == 0 && type < 45) {
				myHairMeganeSetup();
			}

			// These timers only count down while non-negative, so they settle just below zero:
			// 0.01 minus a 0.016 frame gives -0.006. A negative value is what the later checks
			// read as expired.
			if (timerFast >= 0f) {
				timerFast -= Time.deltaTime;
			}

			if (timerFast2 >= 0f) {
				timerFast2 -= Time.deltaTime;
			}

			if (timer3 >= 0f) {
				timer3 -= Time.deltaTime;
			}

			if (pointTimer >= 0f) {
				pointTimer -= Time.deltaTime;
			}

			if (isDead) {
				// The lover link is cleared on both sides, but the other character's link only
				// when it points back at this one.
				if (lover >= 0) {
					if (Main.Characters[lover].lover == CharNo) {
						Main.Characters[lover].lover = -1;
					}

					lover = -1;
				}

				if (isDead) {
					// Characters of types isGirl3 and isGirl3B are removed once ztimer runs out.
					// The player lets go of the body if dragging it, coroutines stop, the object
					// is destroyed, and the Main slots become null, so any code that reads
					// Main.Characters has to allow null entries.
					if (type == (int)CType.isGirl3 || type == (int)CType.isGirl3B) {
						if (ztimer >= 0f) {
							ztimer -= Time.deltaTime;
						} else {
							if (Main.Characters[playerNo].isDrag == CharNo) {
								Main.Characters[playerNo].dragDisConnect(isDrag);
								Main.Characters[playerNo].isDrag = -1;
							}

							StopAllCoroutines();
							Destroy(gameObject);
							Main.CharacterObjects[CharNo] = null;
							Main.Characters[CharNo] = null;
							return;
						}
					}
				}

				if (anim && anim.enabled) {
					anim.enabled = false;
				}

				if (agent && agent.enabled) {
					agent.enabled = false;
				}

				if (kasa != null) {
					Destroy(kasa);
				}

				// This method refreshes distCamera only further down, past this branch's return,
				// so for a dead character the value here is the one it last computed. Parts are
				// hidden when the body is not rendered and farther than 20 from the camera, and
				// shown again otherwise; the armBand only comes back when isArmBand is set. Both
				// paths return, so dead characters skip everything below.
				if (!isRendere && distCamera > 20f) {
					if (skinRender && skinRender.enabled) {
						skinRender.enabled = false;
					}

					if (myHair && myHair.enabled) {
						myHair.enabled = false;
					}

					if (myHair2 && myHair2.enabled) {
						myHair2.enabled = false;
					}

					if (myMegane && myMegane.enabled) {
						myMegane.enabled = false;
					}

					if (Baloon && Baloon.active) {
						Baloon.SetActive(false);
					}

					if (armBand && armBand.enabled) {
						armBand.enabled = false;
					}

					return;
				} else {
					if (skinRender && !skinRender.enabled) {
						skinRender.enabled = true;
					}

					if (myHair && !myHair.enabled) {
						myHair.enabled = true;
					}

					if (myHair2 && !myHair2.enabled) {
						myHair2.enabled = true;
					}

					if (myMegane && !myMegane.enabled) {
						myMegane.enabled = true;
					}

					if (Baloon && !Baloon.active) {
						Baloon.SetActive(true);
					}

					if (isArmBand && armBand && !armBand.enabled) {
						armBand.enabled = true;
					}

					return;
				}
			}

			// The balloon text is cleared in the last frame before the timer goes negative: with
			// 0.01 left and a 0.016 frame it is cleared, and the timer then drops to -0.006.
			if (ballonTalkTimer >= 0f && ballonTalkTimer <= Time.deltaTime) {
				showTalkText(string.Empty);
			}

			if (ballonTalkTimer >= 0f) {
				ballonTalkTimer -= Time.deltaTime;
			}

			// Once talkTimer is negative, stopTaklingEachOther is called on every frame until
			// something sets the timer again.
			if (talkTimer >= 0f) {
				talkTimer -= Time.deltaTime;
			} else {
				stopTaklingEachOther();
			}

			// While greenTimer is positive, kissTimer counts down twice as fast.
			if (main.Environment.greenTimer > 0f) {
				if (kissTimer >= 0f) {
					kissTimer -= Time.deltaTime * 2f;
				}
			} else if (kissTimer >= 0f) {
				kissTimer -= Time.deltaTime;
			}

			// The player's message stays until mesTimer goes negative, then showMessage is called
			// with an empty string on every frame after that.
			if (CharNo == playerNo && gameMessage != null) {
				if (mesTimer >= 0f) {
					mesTimer -= Time.deltaTime;
				}

				if (mesTimer < 0f) {
					showMessage(string.Empty);
				}
			}

			CacheUpdate();
			// distCamera is refreshed here on every frame for live characters and decides how
			// often the AI thinks, when parts are hidden, and when information is updated.
			distCamera = Vector3.Distance(cameraTransform.position, transform.position);
			// The AI block runs for NPCs and for the player in Auto. The agent is switched off at
			// the start of every such frame and switched back on only below, after the timer5
			// check has run.
			if (CharNo != playerNo || Main.Auto) {
				if (!freeze && !sleep && !isDead) {
					if (agent && agent.enabled) {
						agent.enabled = false;
					}

					if (timer5 >= 0f) {
						timer5 -= Time.deltaTime;
					} else {
						// A lover whose reputation from this character has dropped to zero or
						// below is released, on both sides if the link was mutual.
						if (lover >= 0 && reputation[lover] <= 0f) {
							if (Main.Characters[lover].lover == CharNo) {
								Main.Characters[lover].lover = -1;
							}

							lover = -1;
						}

						if (CharNo != playerNo) {
							// Only while going to the gate or in free time, and only for datetime
							// in [25200, 28800), costumes are switched: sex 0 type 0 characters
							// with cosNo 2 to 7 get the school uniform, and sex 1 characters get
							// cosNo 0. Hair is then rebuilt so it matches the new costume.
							if (state == (int)CharacterState.gotoGate || state == (int)CharacterState.freetime) {
								if (sex == 0 && type == 0 && main.datetime >= 25200f && main.datetime < 28800f && cosNo >= 2 && cosNo <= 7) {
									setSchoolUniform();
									main.setupHair(CharNo, hairNo, rev, hairColor, eyeColor, megane, cosNo);
								}

								if (sex == 1 && type == 0 && main.datetime >= 25200f && main.datetime < 28800f && cosNo != 0) {
									cosNo = 0;
									main.setupHair(CharNo, hairNo, rev, hairColor, eyeColor, megane, cosNo);
								}
							}
						}

						stateCheckUpdate();
						// Club routing runs only for type 0 characters with a club who are in free
						// time, with datetime in [52200, 64800). Each club needs a certain cosNo,
						// and it differs by sex; the game club has no costume condition.
						if (type == 0 && main.datetime >= 52200f && main.datetime < 64800f && clubNo > 0 && state == (int)CharacterState.freetime) {
							if (sex == 0) {
								if (clubNo == (int)Club.tennis && cosNo == 5) {
									state = (int)CharacterState.toTennisClub;
									newGoal();
								}

								if (clubNo == (int)Club.swimming && cosNo == 3) {
									state = (int)CharacterState.toSwimmingClub;
									newGoal();
								}

								if (clubNo == (int)Club.game) {
									state = (int)CharacterState.toGameClub;
									newGoal();
								}

								if (clubNo == (int)Club.karate && cosNo == 11) {
									state = (int)CharacterState.toKarateClub;
									newGoal();
								}

								if (clubNo == (int)Club.basket && cosNo == 11) {
									state = (int)CharacterState.toBaskeClub;
									newGoal();
								}
							} else {
								if (clubNo == (int)Club.tennis && cosNo == 0) {
									state = (int)CharacterState.toTennisClub;
									newGoal();
								}

								if (clubNo == (int)Club.swimming && cosNo == 1) {
									state = (int)CharacterState.toSwimmingClub;
									newGoal();
								}

								if (clubNo == (int)Club.game) {
									state = (int)CharacterState.toGameClub;
									newGoal();
								}

								if (clubNo == (int)Club.karate && cosNo == 0) {
									state = (int)CharacterState.toKarateClub;
									newGoal();
								}

								if (clubNo == (int)Club.basket && cosNo == 0) {
									state = (int)CharacterState.toBaskeClub;
									newGoal();
								}
							}
						}

						// Types up to 4 who are in free time when datetime is at least 64800 or
						// below 21600 head out. They go to gotoGate2 when shoes is 1 and straight
						// home otherwise.
						if (type <= 4 && (main.datetime >= 64800f || main.datetime < 21600f)) {
							if (state == (int)CharacterState.freetime) {
								if (shoes == 1) {
									state = (int)CharacterState.gotoGate2;
									newGoal();
								} else {
									state = (int)CharacterState.home;
									newGoal();
								}
							}
						}

						// The next think interval depends on camera distance. A character 8 away
						// waits 0.5 s, and one 20 or more away waits 5 s.
						if (distCamera < 4f) {
							timer5 = 0.1f;
						} else if (distCamera < 6f) {
							timer5 = 0.2f;
						} else if (distCamera < 10f) {
							timer5 = 0.5f;
						} else if (distCamera < 15f) {
							timer5 = 1.3f;
						} else if (distCamera < 20f) {
							timer5 = 2f;
						} else {
							timer5 = 5f;
						}

						// The agent is switched on again only when the character is not on a slope
						// (isSakamichi), is rendered, has a kinematic body, is not sitting and has
						// no goal reached. Types 45 and 47 below get the same check without the
						// isRendere condition.
						if (!isSakamichi && agent && isRendere && !agent.enabled && PhysicsBody.isKinematic && !isAnime("SitDown") && !isGoal) {
							agent.enabled = true;
							agent.updatePosition = true;
							agent.updateRotation = true;
						}

						if (type == 45 && !isSakamichi && agent && !agent.enabled && PhysicsBody.isKinematic && !isAnime("SitDown") && !isGoal) {
							agent.enabled = true;
							agent.updatePosition = true;
							agent.updateRotation = true;
						}

						if (type == 47 && !isSakamichi && agent && !agent.enabled && PhysicsBody.isKinematic && !isAnime("SitDown") && !isGoal) {
							agent.enabled = true;
							agent.updatePosition = true;
							agent.updateRotation = true;
						}
					}
				}
			}

			// timer paces the re-path checks further down: once a second, or every 3 s for types
			// 50 and up.
			if (timer >= 0f) {
				timer -= Time.deltaTime;
			}

			// timer2 also runs twice as fast under greenTimer. Once it runs out, lastCommunicateNo
			// is reset, and talkNearest is allowed again in the periodic block.
			if (main.Environment.greenTimer > 0f) {
				if (timer2 >= 0f) {
					timer2 -= Time.deltaTime * 2f;
				}

				if (timer2 <= 0f) {
					lastCommunicateNo = -1;
				}
			} else {
				if (timer2 >= 0f) {
					timer2 -= Time.deltaTime;
				}

				if (timer2 <= 0f) {
					lastCommunicateNo = -1;
				}
			}

			// When timer4 runs out, nowMurder and nowSwing are cleared. Other characters read
			// these flags from the player's entry to decide what they witnessed.
			if (timer4 >= 0f) {
				timer4 -= Time.deltaTime;
			} else {
				if (nowMurder) {
					nowMurder = false;
				}

				if (nowSwing) {
					nowSwing = false;
				}
			}

			// Away from afterSchool and home, urine rises 0.02 per second for sex 0 characters
			// below type 50, so it takes 5000 s to go from 0 to 100. Power rises 0.1 per second
			// for types below 50 in both branches, and hungry rises 0.006 per second here or 0.008
			// at home.
			if (state != (int)CharacterState.afterSchool && state != (int)CharacterState.home) {
				if (sex == 0 && type < 50) {
					urine += Time.deltaTime * 0.02f;
				}

				if (type < 50) {
					power += Time.deltaTime * 0.1f;
				}

				hungry += Time.deltaTime * 0.006f;
			} else {
				if (type < 50) {
					power += Time.deltaTime * 0.1f;
				}

				hungry += Time.deltaTime * 0.008f;
			}

			// Types 2, 47 and 41 never get hungry, since their value is reset to zero on each
			// frame.
			if (type == 2) {
				hungry = 0f;
			}

			if (type == 47) {
				hungry = 0f;
			}

			if (type == 41) {
				hungry = 0f;
			}

			// Oxygen refills at 10 per second while alive. The drowning branch takes 15 per
			// second, so the net loss is 5 per second and a full 100 runs out in 20 s.
			if (!isDead) {
				oxygen += 10f * Time.deltaTime;
			}

			// The drowning case covers four situations: in water while crouched or dragged by the
			// player, below -0.7 while dragged, below -1.972, or crouched below -1.
			if (inWater && (isCrouch || Main.Characters[playerNo].isDrag2 == CharNo) || (transform.position.y <= -0.7f && Main.Characters[playerNo].isDrag2 == CharNo || (transform.position.y <= -1.972f || isCrouch && transform.position.y <= -1f))) {
				// The message grows more urgent as oxygen falls below 40, 30 and then 10, and
				// between 30 and 40 the balloon is cleared.
				if (Main.English) {
					if (oxygen < 10f) {
						showTalkText("(Help Me!)");
					} else if (oxygen < 30f) {
						showTalkText("(I can’ｔ\nbreathe)");
					} else if (oxygen < 40f) {
						showTalkText(string.Empty);
					}
				} else if (oxygen < 10f) {
					showTalkText("(助けて)");
				} else if (oxygen < 30f) {
					showTalkText("(息ができない)");
				} else if (oxygen < 40f) {
					showTalkText(string.Empty);
				}

				oxygen -= Time.deltaTime * 15f;
			}

			if (oxygen >= 100f) {
				oxygen = 100f;
			}

			// Running out of oxygen kills the character. For the player it ends the game; for
			// others it adds to humanKillerCount unless zombie mode is on.
			if (oxygen <= 0f) {
				oxygen = 0f;
				noBloodkill(transform.forward, 10f, 0f);
				if (CharNo == playerNo) {
					Main.isGameOver = true;
					main.playBGM(main.SoundEffect21);
				} else if (!main.isZombie) {
					Main.humanKillerCount++;
				}
			}

			// The clamps keep power and hungry in [0, 100] and emotion in [-100, 100]. Urine is
			// only capped at the top.
			if (power >= 100f) {
				power = 100f;
			}

			if (power < 0f) {
				power = 0f;
			}

			if (hungry >= 100f) {
				hungry = 100f;
			}

			if (hungry < 0f) {
				hungry = 0f;
			}

			if (urine >= 100f) {
				urine = 100f;
			}

			if (emotion > 100f) {
				emotion = 100f;
			}

			if (emotion < -100f) {
				emotion = -100f;
			}

			if (sleep && sleepTimer > 0f) {
				sleepTimer -= Time.deltaTime;
			}

			// Waking restores the ragdoll and clears sleep, then returns so the character starts
			// acting on the next frame.
			if (sleep && sleepTimer <= 0f && !isDead && !isExit) {
				restoreRagDoll(CharNo, true, true);
				sleep = false;
				if (Main.English) {
					showTalkText("I slept well.");
				} else {
					showTalkText("よく寝た");
				}

				return;
			}

			// Frozen or sleeping characters near the camera refresh their information panel at
			// most every 0.6 s. They stand still and show ZZzzz when asleep, and this branch
			// always returns.
			if (freeze || sleep) {
				if (type != (int)CType.isGirl3 && timerFast <= 0f && distCamera < 10f && isRendere) {
					timerFast = 0.6f;
					informationUpdate();
				}

				AimX = AimY = 0f;
				if (anim && anim.enabled) {
					anim.SetFloat("speed", 0f);
				}

				if (sleep) {
					showTalkText("ZZzzz");
				}

				// Once a dropped body comes to rest (speed below 0.2), the fall height is measured
				// against the player's dropPositionY. That value is then reset to 0, so one drop
				// is counted only once. A fall of 3.7 deals (int)3.7 * 4 = 12 damage, and only
				// falls of 2.5 or more hurt.
				if (PhysicsBody && !PhysicsBody.isKinematic && Main.Characters[playerNo].isDrag2 != CharNo && !isDead) {
					if (PhysicsBody.velocity.magnitude < 0.2f) {
						float fallHeight = Main.Characters[playerNo].dropPositionY - transform.position.y;
						Main.Characters[playerNo].dropPositionY = 0f;
						if (fallHeight >= 2.5f && !Main.iOS) {
							getDamage2(playerNo, "Spine", transform.position, Vector3.up, 13f, (int)fallHeight * 4);
						}

						// A sleeper dropped less than 2 stays asleep.
						if (fallHeight < 2f && sleep) {
							return;
						}

						// A frozen character that lands wakes up angry, loses 30 evaluation of the
						// player and turns to look at them. A teacher goes to capture the player,
						// anyone else returns to free time, and timer5 = -1 makes the AI think
						// again on the next frame.
						if (!isDead && freeze) {
							if (Main.English) {
								showTalkText("I'll never forgive you");
							} else {
								showTalkText("ゆるせない！");
							}

							restoreRagDoll(CharNo, true, true);
							timer5 = -1f;
							freeze = false;
							sendEval0(playerNo, -30f);
							LookAtNow(playerNo);
							if (isTeacher(type)) {
								murderNo = playerNo;
								state = (int)CharacterState.gotoCapture;
								newGoal();
							} else {
								state = (int)CharacterState.freetime;
								newGoal();
							}
						}
					}
				}

				return;
			}

			// Only one bad need drains emotion per frame, because of the else-if chain, at 0.05
			// per second.
			if (hungry > 70f) {
				emotion -= Time.deltaTime * 0.05f;
			} else if (power < 20f) {
				emotion -= Time.deltaTime * 0.05f;
			} else if (urine > 79f) {
				emotion -= Time.deltaTime * 0.05f;
			}

			// Nothing past this point runs without an animator.
			if (anim == null) {
				return;
			}

			// Types 40 to 41 and zombies (50 and up, including the player in Auto) run their own
			// routines instead of the logic below.
			if (type >= 40 && type <= 41) {
				this.Mob();
				return;
			}

			if (type >= 50) {
				if (CharNo != playerNo || CharNo == playerNo && Main.Auto) {
					Zombie();
					return;
				}
			}

			if (anim) {
				anim.SetBool("Zombie", false);
			}

			if (CharNo == playerNo && wait) {
				AimX = AimY = 0f;
				if (anim && anim.enabled) {
					anim.SetFloat("speed", 0f);
				}

				return;
			}

			// The manually controlled player stops after Player. In Auto the player runs Player
			// and then the NPC logic too, unless setupWindow is open.
			if (CharNo == playerNo && !Main.Auto) {
				this.Player();
				return;
			}

			if (CharNo == playerNo && Main.Auto) {
				this.Player();
			}

			if (CharNo == playerNo && setupWindow) {
				return;
			}

			if (skinRender && CharNo != playerNo) {
				LOD();
			}

			// Each witness copies the player's nowSwing and nowMurder, but only counts them when
			// it can see the player within 12 and 15. Seeing a murder overrides seeing a swing,
			// and in zombie mode neither counts.
			bool sawSwing = Main.Characters[playerNo].nowSwing;
			if (sawSwing && !lookable(playerNo, 12f)) {
				sawSwing = false;
			}

			bool sawMurder = Main.Characters[playerNo].nowMurder;
			if (sawMurder && !lookable(playerNo, 15f)) {
				sawMurder = false;
			}

			if (sawMurder) {
				sawSwing = false;
			}

			if (main.isZombie) {
				sawMurder = (sawSwing = false);
			}

			// A type 0 character who sees the murder, or can see murderNo within 15, resets
			// humanKillerCount and runs from the player. The player is told the witness number as
			// CharNo + 1, so CharNo 4 shows as #5. Setting deadNo to the nearest body keeps the
			// same body from starting the body reaction again later.
			if (state != (int)CharacterState.escape && type == 0) {
				if (sawMurder || lookable(murderNo, 15f)) {
					Main.humanKillerCount = 0;
					if (Main.English) {
						showTalkText("Oh god!\nI'm gonna go\ntell the teachers");
						if (sawMurder) {
							Main.Characters[playerNo].showMessage("It was seen by " + getName(CharNo) + "(#" + (CharNo + 1) + ")");
						}
					} else {
						if (sex == 0) {
							showTalkText("きゃー\n先生に伝えないと");
						} else {
							showTalkText("うわ\n先生に言わないと");
						}

						if (sawMurder) {
							Main.Characters[playerNo].showMessage(getName(CharNo) + "(#" + (CharNo + 1) + ")に見られた");
						}
					}

					if (sawMurder) {
						deadNo = GetNearestHumanDead();
					}

					murderNo = playerNo;
					goal = Main.CharacterObjects[murderNo];
					state = (int)CharacterState.escape;
					newGoal();
					return;
				}
			}

			// A teacher with the same sighting goes to capture the player. This branch does not
			// return, so the checks below still run in this frame.
			if (state != (int)CharacterState.gotoCapture && isTeacher(type)) {
				if (sawMurder || lookable(murderNo, 15f)) {
					Main.humanKillerCount = 0;
					if (Main.English) {
						showTalkText("What are you up to?");
						if (sawMurder) {
							Main.Characters[playerNo].showMessage("It was seen by " + getName(CharNo) + "(#" + (CharNo + 1) + ")");
						}
					} else {
						showTalkText("なにやってるの！？");
						if (sawMurder) {
							Main.Characters[playerNo].showMessage(getName(CharNo) + "(#" + (CharNo + 1) + ")に見られた");
						}
					}

					murderNo = playerNo;
					goal = Main.CharacterObjects[murderNo];
					goalNo = playerNo;
					state = (int)CharacterState.gotoCapture;
					newGoal();
				}
			}

			// Any character the moving player passes within 1.3 at a speed above 1.5 dodges away
			// with escape2 and loses 10 reputation for the player.
			if (Main.Characters[playerNo].isMobile && state != (int)CharacterState.escape2 && Main.Characters[playerNo].speed > 1.5f && getDistance(playerNo) < 1.3f) {
				targetNo = playerNo;
				if (Main.English) {
					showTalkText("Be careful!");
				} else {
					showTalkText("あぶない");
				}

				setReputation(CharNo, playerNo, -10f);
				state = (int)CharacterState.escape2;
				newGoal();
				return;
			}

			// Only types 0 and 47 flee a swing they saw, and only when they did not see a murder.
			if (state != (int)CharacterState.escape2) {
				if (type == 0 || type == 47) {
					if (sawSwing && !sawMurder) {
						targetNo = playerNo;
						if (Main.English) {
							showTalkText("Be careful!");
						} else {
							showTalkText("あぶない");
						}

						setReputation(CharNo, playerNo, -10f);
						state = (int)CharacterState.escape2;
						newGoal();
						return;
					}
				}
			}

			// A teacher reacts to a swing only while murderNo is negative, meaning no culprit is
			// being chased yet.
			if (state != (int)CharacterState.gotoCapture && isTeacher(type) && sawSwing && !sawMurder && murderNo < 0) {
				targetNo = playerNo;
				if (Main.English) {
					showTalkText("Watch out!");
					Main.Characters[playerNo].showMessage("It was seen by " + getName(CharNo) + "(#" + (CharNo + 1) + ")");
				} else {
					showTalkText("あぶないだろ");
					Main.Characters[playerNo].showMessage(getName(CharNo) + "(#" + (CharNo + 1) + ")に見られました");
				}

				murderNo = playerNo;
				goal = Main.CharacterObjects[murderNo];
				goalNo = playerNo;
				state = (int)CharacterState.gotoCapture;
				newGoal();
			}

			BaloonUpdate();
			// This block runs at most once per timerFast period. The timer is reset only after the
			// game-over check below, which tests the same condition, so both blocks run in the
			// same frame.
			if (timerFast <= 0f) {
				if (anim == null && mecanim != null && !isDead && !isExit && !sleep) {
					if (mecanim.name == "f02_h_noRag" || mecanim.name == "m01_h_noRag" || mecanim.name == "ZomOyaji_noRag") {
						anim = mecanim.GetComponent<Animator>();
						if (anim) {
							if (type >= 50) {
								anim.SetBool("Zombie", true);
							} else {
								anim.SetBool("Zombie", false);
							}
						}
					}
				}

				// An umbrella opens in rain (whether 1) when no collider on layer mask 1 lies
				// within 10 above, for characters with no umbrella who are not type 45, not
				// zombies and not straddled by the player. A sex 0 character in cosNo 3 or a sex 1
				// character in cosNo 1 gets none. The prefab depends on sex and type.
				bool openedUmbrella = false;
				if (type != 45 && type < 50 && CharNo != Main.Characters[playerNo].isStraddle && main.whether == 1 && kasa == null) {
					if (sex == 0 && cosNo != 3 || sex == 1 && cosNo != 1) {
						if (!Physics.Raycast(transform.position, Vector3.up, out hit, 10f, 1)) {
							if (sex == 1 || type >= 1 && type <= 3) {
								kasa = Instantiate((GameObject) Resources.Load("Umbrella"), playerTorso.transform);
							} else {
								kasa = Instantiate((GameObject) Resources.Load("Umbrella2"), playerTorso.transform);
							}

							// "(Clone)" is stripped so the raycast check below can match the
							// collider name "Umbrella".
							kasa.name = kasa.name.Replace("(Clone)", string.Empty);
							if (type == 47) {
								kasa.transform.localPosition = new Vector3(-0.68f, 0.162f, 0.162f);
								kasa.transform.localRotation = Quaternion.Euler(-178f, 90f, -5.7f);
							} else {
								kasa.transform.localPosition = new Vector3(-0.13f, 0.774f, 0.296f);
								kasa.transform.localRotation = Quaternion.Euler(-90f, 0f, 68.454f);
							}

							openedUmbrella = true;
						}
					}
				}

				// openedUmbrella keeps a freshly made umbrella from being removed in the same
				// check. Otherwise the umbrella goes when something other than an Umbrella is
				// overhead in rain, or when whether is 0.
				if (!openedUmbrella) {
					if (main.whether == 1 && kasa != null && Physics.Raycast(transform.position, Vector3.up, out hit, 10f, 1)) {
						if (hit.collider.name != "Umbrella") {
							Destroy(kasa);
						}
					} else if (main.whether == 0 && kasa != null) {
						Destroy(kasa);
					}
				}

				setupNPC2(CharNo, true);
				updateMurderNo();
				// Missions 12, 13 and 14 complete at 1, 5 and 30 on humanKillerCount. Witnesses
				// reset that count to zero, so it counts kills since the last sighting.
				if (Main.humanKillerCount >= 1) {
					main.SetMissionComplete(12);
				}

				if (Main.humanKillerCount >= 5) {
					main.SetMissionComplete(13);
				}

				if (Main.humanKillerCount >= 30) {
					main.SetMissionComplete(14);
				}

				// isHeartMoving tracks whether heart is playing, so Play and Stop are only called
				// on a change. The second check also stops it in zombie mode.
				if (LoveMax >= 100f && LoveMaxNo >= 0 && CharNo != LoveMaxNo && lookable(LovedMaxNo, 6f)) {
					if (!isHeartMoving) {
						heart.Play();
						isHeartMoving = true;
					}
				} else if (isHeartMoving) {
					heart.Stop();
					isHeartMoving = false;
				}

				if (isHeartMoving) {
					if (LoveMax < 100f || LoveMaxNo < 0 || main.isZombie) {
						heart.Stop();
						isHeartMoving = false;
					}
				}

				// lookableNearestNo is cached on each periodic tick, and only NPCs within 15 of
				// the camera turn to look at that character.
				lookableNearestNo = GetNearest();
				if (CharNo != playerNo && distCamera < 15f) {
					LookNearestCharacter();
				}

				if (distCamera < 10f && isRendere) {
					informationUpdate();
				}
			}

			// Once the game is over, any character that can see the player within 15 and is not
			// capturing or reporting runs GameOver.
			if (Main.isGameOver && state != (int)CharacterState.gotoCapture && state != (int)CharacterState.gotoAccident && lookable(playerNo, 15f)) {
				GameOver();
				return;
			}

			// Rendered characters think every 0.4 s and off-screen ones every 0.7 s.
			if (timerFast <= 0f) {
				if (isRendere) {
					timerFast = 0.4f;
				} else {
					timerFast = 0.7f;
				}

				// A toilet reservation in Main is released when its holder has left actToilet and
				// is 1.5 or more from that toilet.
				if (Main.Toilet01 == CharNo && state != (int)CharacterState.actToilet && Vector3.Distance(transform.position, Main.Toilet01Pos.transform.position) >= 1.5f) {
					Main.Toilet01 = -1;
				}

				if (Main.Toilet02 == CharNo && state != (int)CharacterState.actToilet && Vector3.Distance(transform.position, Main.Toilet02Pos.transform.position) >= 1.5f) {
					Main.Toilet02 = -1;
				}

				// Bodies and zombies count only if this character can see them within 15.
				int deadBody = GetNearestHumanDead();
				if (deadBody != -1 && !lookable(deadBody, 15f)) {
					deadBody = -1;
				}

				int zombie = GetNearestZombie();
				if (zombie != -1 && !lookable(zombie, 15f)) {
					zombie = -1;
				}

				// The zombie reactions go in priority order. Type 47 attacks only zombies of type
				// 51 and up, type 45 attacks any zombie, and a human holding an aim weapon
				// attacks. Any other human below type 50 flees with escape2.
				if (type == 47 && zombie != -1 && Main.Characters[zombie].type >= 51 && state != (int)CharacterState.attack) {
					targetNo = zombie;
					if (Main.English) {
						showTalkText("zombie!");
					} else {
						showTalkText("ゾンビだ");
					}

					state = (int)CharacterState.attack;
					newGoal();
					return;
				}

				if (zombie != -1 && type == 45 && state != (int)CharacterState.attack) {
					targetNo = zombie;
					if (Main.English) {
						showTalkText("zombie!");
					} else {
						showTalkText("ゾンビだ");
					}

					state = (int)CharacterState.attack;
					newGoal();
					return;
				}

				if (zombie != -1 && type < 50 && state != (int)CharacterState.attack && holdItem != null && isAimWeapon()) {
					targetNo = zombie;
					if (Main.English) {
						showTalkText("zombie!");
					} else {
						showTalkText("ゾンビだ");
					}

					state = (int)CharacterState.attack;
					newGoal();
					return;
				}

				if (state != (int)CharacterState.escape2 && state != (int)CharacterState.attack && zombie != -1 && type < 50) {
					targetNo = zombie;
					if (Main.English) {
						showTalkText("zombie!");
					} else {
						showTalkText("ゾンビだ");
					}

					state = (int)CharacterState.escape2;
					newGoal();
					return;
				}

				// Students of types 0 and 47 who find a body with no known culprit flee with
				// escape. deadNo records the body so it is not reported twice, and murderNo stays
				// -1.
				if (type == 0 || type == 47) {
					if (deadBody != -1 && murderNo < 0 && deadNo != deadBody && state != (int)CharacterState.attack && state != (int)CharacterState.escape && state != (int)CharacterState.escape2 && !sawMurder) {
						if (Main.English) {
							showTalkText("Oh my gosh!\n What have you done!");
						} else {
							showTalkText("死んでる");
						}

						deadNo = deadBody;
						murderNo = -1;
						state = (int)CharacterState.escape;
						newGoal();
						return;
					}
				}

				// Teachers of types 1 to 3 leave a body that already has a targetedTeacher alone,
				// apart from a line of speech. Otherwise they head off with gotoAccident.
				if (type >= 1 && type <= 3 && deadBody != -1 && murderNo < 0 && deadNo != deadBody && state != (int)CharacterState.attack && state != (int)CharacterState.gotoCapture && state != (int)CharacterState.gotoAccident && !sawMurder) {
					if (Main.Characters[deadBody].targetedTeacher != -1) {
						if (Main.English) {
							showTalkText("It’s up to you");
						} else {
							showTalkText("まかせる");
						}
					} else {
						if (Main.English) {
							showTalkText("Oh my!\nThat's horrible!\nWho could have done this!");
						} else {
							showTalkText("死んでる");
						}

						deadNo = deadBody;
						murderNo = -1;
						state = (int)CharacterState.gotoAccident;
						newGoal();
						return;
					}
				}

				if (type == 4 && deadBody != -1 && murderNo < 0 && deadNo != deadBody && state != (int)CharacterState.gotoCapture && state != (int)CharacterState.gotoAccident && !sawMurder) {
					if (Main.English) {
						showTalkText("Oh my!\nThat's horrible!\nWho could have done this!");
					} else {
						showTalkText("死んでる");
					}

					deadNo = deadBody;
					murderNo = -1;
					state = (int)CharacterState.gotoAccident;
					newGoal();
					return;
				}

				// Type 45 reacts only to a dead type 45.
				if (type == 45 && deadBody != -1 && Main.Characters[deadBody].type == 45 && murderNo < 0 && deadNo != deadBody && state != (int)CharacterState.attack && state != (int)CharacterState.gotoCapture && state != (int)CharacterState.gotoAccident && isTeacher(type) && !sawMurder) {
					if (Main.Characters[deadBody].targetedTeacher != -1) {
						if (Main.English) {
							showTalkText("It’s up to you");
						} else {
							showTalkText("まかせる");
						}
					} else {
						if (Main.English) {
							showTalkText("Oh my!\nThat's horrible!\nWho could have done this!");
						} else {
							showTalkText("死んでる");
						}

						deadNo = deadBody;
						murderNo = -1;
						state = (int)CharacterState.gotoAccident;
						newGoal();
						return;
					}
				}

				// At full urine the statePee coroutine takes over and the frame ends.
				if (urine >= 100f && type < 50 && !wait && state != (int)CharacterState.escape && state != (int)CharacterState.escape2 && state != (int)CharacterState.gotoCapture && state != (int)CharacterState.gotoAccident) {
					StartCoroutine(statePee());
					return;
				}

				if (urine >= 80f && state != (int)CharacterState.actToilet && type <= 4 && sex == 0 && state != (int)CharacterState.escape && state != (int)CharacterState.escape2) {
					if (Main.English) {
						showTalkText("I have to pee\nreally bad!");
					} else {
						showTalkText("トイレに行こう");
					}

					// getMyClassNo is one-based, hence the -1 when indexing Main.startStudy.
					if (type == 0 && state == (int)CharacterState.gotoClassRoom && Main.startStudy[getMyClassNo(CharNo) - 1]) {
						if (Main.English) {
							showTalkText("Teacher\nI'm going\n to the restroom.");
						} else {
							showTalkText("先生\nトイレに\n行ってきます");
						}
					}

					state = (int)CharacterState.actToilet;
					goal = toilet03;
					newGoal();
					return;
				}

				// Chatting starts only when timer2 has run out and the character is in one of the
				// roaming states listed.
				if (timer2 <= 0f) {
					if (state == (int)CharacterState.gotoSchool || state == (int)CharacterState.gotoGate || state == (int)CharacterState.freetime || state == (int)CharacterState.gotoGate2 || state == (int)CharacterState.gotoShop || state == (int)CharacterState.toTennisClub || state == (int)CharacterState.toSwimmingClub || state == (int)CharacterState.toKarateClub || state == (int)CharacterState.toGameClub || state == (int)CharacterState.toBaskeClub || state == (int)CharacterState.home) {
						talkNearest();
					}
				}

				// Complaints are shown only while the balloon (fukidasi) is empty, except for
				// isBarabara, which always overrides and drains emotion by 1 per second.
				if (distCamera < 15f && !isCommunicate) {
					if (CharNo != playerNo || Main.Auto) {
						if (Main.English) {
							if (isBarabara > 0) {
								emotion -= Time.deltaTime;
								showTalkText("Ouch!");
							} else if (hungry > 76f && fukidasi.text == string.Empty) {
								showTalkText("I'm hungry.");
							} else if (power < 15f && fukidasi.text == string.Empty) {
								showTalkText("I'm tired.");
							} else if (sex == 0 && state != (int)CharacterState.actToilet && urine > 79f && fukidasi.text == string.Empty) {
								showTalkText("I'm bursting!");
							}
						} else if (isBarabara > 0) {
							emotion -= Time.deltaTime;
							showTalkText("痛い");
						} else if (hungry > 76f && fukidasi.text == string.Empty) {
							showTalkText("腹減ったあ");
						} else if (power < 15f && fukidasi.text == string.Empty) {
							showTalkText("疲れた");
						} else if (sex == 0 && state != (int)CharacterState.actToilet && urine > 79f && fukidasi.text == string.Empty) {
							showTalkText("トイレ行きたい");
						}
					}
				}

				if (hungry >= 80f) {
					if (state == (int)CharacterState.freetime || state == (int)CharacterState.gotoSchool || state == (int)CharacterState.gotoClassRoom) {
						// Eating held food removes 50 hungry, adds 30 power and 30 hp, and clamps
						// each value. Destroy takes effect at the end of the frame, so
						// holdItem.name can still be read for the Pumpkin check.
						if (holdItem != null && isFoods(holdItem)) {
							Destroy(holdItem);
							EatOrDrinkSound();
							pointText("-50hungry", Color.white);
							hungry -= 50f;
							if (hungry < 0f) {
								hungry = 0f;
							}

							power += 30f;
							if (power > 100f) {
								power = 100f;
							}

							hp += 30f;
							if (hp > hpMax) {
								hp = hpMax;
							}

							if (Main.English) {
								showTalkText("delicious");
							} else {
								showTalkText("うまい");
							}

							if (holdItem.name == "Pumpkin") {
								if (Main.English) {
									showTalkText("stomachache");
								} else {
									showTalkText("お腹が痛い");
								}

								kill(transform.forward, 10f, 0f);
								if (CharNo == playerNo) {
									Main.isGameOver = true;
									main.playBGM(main.SoundEffect21);
								}
							}
						} else if (money >= 120) {
							if (type == 45) {
								state = (int)CharacterState.gotoShop2;
								goal = GameObject.Find("/WayPoint/shop2");
								newGoal();
								return;
							}

							if (main.datetime >= 64800f) {
								if (Random.Range(0, 10000) < 5000) {
									state = (int)CharacterState.gotoShop2;
									goal = GameObject.Find("/WayPoint/shop2");
									newGoal();
								} else {
									state = (int)CharacterState.cafe;
									newGoal();
								}
							} else if (Random.Range(0, 10000) < 5000 && Main.shopperNo >= 0 && !Main.Characters[Main.shopperNo].isDead) {
								state = (int)CharacterState.gotoShop;
								goal = GameObject.Find("/School/shop2");
								newGoal();
							} else {
								state = (int)CharacterState.cafe;
								newGoal();
							}
						}
					}
				}
			}

			// The speed parameter is zeroed here and set to the real walking speed further down,
			// once the character is certain to move this frame.
			if (anim && anim.enabled) {
				anim.SetFloat("speed", 0f);
			}

			// A talking character gains 0.5 emotion per second. Near the camera it shows its
			// balloon and faces its partner, and it stays in place.
			if (isCommunicate && talkingNo >= 0) {
				emotion += Time.deltaTime * 0.5f;
				if (distCamera < 8f && Baloon) {
					Baloon.SetActive(true);
					Fukidasi.SetActive(true);
					LookAtNow(talkingNo);
					lookTarget = talkingNo;
					LookAtTarget(talkingNo);
				}

				return;
			}

			if (wait) {
				return;
			}

			if (speed == 0f) {
				return;
			}

			if (isGoal) {
				return;
			}

			if (anim && anim.enabled) {
				if (isCrouch) {
					anim.SetBool("Crouch", true);
				} else {
					anim.SetBool("Crouch", false);
				}

				anim.SetBool("Piano", false);
				anim.SetBool("BlackBoard", false);
				anim.SetBool("Sleep", false);
				anim.SetBool("SitDown", false);
				anim.SetBool("SitDown2", false);
			}

			// The character does not move while any of these states or transitions play, so
			// sitting, greeting and damage animations finish first.
			if (anim && anim.enabled) {
				if (anim.GetBool("SitDown")) {
					return;
				}

				if (anim.GetBool("SitDown2")) {
					return;
				}

				if (isAnime("SitDown")) {
					return;
				}

				if (isAnime("SitDown2")) {
					return;
				}

				if (isAnime("Greet")) {
					return;
				}

				if (isAnime("Greet2")) {
					return;
				}

				if (isAnime("Surprised")) {
					return;
				}

				if (isAnime("Joy")) {
					return;
				}

				if (isAnime("damage")) {
					return;
				}

				if (isAnime("Sad")) {
					return;
				}

				if (isAnime("Fire")) {
					return;
				}

				if (isAnimeTransit("SitDown -> idle")) {
					return;
				}

				if (isAnimeTransit("SitDown2 -> idle")) {
					return;
				}

				if (isAnimeTransit("SitDown -> Walk")) {
					return;
				}

				if (isAnimeTransit("SitDown -> Run")) {
					return;
				}
			}

			if (anim && !anim.enabled) {
				anim.enabled = true;
				if (anim.GetBool("SitDown")) {
					return;
				}

				if (anim.GetBool("SitDown2")) {
					return;
				}

				anim.enabled = false;
			}

			// The greeting and lesson markers are hidden once the character starts walking.
			if (GreetingMarker && GreetingMarker.active) {
				GreetingMarker.SetActive(false);
			}

			if (LessonStartMarker && LessonStartMarker.active) {
				LessonStartMarker.SetActive(false);
			}

			// Main.speed2 and Main.speed4 scale the animation the same way they scale the movement
			// below, so feet and position stay in step.
			anim.SetFloat("speed", speed * Main.speed2 * Main.speed4);
			// When chasing a capture target, the character stops within 0.5. Within 1.5, or within
			// 2 while the target is not jumping, it skips the path and walks straight at the
			// target. It turns on the vertical axis only and takes its climb from the direction to
			// the goal.
			if (state == (int)CharacterState.gotoCapture && goal && goalNo >= 0) {
				float goalDistance = Vector3.Distance(transform.position, goal.transform.position);
				if (goalDistance < 0.5f) {
					isGoal = true;
					if (anim && anim.enabled) {
						anim.SetFloat("speed", 0f);
					}

					return;
				}

				if (goalDistance < 1.5f) {
					Quaternion lookRotation = Quaternion.LookRotation(goal.transform.position - transform.position);
					lookRotation = Quaternion.Euler(0f, lookRotation.eulerAngles.y, 0f);
					transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * 10f * Main.speed4);
					Vector3 toGoal = (goal.transform.position - transform.position).normalized;
					Vector3 forward = transform.forward;
					forward.y = toGoal.y;
					forward = forward.normalized;
					transform.position += forward * Time.deltaTime * speed * Main.speed2 * Main.speed4;
					return;
				}

				if (goalDistance < 2f && !Main.Characters[goalNo].isJump) {
					Quaternion lookRotation = Quaternion.LookRotation(goal.transform.position - transform.position);
					lookRotation = Quaternion.Euler(0f, lookRotation.eulerAngles.y, 0f);
					transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * 10f * Main.speed4);
					Vector3 toGoal = (goal.transform.position - transform.position).normalized;
					Vector3 forward = transform.forward;
					forward.y = toGoal.y;
					forward = forward.normalized;
					transform.position += forward * Time.deltaTime * speed * Main.speed2 * Main.speed4;
					return;
				}
			}

			// At most once a second (every 3 s for zombies), the path is rebuilt if the target
			// character has moved more than 1 from goalPos. Height gaps under 1.5 are ignored: a
			// goalPos of (0,0,0) against a target at (1.2,0.3,0) measures 1.2 and re-paths.
			if (timer <= 0f && goal != null && goalNo >= 0 && Main.Characters[goalNo] != null && !Main.Characters[goalNo].isDead) {
				timer = 1f;
				if (type >= 50) {
					timer = 3f;
				}

				Vector3 targetPos = goalPos;
				if (Mathf.Abs(targetPos.y - goal.transform.position.y) < 1.5f) {
					targetPos.y = goal.transform.position.y;
				}

				float goalMoved = Vector3.Distance(targetPos, goal.transform.position + goalBias);
				if (goalMoved > 1f) {
					calcPath();
					return;
				}
			}

			// Club goals are checked the same way even though no goalNo character is involved.
			if (timer <= 0f && goal != null && clubNo > 0) {
				if (state == (int)CharacterState.toTennisClub || state == (int)CharacterState.toSwimmingClub || state == (int)CharacterState.toBaskeClub) {
					timer = 1f;
					Vector3 targetPos = goalPos;
					if (Mathf.Abs(targetPos.y - goal.transform.position.y) < 1.5f) {
						targetPos.y = goal.transform.position.y;
					}

					float goalMoved = Vector3.Distance(targetPos, goal.transform.position + goalBias);
					if (goalMoved > 1f) {
						calcPath();
						return;
					}
				}
			}

			// Reaching goalPos within 0.4 (heights within 1.5 count as level) snaps the character
			// onto it. If the goal is a live character that has moved more than 1 away, the path
			// is rebuilt instead.
			Vector3 myPos = transform.position;
			if (Mathf.Abs(myPos.y - goalPos.y) < 1.5f) {
				myPos.y = goalPos.y;
			}

			float distance = Vector3.Distance(myPos, goalPos);
			if (distance < 0.4f) {
				if (goal && goalNo >= 0 && !Main.Characters[goalNo].isDead) {
					distance = Vector3.Distance(goal.transform.position + goalBias, goalPos);
					if (distance > 1f) {
						calcPath();
						return;
					}
				}

				transform.position = goalPos;
				isGoal = true;
				if (anim && anim.enabled) {
					anim.SetFloat("speed", 0f);
				}

				return;
			}

			// An empty path counts as reached through isGoal2, so the character stands still
			// rather than indexing corners.
			if (path.corners.Length == 0) {
				isGoal2 = true;
				if (anim && anim.enabled) {
					anim.SetFloat("speed", 0f);
				}

				return;
			}

			// index is clamped into the corner range because calcPath can replace the path with a
			// shorter one.
			if (index > path.corners.Length - 1) {
				index = path.corners.Length - 1;
			}

			if (index < 0) {
				index = 0;
			}

			Vector3 cornerCheckPos = transform.position;
			if (Mathf.Abs(cornerCheckPos.y - path.corners[index].y) < 1.5f) {
				cornerCheckPos.y = path.corners[index].y;
			}

			// Within 0.3 of a corner the character snaps onto it and moves to the next one. At the
			// last corner it sets isGoal2.
			distance = Vector3.Distance(cornerCheckPos, path.corners[index]);
			if (distance < 0.3f) {
				transform.position = path.corners[index];
				if (index < path.corners.Length - 1) {
					index++;
					NextPos = path.corners[index];
				} else {
					if (anim && anim.enabled) {
						anim.SetFloat("speed", 0f);
					}

					isGoal2 = true;
				}

				return;
			}

			// The character faces the corner on the vertical axis only and moves straight toward
			// it. A vertical component of 0.1 or more sets isSakamichi, which blocks switching the
			// agent back on.
			Quaternion cornerRotation = Quaternion.LookRotation(path.corners[index] - transform.position);
			cornerRotation = Quaternion.Euler(0f, cornerRotation.eulerAngles.y, 0f);
			transform.rotation = cornerRotation;
			Vector3 moveDir = (path.corners[index] - transform.position).normalized;
			isSakamichi = true;
			if (moveDir.y < 0.1f && moveDir.y > -0.1f) {
				isSakamichi = false;
			}

			transform.position += moveDir * Time.deltaTime * speed * Main.speed2 * Main.speed4;
			// Walking costs 0.15 power and adds 0.06 hungry per unit of speed per second, except
			// in afterSchool. At speed 2 that is 0.3 power per second.
			if (state != (int)CharacterState.afterSchool) {
				power -= speed * Time.deltaTime * 0.15f;
				hungry += speed * Time.deltaTime * 0.06f;
			}
		}
	}
}
