/*
 * Coroutines that act out a character's day after school, at home, at the shop, at the toilet,
 * while following someone and while answering a call. Most follow one pattern: pick a goal object
 * or position, call calcPath, clear isGoal and isGoal2, then yield until one of those flags turns
 * true before acting at the destination. Each state hands control back by writing a CharacterState
 * value into state and setting newGoalTanomu. They share the character's goal, the animator flags
 * SitDown, SitDown2 and Sleep, and the needs hungry, urine, money, power and hp. They also share
 * static Main fields: the two toilet slots, the shopper index, and speed4, which divides most
 * waits so a larger speed4 shortens them.
 */
namespace Yandere {
public partial class Character : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Sends the character home and settles it into a home state. CharNo 0 to 3 use fixed points or
	/// the home object. CharNo 4 to 7 use the home of their OneRoom. CharNo 8 and above walk to one
	/// of two spawn waypoints and then vanish.
	/// </summary>
	private System.Collections.IEnumerator stateAfterSchool() {
		this.stackPoint = 0;
		// Urine is cleared when the character leaves school.
		this.urine = 0.0f;
		this.emotion += 10.0f;
		this.state = (int)CharacterState.afterSchool;
		if (this.CharNo == 0) {
			this.goal = this.main.points[9];
		} else {
			if (this.CharNo == 1) {
				this.goal = this.main.points[11];
			} else {
				if (this.CharNo == 2) {
					this.goal = this.home;
				} else {
					if (this.CharNo == 3) {
						this.goal = this.main.points[16];
					} else {
						// For CharNo 4 to 7 the OneRoom object is looked up under three name
						// variants, M, then L, then R, each with CharNo appended. The first one
						// found supplies the goal.
						if (this.CharNo < 8) {
							UnityEngine.GameObject ob = UnityEngine.GameObject.Find("/OneRooms/OneRoomM"+this.CharNo);
							if (ob == null) {
								ob = UnityEngine.GameObject.Find("/OneRooms/OneRoomL"+this.CharNo);
							}
							if (ob == null) {
								ob = UnityEngine.GameObject.Find("/OneRooms/OneRoomR"+this.CharNo);
							}
							OneRoom or = ob.GetComponent<OneRoom>();
							this.goal = or.home;
						} else {
							// Range(0, 10000) with int arguments returns 0 to 9999, so values
							// below 5000 give an even split between Spawn and Spawn2.
							if (UnityEngine.Random.Range(0, 10000) < 5000) {
								this.goal = UnityEngine.GameObject.Find("/WayPoint/Spawn");
							} else {
								this.goal = UnityEngine.GameObject.Find("/WayPoint/Spawn2");
							}
						}
					}
				}
			}
		}
		this.calcPath();
		// A goodbye greeting only plays when GetNearest finds someone; -1 means no one, and the
		// greeting is skipped. After the Greet2 animation ends, the extra pause is 2 to 4 seconds
		// divided by speed4; for example, with speed4 at 2 it lasts 1 to 2 seconds.
		int no = this.GetNearest();
		if (no != -1) {
			this.LookAtNow(no);
			if (Main.English == true) {
				this.showTalkText("Good bye");
			} else {
				this.showTalkText("さようなら");
			}
			this.anim.SetTrigger("Greet2");
			while (this.isAnime("Greet2")) {
				yield return null;
			}
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(2.0f, 4.0f) / Main.speed4);
		}
		// Both sitting flags are cleared and the loop waits for the SitDown animation to finish,
		// so the character stands before walking.
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		while (this.isAnime("SitDown")) {
			yield return null;
		}
		this.isGoal = this.isGoal2 = false;
		// This walk ends only on isGoal; isGoal2 alone does not end it. Each frame the character
		// is within 10 units of goalPos, the near-home line is shown again.
		while (!this.isGoal) {
			float dis = UnityEngine.Vector3.Distance(this.transform.position, this.goalPos);
			if (dis < 10.0f) {
				if (Main.English == true) {
					this.showTalkText("my home soon");
				} else {
					this.showTalkText("もうすぐ家だ");
				}
			}
			yield return null;
		}
		if (Main.English == true) {
			this.showTalkText("I'm home.");
		} else {
			this.showTalkText("ただいま");
		}
		// Only a type 0 character holding a second item named exactly "bag" drops it. The bag is
		// unparented, made non-kinematic so physics moves it, and the second-hand slot is marked
		// empty with -1.
		if (this.type == 0 && this.holdItem2 != null) {
			if (this.holdItem2.name == "bag") {
				this.holdItem2.transform.parent = null;
				this.holdItem2.GetComponent<UnityEngine.Rigidbody>().isKinematic = false;
				this.holdItem2 = null;
				this.isItemHave2 = -1;
			}
		}
		// When sex is 0, costumeEyeChange runs for this character, followed by a 10 second wait
		// scaled by speed4.
		if (this.sex == 0) {
			this.main.costumeEyeChange(this.CharNo, 6, this.eyeColor, 0);
			if (Main.English == true) {
				this.showTalkText("I change to the pajamas");
			} else {
				this.showTalkText("パジャマにチェンジ");
			}
			yield return new UnityEngine.WaitForSeconds(10.0f / Main.speed4);
		}
		// CharNo 8 and above have no home state. They set isExit, hide their skin, hair, glasses
		// renderers and balloon, and the coroutine ends without changing state.
		if (this.CharNo >= 8) {
			this.isExit = true;
			if (this.skinRender) {
				this.skinRender.enabled = false;
				if (this.myHair) {
					this.myHair.enabled = false;
				}
				if (this.myHair2) {
					this.myHair2.enabled = false;
				}
				if (this.myMegane) {
					this.myMegane.enabled = false;
				}
				if (this.Baloon.active) {
					this.Baloon.SetActive(false);
				}
			}
			yield break;
		}
		// CharNo 0 to 3 continue in stateHome; all others, meaning 4 to 7 here, continue in
		// stateHome2, which uses their OneRoom furniture.
		if (this.CharNo <= 3) {
			this.state = (int)CharacterState.home;
		} else {
			this.state = (int)CharacterState.home2;
		}
		this.newGoalTanomu = true;
	}

	/// <summary>
	/// Endless home idle loop for CharNo 0 to 3. Each pass draws a random activity, walks there,
	/// and waits a random time. It never exits by itself, so only a change from outside ends it.
	/// </summary>
	private System.Collections.IEnumerator stateHome() {
		this.stackPoint = 0;
		UnityEngine.Vector3 pos0 = this.goalPos;
		if (this.CharNo == 0) {
			pos0 = this.main.points[9].transform.position;
		}
		if (this.CharNo == 1) {
			pos0 = this.main.points[11].transform.position;
		}
		if (this.CharNo == 2) {
			pos0 = this.home.transform.position;
		}
		if (this.CharNo == 3) {
			pos0 = this.main.points[16].transform.position;
		}
		while (true) {
			this.showTalkText(string.Empty);
			// Range(0, 1000) returns 0 to 999. jc below 200 gives 20 percent for the first
			// personal point. Each band 200–299, 300–399, 400–499 and 500–599 gets 10 percent. The
			// remaining 40 percent wander to a point from getEscapePos within 4 units.
			int jc = UnityEngine.Random.Range(0, 1000);
			// While datetime is at or above 79200 or below 21600, jc is forced to 250. That always
			// selects the 200–299 branch.
			if (this.main.datetime >= 79200.0f || this.main.datetime < 21600.0f) {
				jc = 250;
			}
			if (jc < 200) {
				this.anim.SetBool("Sleep", false);
				if (this.CharNo == 0) {
					this.goal = this.main.points[7];
				} else {
					if (this.CharNo == 1) {
						this.goal = this.main.points[12];
					} else {
						if (this.CharNo == 2) {
							this.goal = this.main.points[2];
						} else {
							if (this.CharNo == 3) {
								this.goal = this.main.points[15];
							}
						}
					}
				}
			} else {
				// Unlike the other branches, this one leaves Sleep untouched. A character that is
				// already sleeping stays in that animation, so the check below can find it still
				// asleep.
				if (jc < 300) {
					this.anim.SetBool("SitDown", false);
					this.anim.SetBool("SitDown2", false);
					if (this.CharNo == 0) {
						this.goal = this.main.points[6];
					} else {
						if (this.CharNo == 1) {
							this.goal = this.main.points[13];
						} else {
							if (this.CharNo == 2) {
								this.goal = this.main.points[3];
							} else {
								if (this.CharNo == 3) {
									this.goal = this.main.points[14];
								}
							}
						}
					}
				} else {
					if (jc < 400) {
						this.anim.SetBool("Sleep", false);
						this.anim.SetBool("SitDown", false);
						this.anim.SetBool("SitDown2", false);
						this.goal = this.main.points[1];
					} else {
						if (jc < 500) {
							this.anim.SetBool("Sleep", false);
							this.anim.SetBool("SitDown", false);
							this.anim.SetBool("SitDown2", false);
							this.goal = this.main.points[20];
						} else {
							if (jc < 600) {
								this.anim.SetBool("Sleep", false);
								this.anim.SetBool("SitDown", false);
								this.anim.SetBool("SitDown2", false);
								this.goal = this.main.points[21];
							} else {
								// The wander branch clears goal and sets only goalPos. The name
								// checks below therefore fail, and arrival falls through to the
								// plain 3 to 10 second wait.
								this.anim.SetBool("SitDown", false);
								this.anim.SetBool("SitDown2", false);
								this.anim.SetBool("Sleep", false);
								this.goal = null;
								this.goalPos = this.getEscapePos(this.transform.position, 4.0f);
							}
						}
					}
				}
			}
			// If the character is still in the Sleep animation and the goal's name contains "bed",
			// it sleeps another 20 to 30 seconds and redraws without pathing. Combined with the
			// forced jc, this keeps it in bed through the datetime range above.
			if (this.isAnime("Sleep") && this.goal && this.goal.name.IndexOf("bed") >= 0) {
				yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(20.0f, 30.0f) / Main.speed4);
				continue;
			}
			this.calcPath();
			this.isGoal = this.isGoal2 = false;
			// Either flag ends the walk. isGoal2 leads to a short 1 to 2 second pause without
			// using furniture.
			while (!this.isGoal && !this.isGoal2) {
				yield return null;
			}
			if (this.isGoal2) {
				yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(1.0f, 2.0f) / Main.speed4);
			} else {
				// Seating is chosen by substring in the goal's name. A name containing "sofa"
				// snaps the character onto the goal's transform and sits for 6 to 20 seconds. A
				// name containing "bed" snaps it there and sleeps for 10 to 20 seconds.
				if (this.goal && this.goal.name.IndexOf("sofa") >= 0) {
					this.transform.position = this.goal.transform.position;
					this.transform.rotation = this.goal.transform.rotation;
					this.anim.SetBool("SitDown", true);
					yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(6.0f, 20.0f) / Main.speed4);
				} else {
					if (this.goal && this.goal.name.IndexOf("bed") >= 0) {
						this.transform.position = this.goal.transform.position;
						this.transform.rotation = this.goal.transform.rotation;
						this.anim.SetBool("Sleep", true);
						yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(10.0f, 20.0f) / Main.speed4);
					} else {
						yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(3.0f, 10.0f) / Main.speed4);
					}
				}
			}
		}
	}

	/// <summary>
	/// Home idle loop for characters living in a OneRoom. It follows the same probabilities and
	/// night rule as stateHome, but the first band goes to the room's chair and the 200–299 band to
	/// its bed. During the datetime range the character therefore always heads for the bed.
	/// </summary>
	private System.Collections.IEnumerator stateHome2() {
		this.stackPoint = 0;
		UnityEngine.GameObject ob = UnityEngine.GameObject.Find("/OneRooms/OneRoomM"+this.CharNo);
		if (ob == null) {
			ob = UnityEngine.GameObject.Find("/OneRooms/OneRoomL"+this.CharNo);
		}
		if (ob == null) {
			ob = UnityEngine.GameObject.Find("/OneRooms/OneRoomR"+this.CharNo);
		}
		OneRoom or = ob.GetComponent<OneRoom>();
		// The local home is read but not used later in this method.
		UnityEngine.GameObject home = or.home;
		UnityEngine.GameObject bed = or.bed;
		UnityEngine.GameObject chair = or.chair;
		while (true) {
			this.showTalkText(string.Empty);
			int jc = UnityEngine.Random.Range(0, 1000);
			if (this.main.datetime >= 79200.0f || this.main.datetime < 21600.0f) {
				jc = 250;
			}
			if (jc < 200) {
				this.anim.SetBool("Sleep", false);
				this.goal = chair;
			} else {
				if (jc < 300) {
					this.anim.SetBool("SitDown", false);
					this.anim.SetBool("SitDown2", false);
					this.goal = bed;
				} else {
					if (jc < 400) {
						this.anim.SetBool("Sleep", false);
						this.anim.SetBool("SitDown", false);
						this.anim.SetBool("SitDown2", false);
						this.goal = this.main.points[1];
					} else {
						if (jc < 500) {
							this.anim.SetBool("Sleep", false);
							this.anim.SetBool("SitDown", false);
							this.anim.SetBool("SitDown2", false);
							this.goal = this.main.points[20];
						} else {
							if (jc < 600) {
								this.anim.SetBool("Sleep", false);
								this.anim.SetBool("SitDown", false);
								this.anim.SetBool("SitDown2", false);
								this.goal = this.main.points[21];
							} else {
								this.anim.SetBool("SitDown", false);
								this.anim.SetBool("SitDown2", false);
								this.anim.SetBool("Sleep", false);
								this.goal = null;
								this.goalPos = this.getEscapePos(this.transform.position, 4.0f);
							}
						}
					}
				}
			}
			if (this.isAnime("Sleep") && this.goal && this.goal.name.IndexOf("bed") >= 0) {
				yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(20.0f, 30.0f) / Main.speed4);
				continue;
			}
			this.calcPath();
			this.isGoal = this.isGoal2 = false;
			while (!this.isGoal && !this.isGoal2) {
				yield return null;
			}
			if (this.isGoal2) {
				yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(1.0f, 2.0f) / Main.speed4);
			} else {
				// Here sitting is keyed on "chair" in the goal name rather than "sofa". This
				// matches the chair object this loop chooses.
				if (this.goal && this.goal.name.IndexOf("chair") >= 0) {
					this.transform.position = this.goal.transform.position;
					this.transform.rotation = this.goal.transform.rotation;
					this.anim.SetBool("SitDown", true);
					yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(6.0f, 20.0f) / Main.speed4);
				} else {
					if (this.goal && this.goal.name.IndexOf("bed") >= 0) {
						this.transform.position = this.goal.transform.position;
						this.transform.rotation = this.goal.transform.rotation;
						this.anim.SetBool("Sleep", true);
						yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(10.0f, 20.0f) / Main.speed4);
					} else {
						yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(3.0f, 10.0f) / Main.speed4);
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays an eating or drinking sound for a held food item and does nothing otherwise. Drinks
	/// add 20 urine capped at 93; for example, 75 becomes 95 and is clamped to 93, which is above
	/// the threshold of 80 used by stateGotoToilet.
	/// </summary>
	private void EatOrDrinkSound() {
		if (this.holdItem == null) {
			return;
		}
		if (!this.isFoods(this.holdItem)) {
			return;
		}
		if (this.isDrink(this.holdItem)) {
			this.playSound(this.main.SoundEffect24);
			this.urine += 20.0f;
			if (this.urine > 93.0f) {
				this.urine = 93.0f;
			}
		} else {
			this.playSound(this.main.SoundEffect25);
		}
	}

	/// <summary>
	/// Buys and eats food at the school shop, then returns to freetime. A character that already
	/// holds food eats it on the spot instead. The pre-checks are money first, then hunger. Fixed
	/// waits such as 5 and 10 seconds are not divided by speed4, while the random ones are.
	/// </summary>
	private System.Collections.IEnumerator stateGotoShop() {
		// Eating restores the same amounts in every path: hungry drops by 50 with a floor of 0,
		// power rises by 30 with a cap of 100, hp rises by 30 with a cap of hpMax, and emotion
		// rises by 30.
		if (this.holdItem != null && this.isFoods(this.holdItem)) {
			this.EatOrDrinkSound();
			yield return new UnityEngine.WaitForSeconds(5.0f);
			this.emotion += 30.0f;
			this.hungry -= 50.0f;
			if (this.hungry < 0.0f) {
				this.hungry = 0.0f;
			}
			this.pointText("-50hungry", UnityEngine.Color.white);
			this.power += 30.0f;
			if (this.power > 100.0f) {
				this.power = 100.0f;
			}
			this.hp += 30.0f;
			if (this.hp > this.hpMax) {
				this.hp = this.hpMax;
			}
			// An item named exactly "Pumpkin" kills the character after two 3 second pauses. If
			// the character is the player, the game is over and the game-over music plays; the
			// state is not changed afterwards.
			if (this.holdItem.name == "Pumpkin") {
				UnityEngine.Object.Destroy(this.holdItem);
				yield return new UnityEngine.WaitForSeconds(3.0f);
				if (Main.English == true) {
					this.showTalkText("it's \nstomachache");
				} else {
					this.showTalkText("お腹が痛い");
				}
				yield return new UnityEngine.WaitForSeconds(3.0f);
				this.kill(this.transform.forward, 10.0f, 0.0f);
				if (this.CharNo == this.playerNo) {
					Main.isGameOver = true;
					this.main.playBGM(this.main.SoundEffect21);
				}
				yield break;
			} else {
				yield return new UnityEngine.WaitForSeconds(5.0f);
				UnityEngine.Object.Destroy(this.holdItem);
				yield return new UnityEngine.WaitForSeconds(10.0f);
				if (Main.English == true) {
					this.showTalkText("Gochisosama!");
				} else {
					this.showTalkText("ごちそうさま！");
				}
				this.holdItem = null;
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				yield break;
			}
		}
		// The purchase price is 120. A character with 119 or less gives up and returns to
		// freetime.
		if (this.money < 120) {
			if (Main.English == true) {
				this.showTalkText("no enough money.");
			} else {
				this.showTalkText("お金がない");
			}
			this.state = (int)CharacterState.freetime;
			this.newGoalTanomu = true;
			yield break;
		}
		if (this.hungry < 15.0f) {
			if (Main.English == true) {
				this.showTalkText("I'm not hungry.");
			} else {
				this.showTalkText("お腹すいてない");
			}
			this.state = (int)CharacterState.freetime;
			this.newGoalTanomu = true;
			yield break;
		}
		yield return new UnityEngine.WaitForSeconds(1.0f + UnityEngine.Random.Range(0.0f, 8.0f) / Main.speed4);
		// A 40 percent chance, and only with at least 150 money, sends the character to stateCafe
		// instead. The yield waits for that nested coroutine to finish before freetime is set.
		if (UnityEngine.Random.Range(0, 10000) < 4000 && this.money >= 150) {
			this.state = (int)CharacterState.cafe;
			yield return this.StartCoroutine(this.stateCafe());
			this.state = (int)CharacterState.freetime;
			this.newGoalTanomu = true;
			yield break;
		}
		this.emotion += 10.0f;
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		while (this.isAnime("SitDown")) {
			yield return null;
		}
		this.isGoal = this.isGoal2 = false;
		if (Main.English == true) {
			this.showTalkText("I need to \nhurry to the store");
		} else {
			this.showTalkText("購買に急げ");
		}
		// The walk to the current goal is abandoned if hungry falls below 15 on the way.
		while (!this.isGoal) {
			if (this.hungry < 15.0f) {
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				yield break;
			}
			yield return null;
		}
		this.transform.rotation = this.goal.transform.rotation;
		this.personalSpace();
		// The sale needs the character at shopperNo alive. The loop then waits until that shopper
		// is within 2 units of the shop object. It gives up after 120 seconds of accumulated
		// Time.deltaTime, which speed4 does not scale, or if the shopper dies while waiting.
		if (Main.Characters[Main.shopperNo].isDead) {
			this.state = (int)CharacterState.freetime;
			this.newGoalTanomu = true;
			yield break;
		}
		float waitTimer = 0.0f;
		while (UnityEngine.Vector3.Distance(Main.CharacterObjects[Main.shopperNo].transform.position, this.shop.transform.position) > 2.0f) {
			yield return null;
			waitTimer += UnityEngine.Time.deltaTime;
			if (waitTimer > 120.0f || Main.Characters[Main.shopperNo].isDead) {
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				yield break;
			}
		}
		// Any item already held is dropped first, so the purchased food can take the right hand.
		if (this.holdItem != null) {
			this.ItemDrop();
		}
		this.LookAtNow(Main.shopperNo);
		while (Main.Characters[Main.shopperNo].isAnime("Greet")) {
			yield return null;
		}
		if (Main.English == true) {
			this.showTalkText("I’ll take this.");
		} else {
			this.showTalkText("これください");
		}
		this.emotion += 10.0f;
		Main.Characters[Main.shopperNo].emotion += 10.0f;
		Main.Characters[Main.shopperNo].anim.SetTrigger("Greet");
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(1.0f, 3.0f) / Main.speed4);
		this.playSound(this.main.SoundEffect12);
		// The 120 money moves from buyer to shopper, so the total between them is unchanged.
		Main.Characters[Main.shopperNo].money += 120;
		this.money -= 120;
		// Range(0, 11) with int arguments returns 0 to 10, so foods must hold at least 11 names.
		// Each name is loaded from the Resources folder "foods".
		int foodNo = UnityEngine.Random.Range(0, 11);
		UnityEngine.GameObject ob = UnityEngine.Object.Instantiate((UnityEngine.GameObject) UnityEngine.Resources.Load(("foods/"+this.foods[foodNo])), this.shop.transform.position+UnityEngine.Vector3.up*0.5f, UnityEngine.Quaternion.identity);
		// Instantiate appends "(Clone)" to the name, and it is stripped here. Name comparisons
		// such as the "Pumpkin" check later see the bare prefab name.
		ob.name = ob.name.Replace("(Clone)", string.Empty);
		this.itemEquipRightHand(ob, this.playerRightHand);
		this.holdItem = ob;
		// getSeat is called before calcPath and the arrival wait. The walk then ends where the
		// character snaps onto the goal transform and sits down to eat.
		this.getSeat();
		this.calcPath();
		this.isGoal = this.isGoal2 = false;
		while (!this.isGoal) {
			yield return null;
		}
		this.transform.position = this.goal.transform.position;
		this.transform.rotation = this.goal.transform.rotation;
		this.anim.SetBool("SitDown", true);
		while (this.isAnime("SitDown")) {
			yield return null;
		}
		yield return new UnityEngine.WaitForSeconds(10.0f);
		if (Main.English == true) {
			this.showTalkText("Itadakimasu!");
		} else {
			this.showTalkText("いただきます！");
		}
		yield return new UnityEngine.WaitForSeconds(5.0f);
		this.EatOrDrinkSound();
		yield return new UnityEngine.WaitForSeconds(5.0f);
		this.emotion += 30.0f;
		this.hungry -= 50.0f;
		if (this.hungry < 0.0f) {
			this.hungry = 0.0f;
		}
		this.pointText("-50hungry", UnityEngine.Color.white);
		this.power += 30.0f;
		if (this.power > 100.0f) {
			this.power = 100.0f;
		}
		this.hp += 30.0f;
		if (this.hp > this.hpMax) {
			this.hp = this.hpMax;
		}
		yield return new UnityEngine.WaitForSeconds(5.0f);
		UnityEngine.Object.Destroy(ob);
		this.holdItem = null;
		yield return new UnityEngine.WaitForSeconds(10.0f);
		if (Main.English == true) {
			this.showTalkText("Gochisosama!");
		} else {
			this.showTalkText("ごちそうさま！");
		}
		this.state = (int)CharacterState.freetime;
		this.newGoalTanomu = true;
	}

	/// <summary>
	/// Home version of the shop run, ending in the home state in every path that reaches a state
	/// change. There is no shopper, cafe or timeout. Hunger is checked before money, and the price
	/// is shown as a red point text.
	/// </summary>
	private System.Collections.IEnumerator stateGotoShop2() {
		if (this.holdItem != null && this.isFoods(this.holdItem)) {
			this.EatOrDrinkSound();
			yield return new UnityEngine.WaitForSeconds(5.0f);
			this.emotion += 30.0f;
			this.hungry -= 50.0f;
			if (this.hungry < 0.0f) {
				this.hungry = 0.0f;
			}
			this.pointText("-50hungry", UnityEngine.Color.white);
			this.power += 30.0f;
			if (this.power > 100.0f) {
				this.power = 100.0f;
			}
			this.hp += 30.0f;
			if (this.hp > this.hpMax) {
				this.hp = this.hpMax;
			}
			// In this variant the extra 5 second wait comes before the Pumpkin check. The held
			// item is therefore still named when it is tested.
			yield return new UnityEngine.WaitForSeconds(5.0f);
			if (this.holdItem.name == "Pumpkin") {
				UnityEngine.Object.Destroy(this.holdItem);
				yield return new UnityEngine.WaitForSeconds(3.0f);
				if (Main.English == true) {
					this.showTalkText("It's \nstomachache");
				} else {
					this.showTalkText("お腹が痛い");
				}
				yield return new UnityEngine.WaitForSeconds(3.0f);
				this.kill(this.transform.forward, 10.0f, 0.0f);
				if (this.CharNo == this.playerNo) {
					Main.isGameOver = true;
					this.main.playBGM(this.main.SoundEffect21);
				}
				yield break;
			} else {
				UnityEngine.Object.Destroy(this.holdItem);
				yield return new UnityEngine.WaitForSeconds(10.0f);
				if (Main.English == true) {
					this.showTalkText("Gochisosama!");
				} else {
					this.showTalkText("ごちそうさま！");
				}
				this.holdItem = null;
				this.state = (int)CharacterState.home;
				this.newGoalTanomu = true;
				yield break;
			}
		}
		if (this.hungry < 15.0f) {
			if (Main.English == true) {
				this.showTalkText("I'm not hungry.");
			} else {
				this.showTalkText("お腹すいてない");
			}
			this.state = (int)CharacterState.home;
			this.newGoalTanomu = true;
			yield break;
		}
		if (this.money < 120) {
			if (Main.English == true) {
				this.showTalkText("no enough money.");
			} else {
				this.showTalkText("お金がない");
			}
			this.state = (int)CharacterState.home;
			this.newGoalTanomu = true;
			yield break;
		}
		this.emotion += 10.0f;
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		while (this.isAnime("SitDown")) {
			yield return null;
		}
		this.isGoal = this.isGoal2 = false;
		if (Main.English == true) {
			this.showTalkText("Hurry to the store");
		} else {
			this.showTalkText("お店に急げ");
		}
		while (!this.isGoal) {
			if (this.hungry < 15.0f) {
				this.state = (int)CharacterState.home;
				this.newGoalTanomu = true;
				yield break;
			}
			yield return null;
		}
		this.transform.rotation = this.goal.transform.rotation;
		this.personalSpace();
		if (this.holdItem != null) {
			this.ItemDrop();
		}
		if (Main.English == true) {
			this.showTalkText("I’ll take this.");
		} else {
			this.showTalkText("これください");
		}
		this.emotion += 10.0f;
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(1.0f, 3.0f) / Main.speed4);
		this.playSound(this.main.SoundEffect12);
		// Money is deducted with no recipient here, unlike stateGotoShop. The text shows the same
		// 120 as a dollar figure in English.
		this.money -= 120;
		if (Main.English == true) {
			this.pointText("-$1.2", UnityEngine.Color.red);
		} else {
			this.pointText("-120円", UnityEngine.Color.red);
		}
		int foodNo = UnityEngine.Random.Range(0, 11);
		UnityEngine.GameObject ob = UnityEngine.Object.Instantiate((UnityEngine.GameObject) UnityEngine.Resources.Load(("foods/"+this.foods[foodNo])), this.shop.transform.position+UnityEngine.Vector3.up*0.5f, UnityEngine.Quaternion.identity);
		ob.name = ob.name.Replace("(Clone)", string.Empty);
		this.itemEquipRightHand(ob, this.playerRightHand);
		this.holdItem = ob;
		// After buying, CharNo 0 to 3 head for the same personal points as the first band of
		// stateHome. For any other CharNo, goal keeps its current value.
		if (this.CharNo == 0) {
			this.goal = this.main.points[7];
		} else {
			if (this.CharNo == 1) {
				this.goal = this.main.points[12];
			} else {
				if (this.CharNo == 2) {
					this.goal = this.main.points[2];
				} else {
					if (this.CharNo == 3) {
						this.goal = this.main.points[15];
					}
				}
			}
		}
		this.calcPath();
		this.isGoal = this.isGoal2 = false;
		while (!this.isGoal) {
			yield return null;
		}
		// The food is eaten only if the goal's name contains "sofa". Otherwise the state returns
		// home with the food still in holdItem, and a later run of this coroutine eats it through
		// the held-food branch at the top.
		if (this.goal && this.goal.name.IndexOf("sofa") >= 0) {
			this.transform.position = this.goal.transform.position;
			this.transform.rotation = this.goal.transform.rotation;
			this.anim.SetBool("SitDown", true);
			yield return new UnityEngine.WaitForSeconds(2.0f / Main.speed4);
			if (Main.English == true) {
				this.showTalkText("Itadakimasu!");
			} else {
				this.showTalkText("いただきます！");
			}
			yield return new UnityEngine.WaitForSeconds(5.0f);
			this.EatOrDrinkSound();
			yield return new UnityEngine.WaitForSeconds(5.0f);
			this.emotion += 30.0f;
			this.hungry -= 50.0f;
			if (this.hungry < 0.0f) {
				this.hungry = 0.0f;
			}
			this.pointText("-50hungry", UnityEngine.Color.white);
			this.power += 30.0f;
			if (this.power > 100.0f) {
				this.power = 100.0f;
			}
			this.hp += 30.0f;
			if (this.hp > this.hpMax) {
				this.hp = this.hpMax;
			}
			yield return new UnityEngine.WaitForSeconds(5.0f);
			UnityEngine.Object.Destroy(ob);
			this.holdItem = null;
			yield return new UnityEngine.WaitForSeconds(10.0f);
			if (Main.English == true) {
				this.showTalkText("Gochisosama!");
			} else {
				this.showTalkText("ごちそうさま！");
			}
		}
		this.state = (int)CharacterState.home;
		this.newGoalTanomu = true;
	}

	/// <summary>
	/// Walks to the toilet, waits for one of two shared stalls, relieves the character, and steps
	/// out to toilet03 before freetime. While walking and queuing, a drop in urine below 80 cancels
	/// the visit.
	/// </summary>
	private System.Collections.IEnumerator stateGotoToilet() {
		if (this.urine < 80.0f) {
			this.state = (int)CharacterState.freetime;
			this.newGoalTanomu = true;
			yield break;
		}
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(2.0f, 3.0f) / Main.speed4);
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		this.isGoal = this.isGoal2 = false;
		// The yield comes before the urine check, so the first check happens one frame after the
		// walk starts.
		while (!this.isGoal) {
			yield return null;
			if (this.urine < 80.0f) {
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				yield break;
			}
		}
		this.personalSpace();
		// The line shown when both stalls are taken depends only on both slots being different
		// from -1 at arrival.
		if (Main.Toilet01 != -1 && Main.Toilet02 != -1) {
			this.showTalkText("早く出ろー");
		}
		// A stall is claimed by writing CharNo into Main.Toilet01 or Main.Toilet02, where -1 means
		// free; the first stall is tried first. Coroutines run on Unity's main thread, so a check
		// and the claim that follows happen in one step that no other character can split.
		while (!this.isDead) {
			if (Main.Toilet01 == -1) {
				Main.Toilet01 = this.CharNo;
				this.goal = Main.Toilet01Pos;
				break;
			} else {
				if (Main.Toilet02 == -1) {
					Main.Toilet02 = this.CharNo;
					this.goal = Main.Toilet02Pos;
					break;
				}
			}
			if (this.urine < 80.0f) {
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				yield break;
			}
			yield return null;
		}
		// goalBias is cleared before pathing to the stall, and the character is then snapped to
		// the stall's rotation and position.
		this.goalBias = UnityEngine.Vector3.zero;
		this.calcPath();
		this.isGoal = this.isGoal2 = false;
		while (!this.isGoal) {
			yield return null;
		}
		if (this.urine < 80.0f) {
			this.state = (int)CharacterState.freetime;
			this.newGoalTanomu = true;
			yield break;
		}
		this.showTalkText(string.Empty);
		this.anim.SetFloat("speed", 0.0f);
		this.transform.rotation = this.goal.transform.rotation;
		this.transform.position = this.goal.transform.position;
		this.anim.SetBool("SitDown", true);
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(6.0f, 12.0f) / Main.speed4);
		// The amount relieved is shown rounded to a whole number. For example, urine 93 displays
		// "-93" before urine resets to 0.
		this.pointText("-"+this.urine.ToString("0")+string.Empty, UnityEngine.Color.white);
		this.urine = 0.0f;
		this.playSound(this.main.SoundEffect13);
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		if (Main.English == true) {
			this.showTalkText("I feel so much better");
		} else {
			this.showTalkText("すっきり");
		}
		this.emotion += 10.0f;
		this.goal = this.toilet03;
		this.calcPath();
		this.isGoal = this.isGoal2 = false;
		while (!this.isGoal) {
			yield return null;
		}
		this.transform.rotation = this.goal.transform.rotation;
		// After walking to toilet03, a random sideways shift of up to 0.1 units along the
		// character's right axis is applied before personalSpace.
		this.transform.position = this.transform.position+UnityEngine.Random.Range(-0.1f, 0.1f)*this.transform.right;
		this.personalSpace();
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(3.0f, 4.0f) / Main.speed4);
		this.state = (int)CharacterState.freetime;
		this.newGoalTanomu = true;
	}

	/// <summary>
	/// Follows the character at goalNo for a budget of 30 to 60 seconds, mirroring its crouch. It
	/// stops while within 2 units and re-paths when the target moves away. It ends when goalNo is
	/// negative, when state leaves FollowMe, or when the budget runs out, and then returns to
	/// freetime.
	/// </summary>
	private System.Collections.IEnumerator stateFollowMe() {
		float timer = UnityEngine.Random.Range(30.0f, 60.0f);
		this.showTalkText("OK");
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		this.LookAtTarget(this.goalNo);
		this.isGoal = this.isGoal2 = false;
		while (!this.isDead) {
			// The budget falls by 0.2 per 0.2 second poll here and by 0.3 per 0.3 second poll
			// below, with no speed4 scaling. A budget used up in this loop is caught by the timer
			// check after the stand-still loop.
			while (!this.isGoal) {
				if (this.goalNo < 0) {
					break;
				}
				if (Main.Characters[this.goalNo].isCrouch) {
					this.isCrouch = true;
				} else {
					this.isCrouch = false;
				}
				timer -= 0.2f;
				if (timer <= 0.0f) {
					break;
				}
				yield return new UnityEngine.WaitForSeconds(0.2f);
				if (this.state != (int)CharacterState.FollowMe) {
					break;
				}
			}
			if (this.goalNo < 0) {
				break;
			}
			if (this.state != (int)CharacterState.FollowMe) {
				break;
			}
			this.showTalkText(string.Empty);
			// isGoal is set by hand so the next pass of the outer loop skips the follow loop until
			// calcPath below clears it again.
			this.isGoal = true;
			this.anim.SetFloat("speed", 0.0f);
			this.LookAtNow(this.goalNo);
			// The character stays still, facing the target, as long as the distance to the target
			// is under 2 units.
			while (this.getDistance(this.goalNo) < 2.0f) {
				if (Main.Characters[this.goalNo].isCrouch) {
					this.isCrouch = true;
				} else {
					this.isCrouch = false;
				}
				timer -= 0.3f;
				if (timer <= 0.0f) {
					break;
				}
				yield return new UnityEngine.WaitForSeconds(0.3f);
				if (this.state != (int)CharacterState.FollowMe) {
					break;
				}
			}
			if (timer <= 0.0f) {
				break;
			}
			if (this.state != (int)CharacterState.FollowMe) {
				break;
			}
			this.LookAtNow(this.goalNo);
			// One frame passes between facing the target and calcPath. A distance over 8 units
			// then adds the call for the target to wait.
			yield return null;
			this.calcPath();
			this.isGoal = this.isGoal2 = false;
			this.LookAtTarget(this.goalNo);
			this.lookWeight = 0.0f;
			if (this.getDistance(this.goalNo) > 8.0f) {
				if (Main.English == true) {
					this.showTalkText("please\nwait");
				} else {
					this.showTalkText("待ってよ");
				}
			}
		}
		this.state = (int)CharacterState.freetime;
		this.newGoalTanomu = true;
	}

	/// <summary>
	/// Walks toward a destination, polling every 0.2 seconds until either arrival flag is true. It
	/// then stands facing reportNo for 10 to 30 seconds counted with Time.deltaTime and returns to
	/// freetime.
	/// </summary>
	private System.Collections.IEnumerator stateCall() {
		float timer = UnityEngine.Random.Range(10.0f, 30.0f);
		this.LookAtNow(this.reportNo);
		this.anim.SetBool("SitDown", false);
		this.anim.SetBool("SitDown2", false);
		this.isGoal = this.isGoal2 = false;
		while (!this.isGoal && !this.isGoal2) {
			yield return new UnityEngine.WaitForSeconds(0.2f);
		}
		this.LookAtNow(this.reportNo);
		// The countdown only starts after arrival, and the character turns again toward reportNo
		// every frame, so it tracks that character while it moves.
		while (true) {
			timer -= UnityEngine.Time.deltaTime;
			if (timer <= 0.0f) {
				break;
			}
			yield return null;
			this.LookAtNow(this.reportNo);
		}
		this.state = (int)CharacterState.freetime;
		this.newGoalTanomu = true;
	}
}
}
