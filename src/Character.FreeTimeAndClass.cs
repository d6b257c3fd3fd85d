/*
 * Holds the coroutine bodies for a character's cafe visit, free-time wandering and trip to class.
 * Each runs as a Unity coroutine that yields frames or timed waits, and each changes behaviour by
 * writing the integer state field and setting newGoalTanomu. They share one movement pattern: set
 * goal, goalPos or goalNo, call calcPath, clear isGoal and isGoal2, then yield until isGoal
 * reports arrival or isGoal2 reports a failed path. Chairs are claimed by writing CharNo into
 * chair.reserveNo and released by writing -1. Waits divide by Main.speed4, so a larger value
 * shortens the scaled part of each pause, and Main.English chooses between the English and
 * Japanese line.
 */
using iRobi;
using System.Collections;
using UnityEngine;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Runs one cafe visit: checks funds and hunger, claims a free cafe chair, walks there,
		/// orders a random food, waits until the held item matches, then pays 150 and returns to
		/// free time. cafeState tracks progress here: 0 idle, 1 walking to the chair, 2 waiting for
		/// the order, 3 eating, 4 finished.
		/// </summary>
		private IEnumerator stateCafe()
		{
			// 150 is the price charged later in the meal; a character with 149 or less speaks and
			// goes straight back to free time.
			if (this.money < 150)
			{
				if (Main.English)
				{
					this.showTalkText("Not enough money");
				}
				else
				{
					this.showTalkText("お金がない");
				}
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				yield break;
			}
			// Below 10 hunger the visit ends silently, without the money message.
			if (this.hungry < 10f)
			{
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				yield break;
			}
			yield return new WaitForSeconds(2f);
			this.showTalkText(string.Empty);
			// Clears any leftover order and target before the new visit starts.
			this.cafeOrder = string.Empty;
			this.cafeState = 0;
			this.cafeTargeted = -1;
			this.speed = UnityEngine.Random.Range(2.5f, 3.5f);
			chair myChair = null;
			int gotChairTimes = 0;
			// Samples chairs at random with replacement, capped at 100 tries, so a full cafe or an
			// unlucky run of occupied picks ends with gotChairTimes at 100. CafeChair must be
			// non-empty, because Random.Range(0, 0) returns 0 and indexing an empty array fails.
			while (gotChairTimes < 100)
			{
				this.goal = this.main.CafeChair[UnityEngine.Random.Range(0, this.main.CafeChair.Length)];
				myChair = this.goal.GetComponent<chair>();
				if (myChair.reserveNo == -1)
				{
					break;
				}
				gotChairTimes++;
			}
			// No free chair found: the cafe fields are reset and the character returns to free
			// time without reserving anything.
			if (gotChairTimes >= 100)
			{
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
				this.cafeState = 0;
				this.cafeOrder = string.Empty;
				this.cafeTargeted = -1;
			}
			else
			{
				// The chair is reserved before walking so that other characters sampling chairs
				// skip it; the failure paths below write -1 back.
				myChair.reserveNo = this.CharNo;
				this.cafeState = 1;
				this.calcPath();
				this.isGoal2 = (this.isGoal = false);
				while (!this.isGoal)
				{
					yield return null;
					// isGoal2 signals a failed path, so the reservation is released and the
					// character returns to free time.
					if (this.isGoal2)
					{
						this.state = (int)CharacterState.freetime;
						this.newGoalTanomu = true;
						myChair.reserveNo = -1;
						this.cafeState = 0;
						this.cafeOrder = string.Empty;
						this.cafeTargeted = -1;
						yield break;
					}
				}
				// If goal is null after arrival, the character stands and gives up the seat.
				if (this.goal == null)
				{
					this.anim.SetBool("SitDown", false);
					this.state = (int)CharacterState.freetime;
					this.newGoalTanomu = true;
					myChair.reserveNo = -1;
					this.cafeState = 0;
					this.cafeOrder = string.Empty;
					this.cafeTargeted = -1;
				}
				else
				{
					// If reserveNo no longer holds this character's number, the cafe fields are
					// cleared and the coroutine ends here.
					if (myChair != null && myChair.reserveNo != this.CharNo)
					{
						myChair.reserveNo = -1;
						this.cafeState = 0;
						this.cafeOrder = string.Empty;
						this.cafeTargeted = -1;
						this.anim.SetBool("SitDown", false);
						yield break;
					}
					// The order loop below treats a non-null holdItem as a delivery, which is why
					// a carried item is dropped before ordering.
					if (this.holdItem != null)
					{
						this.ItemDrop();
					}
					// Snaps to the chair transform rather than walking the last distance, then
					// switches to the seated pose.
					base.transform.position = this.goal.transform.position;
					base.transform.rotation = this.goal.transform.rotation;
					this.anim.SetBool("SitDown", true);
					this.anim.SetFloat("speed", 0f);
					this.anim.SetBool("Crouch", false);
					this.isCrouch = false;
					if (Main.English)
					{
						this.showTalkText("Excuse me");
					}
					else
					{
						this.showTalkText("注文お願いします");
					}
					// Pauses take a fixed 1 second plus a part divided by Main.speed4; with speed4
					// = 2 this wait is 1 + 1 = 2 seconds.
					yield return new WaitForSeconds(1f + 2f / Main.speed4);
					// Random.Range with int bounds excludes the upper bound, so orderNo runs from
					// 0 to 10 and foods needs at least 11 entries.
					int orderNo = UnityEngine.Random.Range(0, 11);
					this.cafeOrder = this.foods[orderNo];
					// Repeats the order after each wrong delivery, and leaves only after a correct
					// item or when cafeState is no longer 2.
					for (;;)
					{
						if (Main.English)
						{
							this.showTalkText("I'd like\n the " + this.cafeOrder);
						}
						else
						{
							this.showTalkText(this.cafeOrder + "を頂戴");
						}
						this.cafeState = 2;
						// Polls once per frame until something puts an item into holdItem.
						do
						{
							yield return null;
						}
						while (this.holdItem == null);
						// If cafeState is no longer 2 when an item arrives, the order is
						// abandoned.
						if (this.cafeState != 2)
						{
							break;
						}
						// A delivery is matched by GameObject name against the ordered food
						// string.
						if (this.holdItem && this.holdItem.name == this.cafeOrder)
						{
							this.cafeOrder = string.Empty;
							this.cafeState = 3;
							if (Main.English)
							{
								this.pointText("-$1.5", Color.red);
							}
							else
							{
								this.pointText("-150円", Color.red);
							}
							// Pays the same 150 that was checked on entry.
							this.money -= 150;
							this.playSound(this.main.SoundEffect12);
							if (Main.English)
							{
								this.showTalkText("Thanks");
							}
							else
							{
								this.showTalkText("ありがとう");
							}
							this.anim.SetTrigger("Greet");
							yield return new WaitForSeconds(1f + 4f / Main.speed4);
							this.EatOrDrinkSound();
							yield return new WaitForSeconds(1f + 6f / Main.speed4);
							if (Main.English)
							{
								this.showTalkText("Good");
							}
							else
							{
								this.showTalkText("おいしかった");
							}
							UnityEngine.Object.Destroy(this.holdItem);
							this.holdItem = null;
							this.isItemHave = -1;
							// Eating raises emotion, power and hp by 30 and lowers hunger by 50,
							// clamping to 0, 100 and hpMax; for example hungry 35 becomes -15 and
							// is clamped to 0, and power 85 becomes 115 and is clamped to 100.
							this.emotion += 30f;
							this.hungry -= 50f;
							if (this.hungry < 0f)
							{
								this.hungry = 0f;
							}
							this.pointText("-50hungry", Color.white);
							this.power += 30f;
							if (this.power > 100f)
							{
								this.power = 100f;
							}
							this.hp += 30f;
							if (this.hp > this.hpMax)
							{
								this.hp = this.hpMax;
							}
							yield return new WaitForSeconds(1f + 5f / Main.speed4);
							// State 4 marks the meal as finished for a short wait before the
							// character leaves.
							this.cafeState = 4;
							yield return new WaitForSeconds(1f + 2f / Main.speed4);
							break;
						}
						else
						{
							// Wrong item: the character complains, drops the item through the
							// ItemDrop(true) coroutine and waits for it to finish, then loops to
							// repeat the order.
							yield return new WaitForSeconds(1f / Main.speed4);
							if (Main.English)
							{
								this.showTalkText("I don't think\n I ordered this.");
							}
							else
							{
								this.showTalkText("注文と違う!");
							}
							yield return new WaitForSeconds(1f + 2f / Main.speed4);
							yield return base.StartCoroutine(this.ItemDrop(true));
							yield return new WaitForSeconds(1f + 2f / Main.speed4);
						}
					}
					// Reached after a served meal or an abandoned order; hands control back to
					// free time.
					this.state = (int)CharacterState.freetime;
					this.newGoalTanomu = true;
				}
			}
		}

		/// <summary>
		/// Chooses free-time behaviour once per entry by type. The options are a random chance of
		/// going to the cafe, fixed routes for some types, and for the rest an endless loop of
		/// walking to free-time goals and idling there. Several branches loop forever and end only
		/// when the coroutine is stopped or, where checked, when state leaves freetime.
		/// </summary>
		private IEnumerator stateFreeTime()
		{
			this.stackPoint = 0;
			this.isCrouch = false;
			// Types below 45 with at least 150 money and hunger over 20 get a 1000 in 10000 (10%)
			// chance per entry of switching to the cafe state.
			if (this.type < 45 && this.money >= 150 && this.hungry > 20f && UnityEngine.Random.Range(0, 10000) < 1000)
			{
				this.state = (int)CharacterState.cafe;
				this.newGoalTanomu = true;
			}
			else if (this.type == 47)
			{
				this.state = (int)CharacterState.cafeMaid;
				this.newGoalTanomu = true;
			}
			else if (this.type == 45)
			{
				// Type 45 wanders: a 10% chance of points[23], then 10% of the remaining 90% (9%
				// overall) of points[20], otherwise a getEscapePos(3f) result.
				while (true)
				{
					this.goal = null;
					this.goalNo = -1;
					if (UnityEngine.Random.Range(0, 1000) < 100)
					{
						this.goalPos = this.main.points[23].transform.position;
					}
					else if (UnityEngine.Random.Range(0, 1000) < 100)
					{
						this.goalPos = this.main.points[20].transform.position;
					}
					else
					{
						this.goalPos = this.getEscapePos(3f);
					}
					// On iOS, points[20] is replaced by another getEscapePos result.
					if (Main.iOS && this.goalPos == this.main.points[20].transform.position)
					{
						this.goalPos = this.getEscapePos(3f);
					}
					this.calcPath();
					this.isGoal2 = (this.isGoal = false);
					while (!this.isGoal && !this.isGoal2)
					{
						// State is checked every frame so that this endless loop ends once the
						// character is moved out of free time.
						if (this.state != (int)CharacterState.freetime)
						{
							yield break;
						}
						yield return null;
					}
					// Only a successful arrival earns the 5 to 10 scaled-second pause; a failed
					// path picks a new target at once.
					if (this.isGoal)
					{
						yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f) / Main.speed4);
					}
					yield return null;
				}
			}
			else if (this.type == 41)
			{
				// Type 41 walks once to points[0] and, if that object is named shop, sits there;
				// the coroutine then ends.
				this.showTalkText(string.Empty);
				this.goalNo = -1;
				this.goal = this.main.points[0];
				this.goalPos = this.goal.transform.position;
				this.calcPath();
				this.isGoal2 = (this.isGoal = false);
				while (!this.isGoal)
				{
					yield return null;
				}
				if (this.goal.name == "shop")
				{
					base.transform.position = this.goal.transform.position;
					base.transform.rotation = this.goal.transform.rotation;
					this.anim.SetBool("SitDown", true);
				}
				yield break;
			}
			else if (this.type == 40)
			{
				// Type 40 roams between getEscapePos(10f) targets. A failed path is retried toward
				// the same goalPos after 3 to 5 scaled seconds, and an arrival is followed by a 5
				// to 10 second pause.
				while (true)
				{
					this.goal = null;
					this.goalNo = -1;
					this.goalPos = this.getEscapePos(10f);
					for (;;)
					{
						this.calcPath();
						this.isGoal2 = (this.isGoal = false);
						while (!this.isGoal && !this.isGoal2)
						{
							yield return null;
						}
						if (this.isGoal)
						{
							break;
						}
						yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f) / Main.speed4);
					}
					yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f) / Main.speed4);
				}
			}
			else
			{
				// Other types idle 1 to 4 scaled seconds, with isGoal set and the walk speed
				// zeroed, before any goal is chosen.
				yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 4f) / Main.speed4);
				this.isGoal = true;
				this.anim.SetFloat("speed", 0f);
				if (this.type == 4)
				{
					// Type 4 repeatedly picks free-time goals. It stands up when leaving unless
					// the new goal is the nurse object, sits on reaching the nurse, and pauses 2
					// plus 5 to 15 scaled seconds between goals.
					for (;;)
					{
						this.getFreeTimeGoal();
						this.calcPath();
						if (this.goal && this.goal.name != "nurse")
						{
							this.anim.SetBool("SitDown", false);
							this.anim.SetBool("SitDown2", false);
						}
						this.isGoal2 = (this.isGoal = false);
						while (!this.isGoal)
						{
							yield return null;
							// A failed path waits 10 scaled seconds and then retries with a fresh
							// goal instead of giving up.
							if (this.isGoal2)
							{
								yield return new WaitForSeconds(10f / Main.speed4);
								this.getFreeTimeGoal();
								this.calcPath();
								this.isGoal2 = (this.isGoal = false);
							}
						}
						if (this.goal && this.goal.name == "nurse")
						{
							base.transform.position = this.goal.transform.position;
							base.transform.rotation = this.goal.transform.rotation;
							this.anim.SetBool("SitDown", true);
						}
						yield return new WaitForSeconds(2f + UnityEngine.Random.Range(5f, 15f) / Main.speed4);
					}
				}
				else if (this.type == 3)
				{
					// Type 3 heads for a fixed chair found by scene path. If that path fails it
					// tries one free-time goal, sits if the final goal's name contains Chair, and
					// then ends the coroutine.
					this.goal = GameObject.Find("/School/TeacherRoom/Chair (6)");
					this.calcPath();
					this.anim.SetBool("SitDown", false);
					this.anim.SetBool("SitDown2", false);
					this.isGoal2 = (this.isGoal = false);
					while (!this.isGoal && !this.isGoal2)
					{
						yield return null;
					}
					if (this.isGoal2)
					{
						this.getFreeTimeGoal();
						this.calcPath();
						this.isGoal2 = (this.isGoal = false);
						while (!this.isGoal && !this.isGoal2)
						{
							yield return null;
						}
					}
					if (this.isGoal && this.goal && this.goal.name.IndexOf("Chair") >= 0)
					{
						base.transform.position = this.goal.transform.position;
						base.transform.rotation = this.goal.transform.rotation;
						this.anim.SetBool("SitDown", true);
					}
					yield break;
				}
				else if (this.type >= 1 && this.type < 40)
				{
					// Types 1 to 39, apart from 3 and 4 which never reach here, walk to one
					// free-time goal with one retry and sit if it is a chair.
					this.getFreeTimeGoal();
					this.calcPath();
					this.anim.SetBool("SitDown", false);
					this.anim.SetBool("SitDown2", false);
					this.isGoal2 = (this.isGoal = false);
					while (!this.isGoal && !this.isGoal2)
					{
						yield return null;
					}
					if (this.isGoal2)
					{
						this.getFreeTimeGoal();
						this.calcPath();
						this.isGoal2 = (this.isGoal = false);
						while (!this.isGoal && !this.isGoal2)
						{
							yield return null;
						}
					}
					if (this.isGoal && this.goal && this.goal.name.IndexOf("Chair") >= 0)
					{
						base.transform.position = this.goal.transform.position;
						base.transform.rotation = this.goal.transform.rotation;
						this.anim.SetBool("SitDown", true);
					}
					// Every 10 scaled seconds, a rand below 2000 (20%) for type 1 or 3 announces a
					// student; otherwise the talk text is cleared.
					for (;;)
					{
						yield return new WaitForSeconds(10f / Main.speed4);
						int rand = UnityEngine.Random.Range(0, 10000);
						if (rand < 2000 && (this.type == 1 || this.type == 3))
						{
							// maxInteli starts at 5, so only a living character with inteli above
							// 5 can become bestNo; minInteli starts at 10000, so any living
							// character below that can become worstNo. Ties keep the earliest
							// index.
							float maxInteli = 5f;
							float minInteli = 10000f;
							int bestNo = -1;
							int worstNo = -1;
							// Counts up to Main.CharacterObjects.Count while reading
							// Main.Characters, so both lists must share indices.
							for (int i = 0; i < Main.CharacterObjects.Count; i++)
							{
								if (!(Main.Characters[i] == null))
								{
									if (!Main.Characters[i].isDead)
									{
										if (Main.Characters[i].inteli > maxInteli)
										{
											maxInteli = Main.Characters[i].inteli;
											bestNo = i;
										}
										if (Main.Characters[i].inteli < minInteli)
										{
											minInteli = Main.Characters[i].inteli;
											worstNo = i;
										}
									}
								}
							}
							// A rand below 1000 names the best student (10% of ticks). A rand from
							// 1000 to 1999, or a missing best, names the worst.
							if (rand < 1000 && bestNo >= 0)
							{
								if (Main.English)
								{
									this.showTalkText("The most excllent\n student is\n" + this.getName(bestNo) + string.Empty);
								}
								else
								{
									this.showTalkText("一番学力優秀なのは\n" + this.getName(bestNo) + "さんですね");
								}
							}
							else if (worstNo >= 0)
							{
								if (Main.English)
								{
									this.showTalkText(this.getName(worstNo) + " is\nthe lowest\n academic ability.");
								}
								else
								{
									this.showTalkText("一番学力が低いのは\n" + this.getName(worstNo) + "さんですね");
								}
							}
						}
						else
						{
							this.showTalkText(string.Empty);
						}
					}
				}
				else if (this.type == 0 && this.sex == 0)
				{
					// Female type 0 characters in costume 3, 4, 5, 6 or 11 first visit locker
					// CharNo + 1, change to costume 4 and then to the school uniform, and then
					// continue into the free-time loop.
					if (this.cosNo == 3 || this.cosNo == 5 || this.cosNo == 4 || this.cosNo == 6 || this.cosNo == 11)
					{
						this.goal = null;
						GameObject Locker = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (this.CharNo + 1));
						this.goalPos = Locker.transform.position + Locker.transform.forward * 0.5f;
						this.calcPath();
						this.anim.SetBool("SitDown", false);
						this.anim.SetBool("SitDown2", false);
						this.isGoal2 = (this.isGoal = false);
						this.speed = 2f;
						while (!this.isGoal)
						{
							yield return null;
						}
						this.LookAtNow(Locker);
						// The door is opened by a 90-degree local rotation and an offset, and
						// closed after the change by restoring zero position and identity
						// rotation.
						GameObject door = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (this.CharNo + 1) + "/door");
						door.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
						door.transform.localPosition = new Vector3(0.015f, 0f, 0.523f);
						// Each costume step waits 5/speed4 + 1 seconds; with speed4 = 5 that is 2
						// seconds.
						yield return new WaitForSeconds(5f / Main.speed4 + 1f);
						this.cosNo = 4;
						this.main.costumeEyeChange(this.CharNo, this.cosNo, this.eyeColor, 0);
						if (Main.English)
						{
							this.showTalkText("I changed to bath towel");
						}
						else
						{
							this.showTalkText("バスタオルにチェンジ");
						}
						yield return new WaitForSeconds(5f / Main.speed4 + 1f);
						this.setSchoolUniform();
						this.main.costumeEyeChange(this.CharNo, this.cosNo, this.eyeColor, 0);
						if (Main.English)
						{
							this.showTalkText("I changed to uniform");
						}
						else
						{
							this.showTalkText("制服にチェンジ");
						}
						door.transform.localPosition = Vector3.zero;
						door.transform.localRotation = Quaternion.identity;
					}
				}
				else if (this.type == 0 && this.sex == 1 && this.cosNo == 1)
				{
					this.goal = null;
					GameObject Locker;
					// Male type 0 characters in costume 1 map CharNo to a locker index: 2 to 1, 7
					// to 2, 14 to 3, 22 to 4, 30 to 5, 45 to 6, and any other to 7, so unlisted
					// characters share locker 7.
					if (this.CharNo == 2)
					{
						Locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 1);
					}
					else if (this.CharNo == 7)
					{
						Locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 2);
					}
					else if (this.CharNo == 14)
					{
						Locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 3);
					}
					else if (this.CharNo == 22)
					{
						Locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 4);
					}
					else if (this.CharNo == 30)
					{
						Locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 5);
					}
					else if (this.CharNo == 45)
					{
						Locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 6);
					}
					else
					{
						Locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 7);
					}
					this.goalPos = Locker.transform.position + Locker.transform.forward * 0.5f;
					this.calcPath();
					this.anim.SetBool("SitDown", false);
					this.anim.SetBool("SitDown2", false);
					this.isGoal2 = (this.isGoal = false);
					while (!this.isGoal)
					{
						yield return null;
					}
					this.LookAtNow(Locker);
					// The door lookup repeats the same CharNo-to-locker mapping and must be kept
					// in step with the one above.
					GameObject door;
					if (this.CharNo == 2)
					{
						door = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 1 + "/door");
					}
					else if (this.CharNo == 7)
					{
						door = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 2 + "/door");
					}
					else if (this.CharNo == 14)
					{
						door = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 3 + "/door");
					}
					else if (this.CharNo == 22)
					{
						door = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 4 + "/door");
					}
					else if (this.CharNo == 30)
					{
						door = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 5 + "/door");
					}
					else if (this.CharNo == 45)
					{
						door = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 6 + "/door");
					}
					else
					{
						door = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 7 + "/door");
					}
					door.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
					door.transform.localPosition = new Vector3(0.015f, 0f, 0.523f);
					yield return new WaitForSeconds(5f / Main.speed4 + 1f);
					// Changes straight to costume 0 with no intermediate outfit.
					this.cosNo = 0;
					this.main.costumeEyeChange(this.CharNo, this.cosNo, this.eyeColor, 0);
					if (Main.English)
					{
						this.showTalkText("I changed to uniform");
					}
					else
					{
						this.showTalkText("制服にチェンジ");
					}
					door.transform.localPosition = Vector3.zero;
					door.transform.localRotation = Quaternion.identity;
				}
				// Generic free-time loop for the characters that reach it: walk to a free-time
				// goal, act by the goal's kind, and repeat until state leaves freetime.
				for (;;)
				{
					// While isCommunicate holds, emotion grows by about 1 per second of game time
					// and no goal is chosen.
					while (this.isCommunicate)
					{
						this.emotion += Time.deltaTime;
						yield return null;
					}
					this.getFreeTimeGoal();
					this.calcPath();
					this.anim.SetBool("SitDown", false);
					this.anim.SetBool("SitDown2", false);
					this.isGoal2 = (this.isGoal = false);
					float goalTimer = 0f;
					goalTimer = UnityEngine.Random.Range(5f, 10f);
					while (!this.isGoal)
					{
						// Leaving free time ends the coroutine here, before another goal is taken.
						if (this.state != (int)CharacterState.freetime)
						{
							yield break;
						}
						yield return null;
						goalTimer -= Time.deltaTime;
						if (goalTimer <= 0f)
						{
							goalTimer = UnityEngine.Random.Range(5f, 10f);
						}
						// A failed path waits 10 scaled seconds, picks a new goal and keeps
						// waiting in this same loop.
						if (this.isGoal2)
						{
							yield return new WaitForSeconds(10f / Main.speed4);
							this.getFreeTimeGoal();
							this.calcPath();
							this.isGoal2 = (this.isGoal = false);
						}
					}
					if (this.goal && this.goal.name.IndexOf("Chair") >= 0)
					{
						// At its own desk the character sits on the root chair only if it is
						// unreserved, claiming it with CharNo; an occupied desk leaves it
						// standing.
						if (this.goal == this.getMyDesk(this.CharNo))
						{
							this.lastSittingChair = this.goal.transform.root.GetComponent<chair>();
							if (this.lastSittingChair != null && this.lastSittingChair.reserveNo == -1)
							{
								this.lastSittingChair.reserveNo = this.CharNo;
								base.transform.position = this.goal.transform.root.transform.position;
								base.transform.rotation = this.goal.transform.root.transform.rotation;
								this.anim.SetBool("SitDown", true);
							}
						}
						else
						{
							// At any other chair the character sits on the goal itself, calls
							// updateSeat, gains 15 emotion and stays 20 to 50 scaled seconds. The
							// stay is doubled when isSitingEnjoySeat is true on arrival; for
							// example a roll of 30 with speed4 = 1 becomes 60 seconds.
							base.transform.position = this.goal.transform.position;
							base.transform.rotation = this.goal.transform.rotation;
							this.anim.SetBool("SitDown", true);
							this.updateSeat();
							this.emotion += 15f;
							float wait = UnityEngine.Random.Range(20f, 50f) / Main.speed4;
							if (this.isSitingEnjoySeat())
							{
								if (Main.English)
								{
									this.showTalkText("It's fun");
								}
								else
								{
									this.showTalkText("楽しいね");
								}
								wait *= 2f;
							}
							while (wait > 0f)
							{
								yield return null;
								wait -= Time.deltaTime;
								// While the seat stays enjoyable, emotion also grows by about 1
								// per second of sitting.
								if (this.isSitingEnjoySeat())
								{
									this.emotion += Time.deltaTime;
								}
							}
						}
						// Power below 30 adds a 20 scaled-second rest after any chair visit, own
						// desk included.
						if (this.power < 30f)
						{
							if (Main.English)
							{
								this.showTalkText("I take a break");
							}
							else
							{
								this.showTalkText("休憩");
							}
							yield return new WaitForSeconds(20f / Main.speed4);
						}
					}
					else if (this.goal && this.goal.name.IndexOf("Toilet03") >= 0 && this.goal.transform.position == this.goalPos)
					{
						// A Toilet03 goal counts only when goalPos equals its position exactly.
						// The character faces the goal's rotation, shifts by up to 0.1 along its
						// right axis, runs personalSpace and stays 10 to 30 scaled seconds.
						this.emotion += 15f;
						base.transform.rotation = this.goal.transform.rotation;
						base.transform.position += UnityEngine.Random.Range(-0.1f, 0.1f) * base.transform.right;
						this.personalSpace();
						yield return new WaitForSeconds(UnityEngine.Random.Range(10f, 30f) / Main.speed4);
					}
					else
					{
						// Any other goal gives 10 emotion, a small sideways jitter and
						// personalSpace. If goalNo names a character, the character faces it and
						// plays Greet with 30% chance or Greet2 with 30% of the rest (21%
						// overall).
						this.emotion += 10f;
						base.transform.position += UnityEngine.Random.Range(-0.1f, 0.1f) * base.transform.right;
						this.personalSpace();
						if (this.goalNo >= 0)
						{
							this.personalSpace();
							this.LookAtNow(this.goalNo);
							if (UnityEngine.Random.Range(0, 1000) < 300)
							{
								this.anim.SetTrigger("Greet");
							}
							else if (UnityEngine.Random.Range(0, 1000) < 300)
							{
								this.anim.SetTrigger("Greet2");
							}
						}
						yield return new WaitForSeconds(UnityEngine.Random.Range(6f, 10f) / Main.speed4);
					}
					yield return null;
				}
			}
		}

		/// <summary>
		/// Moves a character to class. Type 4 returns to free time and type 3 keeps wandering
		/// between free-time goals. Type 1 starts the lesson on reaching Teacher, and type 0
		/// reserves its chair and greets the teacher when the lesson starts. Main.startStudy is
		/// indexed by class number minus 1, so class 1 uses index 0.
		/// </summary>
		private IEnumerator stateGotoClassRoom()
		{
			this.stackPoint = 0;
			if (this.type == 4)
			{
				this.state = (int)CharacterState.freetime;
				this.newGoalTanomu = true;
			}
			else
			{
				if (this.type == 3)
				{
					// Type 3 never leaves this loop; at chair goals it sits for an extra 2 plus 5
					// scaled seconds beyond the common pause.
					for (;;)
					{
						this.getFreeTimeGoal();
						this.calcPath();
						this.anim.SetBool("SitDown", false);
						this.anim.SetBool("SitDown2", false);
						this.isGoal2 = (this.isGoal = false);
						while (!this.isGoal)
						{
							yield return null;
							if (this.isGoal2)
							{
								yield return new WaitForSeconds(10f / Main.speed4);
								this.getFreeTimeGoal();
								this.calcPath();
								this.isGoal2 = (this.isGoal = false);
							}
						}
						if (this.goal && this.goal.name.IndexOf("Chair") >= 0)
						{
							base.transform.position = this.goal.transform.position;
							base.transform.rotation = this.goal.transform.rotation;
							this.anim.SetBool("SitDown", true);
							yield return new WaitForSeconds(2f + 5f / Main.speed4);
						}
						yield return new WaitForSeconds(2f + 5f / Main.speed4);
					}
				}
				else
				{
					if (this.type == 0)
					{
						this.emotion -= 10f;
					}
					if (this.type <= 1)
					{
						if (Main.English)
						{
							this.showTalkText("My class starts soon.");
						}
						else
						{
							this.showTalkText("授業が始まる");
						}
					}
					this.anim.SetBool("SitDown", false);
					this.anim.SetBool("SitDown2", false);
					this.isGoal2 = (this.isGoal = false);
					// The first wait follows whatever path is already set, since calcPath is not
					// called before it. Only after a failure is the path recomputed once, and a
					// second failure returns to free time.
					while (!this.isGoal && !this.isGoal2)
					{
						yield return null;
					}
					if (this.isGoal2)
					{
						this.calcPath();
						this.isGoal2 = (this.isGoal = false);
						while (!this.isGoal && !this.isGoal2)
						{
							yield return null;
						}
						if (this.isGoal2)
						{
							this.state = (int)CharacterState.freetime;
							this.newGoalTanomu = true;
							yield break;
						}
					}
					this.showTalkText(string.Empty);
					if (this.goal)
					{
						base.transform.rotation = this.goal.transform.rotation;
					}
					// Only the first type 1 character to reach a Teacher goal for its class starts
					// the lesson, because startStudy is set true right after the check.
					if (this.type == 1 && this.goal && this.isGoal && this.goal.name == "Teacher" && !Main.startStudy[this.getMyClassNo(this.CharNo) - 1])
					{
						if (Main.English)
						{
							this.showTalkText("Let's start\n the class");
						}
						else
						{
							this.showTalkText("授業を始めます");
						}
						if (this.LessonStartMarker)
						{
							this.LessonStartMarker.SetActive(true);
						}
						Main.startStudy[this.getMyClassNo(this.CharNo) - 1] = true;
						// For class 1 only, the character at playerNo answers if it is within 2
						// units of its own desk; for example it replies at 1.5 units and stays
						// silent at 2.5.
						if (this.getMyClassNo(this.CharNo) == 1)
						{
							float dist = Vector3.Distance(Main.CharacterObjects[playerNo].transform.position, this.getMyDesk(playerNo).transform.position);
							if (dist <= 2f)
							{
								Main.Characters[playerNo].anim.SetTrigger("Greet");
								if (Main.English)
								{
									Main.Characters[playerNo].showTalkText("Yes,please.");
								}
								else
								{
									Main.Characters[playerNo].showTalkText("お願いします");
								}
							}
						}
						yield return new WaitForSeconds(2f + 3f / Main.speed4);
						// Lecture loop with no exit. Turning 180 degrees and then stepping 0.4
						// along the new forward moves toward the board. The return subtracts that
						// same forward before turning back, and only this order restores the
						// starting pose.
						for (;;)
						{
							base.transform.Rotate(Vector3.up * 180f);
							base.transform.position += base.transform.forward * 0.4f;
							this.anim.SetBool("BlackBoard", true);
							// Half the lines are an ellipsis. The rest pick one index r that is
							// used for both teach and teachJ, so teachJ must be at least as long
							// as teach.
							if (UnityEngine.Random.Range(0, 10000) < 5000)
							{
								if (Main.English)
								{
									this.showTalkText("....");
								}
								else
								{
									this.showTalkText("....");
								}
							}
							else
							{
								int r = UnityEngine.Random.Range(0, this.teach.Length);
								if (Main.English)
								{
									this.showTalkText(this.teach[r]);
								}
								else
								{
									this.showTalkText(this.teachJ[r]);
								}
							}
							// Random.Range(7, 15) with ints yields 7 to 14, so each half of the
							// cycle lasts 2 plus 7 to 14 scaled seconds.
							yield return new WaitForSeconds(2f + (float)UnityEngine.Random.Range(7, 15) / Main.speed4);
							this.anim.SetBool("BlackBoard", false);
							base.transform.position -= base.transform.forward * 0.4f;
							base.transform.Rotate(Vector3.up * 180f);
							if (Main.English)
							{
								this.showTalkText("Do you understand?");
							}
							else
							{
								this.showTalkText("わかりましたか？");
							}
							yield return new WaitForSeconds(2f + (float)UnityEngine.Random.Range(7, 15) / Main.speed4);
						}
					}
					else if (this.type == 0 && this.goal && this.isGoal && this.goal.name.IndexOf("Chair") >= 0)
					{
						// Parks a carried bag on myDesk at a fixed local offset and clears the
						// second hand.
						if (this.type == 0 && this.holdItem2 != null && this.holdItem2.name == "bag")
						{
							this.holdItem2.transform.SetParent(this.myDesk.transform);
							this.holdItem2.transform.localPosition = new Vector3(0.39f, 0.055f, 0.0018f);
							this.holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
							this.holdItem2 = null;
							this.isItemHave2 = -1;
						}
						this.lastSittingChair = this.goal.transform.root.GetComponent<chair>();
						if (this.lastSittingChair != null)
						{
							// A free chair is claimed and sat on, with 70% SitDown or 30%
							// SitDown2, raised 0.05. A taken chair makes the character complain
							// and look at the occupant without sitting.
							if (this.lastSittingChair.reserveNo == -1)
							{
								this.lastSittingChair.reserveNo = this.CharNo;
								if (UnityEngine.Random.Range(0, 10000) < 7000)
								{
									this.anim.SetBool("SitDown", true);
								}
								else
								{
									this.anim.SetBool("SitDown2", true);
								}
								base.transform.position = this.goal.transform.root.transform.position + Vector3.up * 0.05f;
								base.transform.rotation = this.goal.transform.root.transform.rotation;
								this.NormalFace();
							}
							else
							{
								this.personalSpace();
								if (Main.English)
								{
									this.showTalkText("EXCUSE ME!!");
								}
								else if (this.sex == 0)
								{
									this.showTalkText("どいてよ");
								}
								else
								{
									this.showTalkText("どけよ");
								}
								this.LookAtNow(this.lastSittingChair.reserveNo);
							}
						}
						// If the lesson has not started, this polls every frame until startStudy
						// is set for this class, then stands to greet the nearest teacher.
						if (!Main.startStudy[this.getMyClassNo(this.CharNo) - 1])
						{
							while (!Main.startStudy[this.getMyClassNo(this.CharNo) - 1])
							{
								yield return null;
							}
							base.transform.rotation = this.goal.transform.rotation;
							int teacherNo = this.GetNearestTeacher();
							if (teacherNo != -1)
							{
								this.LookAtTarget(teacherNo);
								// The seat is released before standing so that the later reclaim
								// sees reserveNo at -1. If another character takes it meanwhile,
								// the else branch waits until it is freed.
								if (this.lastSittingChair != null && this.lastSittingChair.reserveNo == this.CharNo)
								{
									this.lastSittingChair.reserveNo = -1;
								}
								this.anim.SetBool("SitDown", false);
								this.anim.SetBool("SitDown2", false);
								// Waits for the SitDown animation to stop before turning and
								// greeting, and for Greet to finish before sitting again.
								while (this.isAnime("SitDown"))
								{
									yield return null;
								}
								this.LookAtNow(teacherNo);
								this.anim.SetTrigger("Greet");
								if (Main.English)
								{
									this.showTalkText("Yes,please.");
								}
								else
								{
									this.showTalkText("お願いします");
								}
								if (this.GreetingMarker)
								{
									this.GreetingMarker.SetActive(true);
								}
								while (this.isAnime("Greet"))
								{
									yield return null;
								}
								if (this.lastSittingChair != null && this.lastSittingChair.reserveNo == -1)
								{
									if (UnityEngine.Random.Range(0, 10000) < 6000)
									{
										this.anim.SetBool("SitDown", true);
									}
									else
									{
										this.anim.SetBool("SitDown2", true);
									}
									base.transform.rotation = this.goal.transform.root.transform.rotation;
									base.transform.position = this.goal.transform.root.transform.position;
									this.lastSittingChair.reserveNo = this.CharNo;
								}
								else
								{
									// Waits until the chair is free again, then sits and reclaims
									// it; a null chair skips both the wait and the reservation.
									while (this.lastSittingChair != null && this.lastSittingChair.reserveNo != -1)
									{
										yield return null;
									}
									if (UnityEngine.Random.Range(0, 10000) < 6000)
									{
										this.anim.SetBool("SitDown", true);
									}
									else
									{
										this.anim.SetBool("SitDown2", true);
									}
									base.transform.rotation = this.goal.transform.root.transform.rotation;
									base.transform.position = this.goal.transform.root.transform.position;
									if (this.lastSittingChair != null)
									{
										this.lastSittingChair.reserveNo = this.CharNo;
									}
								}
							}
						}
					}
					// Common ending for characters that do not lecture: a 3 scaled-second pause,
					// then the talk text is cleared.
					yield return new WaitForSeconds(3f / Main.speed4);
					this.showTalkText(string.Empty);
				}
			}
		}
	}
}
