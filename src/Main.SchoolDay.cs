/*
 * Runs the simulated school day inside the Main MonoBehaviour. Update first builds the cast over
 * several frames, then finishes setup in a single frame: names, hair, desks, bags, club leaders,
 * lock icons, fish and a saved three-character id. Only after loadComplete is set does Update do
 * per-frame work. That work advances datetime and compares it with fixed thresholds for the
 * current timeSchedule value, calling GotoSchool, GotoClassRoom, FreeTime, lunchTime, ClubTime or
 * AfterSchool. These phase methods share the six startStudy flags, state and timeSchedule, send
 * characters new goals through newGoal0, and most return early when state already matches their
 * phase.
 */
using iRobi;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		/// <summary>
		/// Frame loop that does two jobs: staged loading while loadComplete is false, then
		/// time-of-day scheduling, the HUD and debug text.
		/// </summary>
		private void Update()
		{
			if (!loadComplete)
			{
				// Each frame makes one spawn(0) call while chIndex is below TeacherStartNo. When
				// chIndex equals TeacherStartNo, the rest of the cast and all setup run in this
				// one frame. Any larger chIndex returns without doing anything.
				if (chIndex < TeacherStartNo)
				{
					spawn(0);
				}
				else
				{
					if (chIndex > TeacherStartNo)
					{
						return;
					}

					// Makes classMax spawn(1) calls, followed by one call each for 2, 3 and 4.
					// GotoSchool later relies on this order when it reassigns type 51 by index:
					// TeacherStartNo up to +classMax-1 become type 1, then +classMax, +classMax+1
					// and +classMax+2 become types 2, 3 and 4.
					for (int i = TeacherStartNo; i < TeacherStartNo + classMax; i++)
					{
						spawn(1);
					}

					spawn(2);

					spawnNoRandom(3);
					spawnNoRandom(4);

					spawn(40);

					spawn(41);

					spawn(47);
					spawn(47);

					// Spawns Environment.polMax type-45 characters, except on iOS before playCount
					// reaches 10.
					if (!iOS || Environment.playCount >= 10)
					{
					for (int i = 0; i < Environment.polMax; i++)
					{
						spawn(45);
					}
					}

					setCharaStatus();




					// These are fixed per-index overrides. The name loop below reassigns hairColor
					// for every non-player index it reaches, so the colour 9 overrides stick only
					// for indices outside that loop or for the player.
					int no2 = 9;
					Characters[no2].hairNo = 15;
					no2 = 32;
					Characters[no2].hairNo = 15;
					no2 = 43;
					Characters[no2].hairNo = 15;
					no2 = 11;
					Characters[no2].hairNo = 16;
					no2 = 16;
					Characters[no2].hairNo = 16;
					no2 = 25;
					Characters[no2].hairColor = 9;
					no2 = 27;
					Characters[no2].hairColor = 9;
					no2 = 40;
					Characters[no2].hairColor = 9;
					// Each character j reads a pair from nameNo at 2*j and 2*j+1, and a pair from
					// hairEyeColor at the same indices. This requires hairEyeColor to be at least
					// as long as nameNo.
					for (int j = 0; j < this.nameNo.Length / 2; j++)
					{
						if (!(CharacterObjects[j] == null))
						{
							if (2 * j >= this.nameNo.Length)
							{
								break;
							}
							// The player keeps their own name and colours, but still goes through
							// name refresh, desk, hair and the rest of the setup below.
							if (j != this.playerNo)
							{
								if (Characters[j].sex == 0)
								{
									// Only characters with sex 0 get a last name from the table.
									// Other characters keep their existing lname.
									Characters[j].fname = this.nameNo[2 * j];
									Characters[j].lname = this.nameNo[2 * j + 1];
									Characters[j].hairColor = this.hairEyeColor[2 * j];
									Characters[j].eyeColor = this.hairEyeColor[2 * j + 1];
								}
								else
								{
									Characters[j].fname = this.nameNo[2 * j];
									Characters[j].hairColor = this.hairEyeColor[2 * j];
									Characters[j].eyeColor = this.hairEyeColor[2 * j + 1];
								}
							}
							Characters[j].UpdateStatusName();


							// isGirl3 and type 45 characters get only a name refresh. They skip
							// desk assignment, the forced costume, hair setup and the bag.
							if (Characters[j].type == (int)CType.isGirl3)
							{
								continue;
							}
							if (Characters[j].type == 45)
							{
								continue;
							}

							if (Characters[j].type == 1)
							{
								SetTeacherDesk(getMyDesk(j).transform);
							}
							if (Characters[j].type == 0)
							{
								SetDeskChair(getMyDesk(j).transform, j);
							}

							// Forces cosNo 0 and sex 1 on these fixed indices. This happens after
							// the name branch above, so the name choice used the sex the character
							// had before the override.
							if (j == 7 || j == 14 || j == 22 || j == 30 || j == 45 || j == 34 || j == 36 || j == 40)
							{
								Characters[j].cosNo = 0;
								Characters[j].sex = 1;
							}

							setupHair(j, Characters[j].hairNo, Characters[j].rev, Characters[j].hairColor, Characters[j].eyeColor, Characters[j].megane, Characters[j].cosNo);

							// Only living, present, non-player type 0 characters get a bag.
							// setupNPC is run first if playerTorso is still null, before
							// itemEquipTorso equips the bag. The same bag is then recorded in
							// holdItem2 and myBag, with isItemHave2 set to 14.
							if (Characters[j].type == 0 && j != playerNo && !Characters[j].isDead && !Characters[j].isExit)
							{
								GameObject bag = UnityEngine.Object.Instantiate(Resources.Load("bag"), Vector3.zero, Quaternion.identity) as GameObject;
								bag.name = bag.name.Replace("(Clone)", string.Empty);
								if (Characters[j].playerTorso == null)
								{
									Characters[j].setupNPC(j, true);
								}
								Characters[j].itemEquipTorso(bag);
								Characters[j].isItemHave2 = 14;
								Characters[j].holdItem2 = bag;
								Characters[j].myBag = bag;
							}
						}
					}
					// Fixed club numbers and armbands are set before the leader search, so these
					// indices take part in it with their new clubNo.
					Characters[43].clubNo = 100;
					Characters[43].isArmBand = true;
					Characters[28].clubNo = 101;
					Characters[28].isArmBand = true;
					Characters[23].clubNo = 102;
					Characters[23].isArmBand = true;
					Characters[33].clubNo = 110;
					Characters[33].isArmBand = true;
					Characters[4].clubNo = 110;
					Characters[4].isArmBand = true;

					// Every leader slot starts at -1 and stays -1 when no member is found. Each
					// search takes the first character with that club, starting from a different
					// index: 10 for tennis and basket, 3 for swimming, 20 for game and karate.
					for (int k = 0; k < leaders.Length; k++)
					{
						leaders[k] = -1;
					}
					for (int l = 10; l < CharacterObjects.Count; l++)
					{
						if (Characters[l].clubNo == (int)Club.tennis)
						{
							leaders[(int)Club.tennis] = l;
							Characters[l].isArmBand = true;
							break;
						}
					}
					for (int m = 3; m < CharacterObjects.Count; m++)
					{
						if (Characters[m].clubNo == (int)Club.swimming)
						{
							leaders[(int)Club.swimming] = m;
							Characters[m].isArmBand = true;
							break;
						}
					}
					for (int n = 20; n < CharacterObjects.Count; n++)
					{
						if (Characters[n].clubNo == (int)Club.game)
						{
							leaders[(int)Club.game] = n;
							Characters[n].isArmBand = true;
							break;
						}
					}
					for (int num2 = 20; num2 < CharacterObjects.Count; num2++)
					{
						if (Characters[num2].clubNo == (int)Club.karate)
						{
							leaders[(int)Club.karate] = num2;
							Characters[num2].isArmBand = true;
							break;
						}
					}
					for (int num3 = 10; num3 < CharacterObjects.Count; num3++)
					{
						if (Characters[num3].clubNo == (int)Club.basket)
						{
							leaders[(int)Club.basket] = num3;
							Characters[num3].isArmBand = true;
							break;
						}
					}

					CharacterObjects[2].transform.rotation = Quaternion.Euler(0f, -100f, 0f);
					BGMmode = 0;
					playBGM(BgmClip);
					// Seeds Unity's random generator with the current millisecond (0 to 999), so
					// the fish placement below varies between runs.
					UnityEngine.Random.InitState(DateTime.Now.Millisecond);

					appTime = 0;

					Characters[15].urine = 85;
					Characters[16].hungry = 85;

					// A lockItem value of 0 shows the locked sprite and 1 shows the unlocked
					// sprite. Any other value leaves the sprite as it is. Environment.lockItem
					// must be at least as long as LockItems.
					for (int o = 0; o < LockItems.Length; o++)
					{
						if (Environment.lockItem[o] == 0)
						{
							this.LockItems[o].sprite = this.LockSprite;
						}
						if (Environment.lockItem[o] == 1)
						{
							this.LockItems[o].sprite = this.UnLockSprite;
						}
					}

					// The inclusive bounds create 6 tuna and 3 sharks, each at a random spot in a
					// fixed volume. Sharks use a narrower, higher Y band than tuna.
					for (int i = 0; i <= 5; i++)
					{
						GameObject fish = UnityEngine.Object.Instantiate(Resources.Load("foods/Tuna"), Vector3.zero, Quaternion.identity) as GameObject;
						fish.name = fish.name.Replace("(Clone)", string.Empty);
						fish.transform.position = new Vector3(UnityEngine.Random.Range(-200f, 50f), UnityEngine.Random.Range(-2.5f, -1.2f), UnityEngine.Random.Range(-267f, -478f));
					}
					for (int i = 0; i <= 2; i++)
					{
						GameObject fish = UnityEngine.Object.Instantiate(Resources.Load("foods/Shark"), Vector3.zero, Quaternion.identity) as GameObject;
						fish.name = fish.name.Replace("(Clone)", string.Empty);
						fish.transform.position = new Vector3(UnityEngine.Random.Range(-200f, 50f), UnityEngine.Random.Range(-1.3f, -0.9f), UnityEngine.Random.Range(-267f, -478f));
					}

					string letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
					// An id of two characters or fewer is replaced with three characters drawn
					// from the 62-symbol set. Random.Range with int arguments excludes its upper
					// bound, so indices run from 0 to 61, giving 62^3 = 238,328 possible ids. The
					// new id is saved straight away through envSave.
					if (Environment.uniqueStr.Length <=2)
					{
						Environment.uniqueStr = letters.Substring(UnityEngine.Random.Range(0, letters.Length), 1) + letters.Substring(UnityEngine.Random.Range(0, letters.Length), 1) + letters.Substring(UnityEngine.Random.Range(0, letters.Length), 1);
						envSave();
					}


					// Setting this flag ends loading. From the next frame on, Update skips this
					// whole block.
					loadComplete = true;
				}
				return;
			}
			if (pause)
			{
				return;
			}
			if (inAttack)
			{
				// attackTimer is only advanced here. inAttack clears once attackTimer passes 1.3
				// seconds.
				attackTimer += Time.deltaTime;
				if (attackTimer > 1.3f)
				{
					inAttack = false;
				}
			}
			if (paintTimer >= 0f)
			{
				paintTimer -= Time.deltaTime;
			}
			this.frameCount++;
			// Runs once per real second. nextTime was set one second ahead at the previous reset,
			// so the divisor is the real time elapsed since that reset. For example, 61 frames
			// with realtime 0.02 past nextTime gives 61 / 1.02 ≈ 59.8 fps. The status text refresh
			// and checkAfterSchool share this one-second tick.
			if (Time.realtimeSinceStartup >= this.nextTime)
			{
				this.fpsText.text = string.Format("{0:f1}fps", (float)this.frameCount / (Time.realtimeSinceStartup - this.nextTime + 1f));
				this.frameCount = 0;
				this.nextTime = Time.realtimeSinceStartup + 1f;
				this.updateStatusText();
				checkAfterSchool();
			}
			if (isTopMenu)
			{
				// On the top menu, button A sends click (1,1) and button B sends click (1,12).
				// Either one ends the frame.
				if (buttonA())
				{
					onButtonClick(1, 1);
					return;
				}
				if (this.buttonB())
				{
					onButtonClick(1, 12);
					return;
				}
			}
			if (CharacterObjects == null)
			{
				return;
			}
			if (StatusText == null)
			{
				return;
			}
			if (!isTopMenu && !pause)
			{
				// appTime counts down only while it is at least 0. AdUpdate sets it to -10 once an
				// ad is shown, which halts the countdown and makes later AdUpdate calls return
				// early. Trace: appTime starts at 0 after loading, the first in-game frame takes
				// it below 0, and AdUpdate shows the ad.
				if (isAdOK && appTime >= 0)
				{
					appTime -= Time.deltaTime;
				}

				if (isAdOK && appTime <= 0)
				{
					AdUpdate();
				}
				if (Environment.greenTimer > 0)
				{
					Environment.greenTimer -= Time.deltaTime;
				}

				if (Environment.greenTimer > 0f)
				{
					// The cast applies to greenTimer before the division by 60. For 125.7 this
					// gives 125 / 60 = 2, shown as "Boost 2min". For 45.3 the minute count is 0,
					// so the seconds are shown rounded, as "Boost 45".
					int min = (int)Environment.greenTimer / 60;
					if (English)
					{
						if (min >= 1)
						{
							GreenTimerText.text = "Boost " + min.ToString("0") + "min";
						}
						else
						{
							GreenTimerText.text = "Boost " + Environment.greenTimer.ToString("0");
						}
					}
					else
					{
						if (min >= 1)
						{
							GreenTimerText.text = "Boost " + min.ToString("0") + "分";
						}
						else
						{
							GreenTimerText.text = "Boost " + Environment.greenTimer.ToString("0");
						}
					}
				}
				else
				{
					GreenTimerText.text = string.Empty;
				}
			}

			// While state is 11, datetime gains an extra 0.6 × speed3 × speed4 per second on top
			// of the main rate below.
			if (state == 11)
			{
				datetime = this.datetime + Time.deltaTime * 0.6f * speed3 * speed4 * 1f;
			}

			// With speed3 = speed4 = 1, datetime rises 25 units per second during timeSchedule 0
			// and 9, and 10 per second otherwise. At that rate, the 3600 units from 25200 to 28800
			// take 360 seconds.
			if (timeSchedule == 9 || timeSchedule == 0)
			{
				datetime = this.datetime + Time.deltaTime * 10f * speed3 * speed4 * 2.5f;
			}
			else
			{
				datetime = this.datetime + Time.deltaTime * 10f * speed3 * speed4;
			}
			// Order matters in this chain. Within each timeSchedule value, the higher threshold is
			// tested first, so crossing it advances the schedule instead of repeating the lower
			// action. Between thresholds, FreeTime or lunchTime is called every frame, and
			// FreeTime returns at once while state is 14. The first branch jumps any schedule from
			// 1 to 7 straight to 9 and returns, which skips the debug text for that frame.
			if (datetime >= 64800 && timeSchedule >= 1 && timeSchedule < 8)
			{
				timeSchedule = 9;
				updateStatusText();
				AfterSchool();
				return;
			}
			else if (datetime < 25200 && timeSchedule == 9)
			{
				timeSchedule = 0;
				updateStatusText();
			}
			else if (datetime >= 64800 && timeSchedule == 8)
			{
				timeSchedule = 9;
				updateStatusText();
				AfterSchool();
			}
			else if (datetime >= 52200 && timeSchedule == 7)
			{
				// Update moves timeSchedule to 8 here even when ClubTime returns early because of
				// its state checks.
				this.timeSchedule = 8f;
				this.updateStatusText();
				this.ClubTime();
			}
			else if (datetime >= 50400 && timeSchedule == 6)
			{
				this.timeSchedule = 7f;
				this.updateStatusText();
				this.GotoClassRoom();
			}
			else if (datetime >= 48600 && timeSchedule == 6)
			{
				updateStatusText();
				FreeTime();
			}
			else if (datetime >= 46800 && timeSchedule == 5)
			{
				this.timeSchedule = 6f;
				this.updateStatusText();
				this.GotoClassRoom();
			}
			else if (datetime >= 41400 && timeSchedule == 5)
			{
				updateStatusText();
				lunchTime();
			}
			else if (datetime >= 39600 && timeSchedule == 4)
			{
				this.timeSchedule = 5f;
				this.updateStatusText();
				this.GotoClassRoom();
			}
			else if (datetime >= 37800 && timeSchedule == 4)
			{
				updateStatusText();
				FreeTime();
			}
			else if (datetime >= 36000 && timeSchedule == 3)
			{
				this.timeSchedule = 4f;
				this.updateStatusText();
				this.GotoClassRoom();
			}
			else if (datetime >= 34200 && timeSchedule == 3)
			{
				updateStatusText();
				FreeTime();
			}
			else if (datetime >= 32400 && timeSchedule == 2)
			{
				this.timeSchedule = 3f;
				this.updateStatusText();
				this.GotoClassRoom();
			}
			else if (datetime >= 30600 && timeSchedule == 2)
			{
				updateStatusText();
				FreeTime();
			}
			else if (datetime >= 28800 && timeSchedule == 1)
			{
				this.timeSchedule = 2f;
				this.updateStatusText();
				this.GotoClassRoom();
			}
			else if (datetime >= 25200 && timeSchedule == 0)
			{
				// GotoSchool resets timeSchedule to 0 and datetime to 25200. On the next frame
				// this branch fires again, sets timeSchedule to 1, and GotoSchool then returns
				// because state is already 12.
				this.timeSchedule = 1f;
				this.updateStatusText();
				this.GotoSchool();
			}
			// Debug overlay: member counts for each club, counting non-null characters only,
			// followed by each character's cosNo.
			if (isDebug)
			{
				string text = string.Empty;
				int members = 0;
				for (int q = 0; q < CharacterObjects.Count; q++)
				{
					if (CharacterObjects[q] && Characters[q].clubNo == (int)Club.tennis)
					{
						members++;
					}
				}
				text = string.Concat(new string[]
				{
					text,
					"tennis=",
					members.ToString()
				});
				members = 0;
				for (int r = 0; r < CharacterObjects.Count; r++)
				{
					if (CharacterObjects[r] && Characters[r].clubNo == (int)Club.swimming)
					{
						members++;
					}
				}
				text = string.Concat(new string[]
				{
					text,
					"swim=",
					members.ToString()
				});
				members = 0;
				for (int s = 0; s < CharacterObjects.Count; s++)
				{
					if (CharacterObjects[s] && Characters[s].clubNo == (int)Club.game)
					{
						members++;
					}
				}
				text = string.Concat(new string[]
				{
					text,
					"game=",
					members.ToString()
				});
				members = 0;
				for (int t = 0; t < CharacterObjects.Count; t++)
				{
					if (CharacterObjects[t] && Characters[t].clubNo == (int)Club.karate)
					{
						members++;
					}
				}
				text = string.Concat(new string[]
				{
					text,
					"karate=",
					members.ToString()
				});
				members = 0;
				for (int u = 0; u < CharacterObjects.Count; u++)
				{
					if (CharacterObjects[u] && Characters[u].clubNo == (int)Club.basket)
					{
						members++;
					}
				}
				text = string.Concat(new string[]
				{
					text,
					"baske=",
					members.ToString()
				});
				members = 0;
				for (int v = 0; v < CharacterObjects.Count; v++)
				{
					if (CharacterObjects[v] && Characters[v].clubNo == (int)Club.none)
					{
						members++;
					}
				}
				text = string.Concat(new string[]
				{
					text,
					"noclub=",
					members.ToString()
				});
				text += "\n";
				for (int w = 0; w < CharacterObjects.Count; w++)
				{
					if (!(CharacterObjects[w] == null))
					{
						text = string.Concat(new object[]
						{
							text,
							" #",
							w,
							":cosNo=",
							Characters[w].cosNo
						});
						// Line breaks follow the index, not the number of entries printed. Skipped
						// null entries therefore make some rows shorter than four.
						if (w % 4 == 3)
						{
							text += "\n";
						}
					}
				}
				// The local string shadows the text field, which is why the UI component is
				// reached through this.text.
				this.text.text = text;
			}
		}

		/// <summary>
		/// On non-iOS builds, stops the three network coroutines and destroys every ghost body,
		/// name and name outline. Each of the three ghost arrays must hold at least
		/// Environment.ghostMax entries.
		/// </summary>
		private void chatOff()
		{
			if (iOS)
			{
				return;
			}
			base.StopCoroutine(this.cmdRoutine);
			base.StopCoroutine(this.chatRoutine);
			base.StopCoroutine(this.ghostRoutine);
			int i = 0;
			while (i < Environment.ghostMax)
			{
				if (this.netGhost[i] != null)
				{
					UnityEngine.Object.Destroy(this.netGhost[i]);
				}
				if (this.netGhostName[i] != null)
				{
					UnityEngine.Object.Destroy(this.netGhostName[i]);
				}
				if (this.netGhostNameOutline[i] != null)
				{
					UnityEngine.Object.Destroy(this.netGhostNameOutline[i]);
				}
				i++;
			}
		}


		/// <summary>
		/// Shows at most one ad per countdown. Setting appTime to -10 before ShowAd makes every
		/// later call return at the first check.
		/// </summary>
		private void AdUpdate()
		{
			if (appTime == -10)
			{
				return;
			}
			if (isAdOK && !isTopMenu && appTime <= 0)
			{
				appTime = -10;
				AdsController.ShowAd();
			}
		}

		/// <summary>
		/// Sends every living, present type 45 character into state 4 with murderNo 2 and goalNo 2,
		/// clears goal, and recomputes it. Characters already in state 4 are left alone, so calling
		/// this again does not repeat the talk text.
		/// </summary>
		public void setSakuraAttack()
		{
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (!Characters[i].isDead)
					{
						if (!Characters[i].isExit)
						{
							if (Characters[i].type == 45)
							{
								if (Characters[i].state != 4)
								{
									Characters[i].murderNo = 2;
									Characters[i].state = 4;
									Characters[i].goal = null;
									Characters[i].goalNo = 2;
									Characters[i].newGoal();
									if (English)
									{
										Characters[i].showTalkText("We attack the target");
									}
									else
									{
										Characters[i].showTalkText("ターゲット攻撃中");
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds v to reputation[no2] for every living, non-null character of type below 40 other
		/// than no2 itself. The total is then shown over no2. For example, 30 eligible characters
		/// and v = 0.5 show "+15eval" in white. A zero total shows nothing.
		/// </summary>
		public void setAllReputation(int no2, float v)
		{
			if (no2 >= Characters[0].reputation.Length)
			{
				return;
			}
			float total = 0f;
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (i != no2)
					{
						if (Characters[i].type < 40)
						{
							if (!Characters[i].isDead)
							{
								Characters[i].reputation[no2] += v;
								total += v;
							}
						}
					}
				}
			}
			if (total > 0f)
			{
				Characters[no2].pointText("+" + string.Format("{0:f0}", total) + "eval", Color.white);
			}
			if (total < 0f)
			{
				Characters[no2].pointText(string.Format("{0:f0}", total) + "eval", Color.red);
			}
		}

		/// <summary>
		/// Chooses the goal object from the global state and the character's role, then passes both
		/// to newGoal0. In state 11, a teacher's chair is picked by their offset from
		/// TeacherStartNo. Offset 8 goes to the nurse waypoint. Offset 6, offsets above 8, and any
		/// state not handled here leave goal null.
		/// </summary>
		public void setMyState(int no)
		{
			GameObject goal = null;
			if (state == 12)
			{
				goal = getMyDesk(no);
			}
			else if (state == 13)
			{
				goal = home[no];
			}
			else if (state == 16 && Characters[no].type != 2)
			{
				goal = GameObject.Find("/School/shop2");
			}
			else if (state == 16 && Characters[no].type == 2)
			{
				goal = GameObject.Find("/School/shopChair");
			}
			else if (state == 11)
			{
				if (Characters[no].type == 2)
				{
					goal = GameObject.Find("/School/shopChair");
				}
				else if (no < TeacherStartNo)
				{
					goal = getMyDesk(no);
				}
				else
				{
					if (no == TeacherStartNo)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair");
					}
					if (no == TeacherStartNo + 1)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (1)");
					}
					if (no == TeacherStartNo + 2)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (2)");
					}
					if (no == TeacherStartNo + 3)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (3)");
					}
					if (no == TeacherStartNo + 4)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (4)");
					}
					if (no == TeacherStartNo + 5)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (5)");
					}
					if (no == TeacherStartNo + 7)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (6)");
					}
					if (no == TeacherStartNo + 8)
					{
						goal = GameObject.Find("/WayPoint/nurse");
					}
				}
			}
			CharacterObjects[no].GetComponent<Character>().newGoal0(this.state, goal);
		}

		/// <summary>
		/// Starts the day: resets the study flags, snaps timeSchedule to 0 and datetime to 25200,
		/// sets state 12, and restores and resets every character of type below 40 before sending
		/// it toward goal 7.
		/// </summary>
		private void GotoSchool()
		{
			if (state == 12)
			{
				return;
			}
			startStudy[0] = false;
			startStudy[1] = false;
			startStudy[2] = false;
			startStudy[3] = false;
			startStudy[4] = false;
			startStudy[5] = false;
			timeSchedule = 0;
			datetime = 25200;
			state = 12;

			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					Character component = CharacterObjects[i].GetComponent<Character>();
					if (component.type < 40)
					{
						// Exited characters are made visible again, and their ragdoll is restored
						// when the physics body is non-kinematic. This step does not revive dead
						// ones.
						if (Characters[i].isExit) //退出中はリスポーンさせる
						{
							Characters[i].isExit = false;
							if (Characters[i].PhysicsBody && !Characters[i].PhysicsBody.isKinematic)
							{
								Characters[i].restoreRagDoll(i, true, true);
							}
							if (Characters[i].anim && !Characters[i].anim.enabled)
							{
								Characters[i].anim.enabled = true;
							}
							if (Characters[i].skinRender && !Characters[i].skinRender.enabled)
							{
								Characters[i].skinRender.enabled = true;
							}
							if (Characters[i].myHair && !Characters[i].myHair.enabled)
							{
								Characters[i].myHair.enabled = true;
							}
							if (Characters[i].myHair2 && !Characters[i].myHair2.enabled)
							{
								Characters[i].myHair2.enabled = true;
							}
							if (Characters[i].myMegane && !Characters[i].myMegane.enabled)
							{
								Characters[i].myMegane.enabled = true;
							}
							if (Characters[i].Baloon && !Characters[i].Baloon.active)
							{
								Characters[i].Baloon.SetActive(true);
							}
							if (Characters[i].isArmBand && Characters[i].armBand && !Characters[i].armBand.enabled)
							{
								Characters[i].armBand.enabled = true;
							}
						}
						// Turns type 51 characters back into roles 1 to 4 by their index, matching
						// the spawn order used during loading.
						if (i >= TeacherStartNo && i < TeacherStartNo + classMax && component.type == 51)
						{
							component.type = 1;
						}
						if (i == TeacherStartNo + classMax && component.type == 51)
						{
							component.type = 2;
						}
						if (i == TeacherStartNo + classMax + 1 && component.type == 51)
						{
							component.type = 3;
						}
						if (i == TeacherStartNo + classMax + 2 && component.type == 51)
						{
							component.type = 4;
						}
						if (component.type <= 4)
						{
							component.shoes = 0;
						}
						// Dead staff of types 1 to 4 are revived and placed at Spawn or Spawn2,
						// each with a 5000/10000 chance. Dead students stay dead.
						if (component.type >= 1 && component.type <= 4 && component.isDead)
						{
							component.restoreRagDoll(i, true, true);
							setupHair(i, Characters[i].hairNo, Characters[i].rev, Characters[i].hairColor, Characters[i].eyeColor, Characters[i].megane, Characters[i].cosNo);
							if (UnityEngine.Random.Range(0, 10000) < 5000)
							{
								component.transform.position = Spawn.transform.position;
							}
							else
							{
								component.transform.position = Spawn2.transform.position;
							}
							component.transform.rotation = Quaternion.identity;
							component.agent.enabled = true;
							component.agent.updatePosition = true;
							component.agent.updateRotation = true;
							component.isDead = false;
							component.isExit = false;
							component.anim.enabled = true;
							component.isGoal = false;
							component.isGoal2 = false;
							component.state = 0;
						}

						component.isCrouch = false;
						component.freeze = false;
						component.sleep = false;
						component.wait = false;
						costumeEyeChange(i, component.cosNo, component.eyeColor, 0); //目とメガネ元

						if (component.skinRender)
						{
							component.skinRender.enabled = true;
						}
						if (component.myHair)
						{
							component.myHair.enabled = true;
						}
						if (component.myHair2)
						{
							component.myHair2.enabled = true;
						}
						if (component.myMegane)
						{
							component.myMegane.enabled = true;
						}
						if (component.anim)
						{
							component.anim.SetFloat("speed", 0f);
							component.anim.SetBool("SitDown", false);
							component.anim.SetBool("Crouch", false);
							component.anim.SetBool("APPREHENDED", false);
						}
						component.power = 100;
						component.hp = component.hpMax;

						// Gives each character a floor of 1000 money. Characters who already have
						// more keep their amount.
						if (component.money < 1000)
						{
							component.money = 1000;
						}

						component.newGoal0(7);

					}
				}
			}
		}

		/// <summary>
		/// Starts a free period as state 14. It returns if state is already 14 or is 0, so the
		/// per-frame calls from Update do nothing after the first.
		/// </summary>
		private void FreeTime()
		{
			if (this.state == 14)
			{
				return;
			}
			if (this.state == 0)
			{
				return;
			}
			startStudy[0] = false;
			startStudy[1] = false;
			startStudy[2] = false;
			startStudy[3] = false;
			startStudy[4] = false;
			startStudy[5] = false;
			this.state = 14;
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (Characters[i].type < 40)
					{
						// A non-auto player within 2 units of their own desk earns +5 inteligence
						// and mission 1, plus mission 24 once inteli reaches 100. Because this is
						// an else-if chain, the player earning the reward skips the other
						// branches.
						if (Auto == false && i == playerNo && Vector3.Distance(CharacterObjects[i].transform.position, getMyDesk(i).transform.position) <= 2f)
						{
							Characters[i].pointText("+5 inteligence", Color.white);
							Characters[i].inteli += 5f;
							SetMissionComplete(1);
							if (Characters[i].inteli >= 100)
							{
								SetMissionComplete(24);
							}
						}
						else if (Characters[i].type == 0 && Characters[i].taikuNo != 0)
						{
							Characters[i].taikuNo = 0;
							Characters[i].newGoal0(0);
						}
						else if (Characters[i].state == 11 && Characters[i].type >= 0 && Characters[i].type <= 4)
						{
							Characters[i].newGoal0(this.state);
						}

					}
				}
			}
		}

		/// <summary>
		/// Starts club time. It returns for any of several states, otherwise rings the bell, snaps
		/// timeSchedule to 8 and datetime to 52200, and sets state 15.
		/// </summary>
		private void ClubTime()
		{
			if (this.state == 0)
			{
				return;
			}
			if (this.state == 9)
			{
				return;
			}
			if (this.state == 10)
			{
				return;
			}
			if (this.state == 23)
			{
				return;
			}
			if (this.state == 25)
			{
				return;
			}
			if (this.state == 29)
			{
				return;
			}
			if (this.state == 15)
			{
				return;
			}
			startStudy[0] = false;
			startStudy[1] = false;
			startStudy[2] = false;
			startStudy[3] = false;
			startStudy[4] = false;
			startStudy[5] = false;
			playSound(BellSound);
			timeSchedule = 8;
			datetime = 52200;
			state = 15;
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (Characters[i].type < 40)
					{
						// Characters in states 1, 3 or 4 are not redirected here. The same rule
						// appears in physicalMeasure, AllSchoolMeetings and GotoClassRoom.
						if (Characters[i].state != 4)
						{
							if (Characters[i].state != 3)
							{
								if (Characters[i].state != 1)
								{
									if (Auto == false && i == playerNo && Vector3.Distance(CharacterObjects[i].transform.position, getMyDesk(i).transform.position) <= 2f)
									{
										Characters[i].pointText("+5 inteligence", Color.white);
										Characters[i].inteli += 5f;
									}
									else if (Characters[i].type >= 0 && Characters[i].type <= 4)
									{
										Characters[i].newGoal0(state);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Announces the PE lesson through character 2. It sends the chosen class's students to
		/// goal 5 with the given taikuNo and its teacher to goal 0. taikuNo 3 has no label and
		/// gives an empty name.
		/// </summary>
		private void TaikuClass(int classNo, int taikuNo)
		{
			string text = string.Empty;
			if (English)
			{
				if (taikuNo == 1)
				{
					text = "tennis";
				}
				if (taikuNo == 2)
				{
					text = "swimming";
				}
				if (taikuNo == 4)
				{
					text = "karate";
				}
				if (taikuNo == 5)
				{
					text = "baske";
				}
			}
			else
			{
				if (taikuNo == 1)
				{
					text = "テニス";
				}
				if (taikuNo == 2)
				{
					text = "水泳";
				}
				if (taikuNo == 4)
				{
					text = "空手";
				}
				if (taikuNo == 5)
				{
					text = "バスケット";
				}
			}

			if (English)
			{
				Characters[2].showMessage("Class#" + (classNo + 1) + ": next is " + text);
			}
			else
			{
				Characters[2].showMessage((classNo + 1) + "組は" + text + "の授業です");
			}
			startStudy[classNo] = false;
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (Characters[i].type < 40)
					{
						if (Characters[i].type == 0)
						{
							// getMyClassNo is compared with classNo + 1 because classNo counts
							// from 0.
							if (classNo + 1 == getMyClassNo(i))
							{
								if (Characters[i].state != 5)
								{
									Characters[i].taikuNo = taikuNo;
									Characters[i].newGoal0(5);
								}
							}
						}
						if (Characters[i].type == 1)
						{
							if (classNo + 1 == getMyClassNo(i))
							{
								if (Characters[i].state != 0)
								{
									Characters[i].newGoal0(0);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets state 31 and sends students (type 0) and type 4 characters whose sex is not 1
		/// toward that state.
		/// </summary>
		private void physicalMeasure()
		{
			if (this.state == 31)
			{
				return;
			}
			if (English)
			{
				Characters[2].showMessage("Physical measurement");
			}
			else
			{
				Characters[2].showMessage("これより身体測定が行われます");
			}
			startStudy[0] = false;
			startStudy[1] = false;
			startStudy[2] = false;
			startStudy[3] = false;
			startStudy[4] = false;
			startStudy[5] = false;
			playSound(BellSound);
			state = 31;
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (Characters[i].type == 0 || Characters[i].type == 4)
					{
						if (Characters[i].sex != 1)
						{
							if (Characters[i].state != 4)
							{
								if (Characters[i].state != 3)
								{
									if (Characters[i].state != 1)
									{
										Characters[i].newGoal0(this.state);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets state 30 and sends every character of type below 40 except type 2 toward that
		/// state.
		/// </summary>
		private void AllSchoolMeetings()
		{
			if (state == 30)
			{
				return;
			}
			if (English)
			{
				Characters[2].showMessage("All School Meetings");
			}
			else
			{
				Characters[2].showMessage("これより全校集会が行われます");
			}
			startStudy[0] = false;
			startStudy[1] = false;
			startStudy[2] = false;
			startStudy[3] = false;
			startStudy[4] = false;
			startStudy[5] = false;
			playSound(BellSound);
			state = 30;
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (Characters[i].type < 40)
					{
						if (Characters[i].type != 2)
						{
							if (Characters[i].state != 4)
							{
								if (Characters[i].state != 3)
								{
									if (Characters[i].state != 1)
									{
										Characters[i].newGoal0(this.state);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts a lesson period unless a measurement, meeting or lesson is already running. The
		/// caller has already advanced timeSchedule by this point, whether or not this method
		/// returns early.
		/// </summary>
		private void GotoClassRoom()
		{
			if (this.state == 31)
			{
				return;
			}
			if (this.state == 30)
			{
				return;
			}
			if (this.state == 11)
			{
				return;
			}
			// timeSchedule 3 turns into a school meeting with chance 2000/10000 (20%).
			// timeSchedule 4 turns into a physical measurement with chance 1500/10000 (15%).
			if (this.timeSchedule == 3f && UnityEngine.Random.Range(0, 10000) < 2000)
			{
				this.AllSchoolMeetings();
				return;
			}
			if (this.timeSchedule == 4f && UnityEngine.Random.Range(0, 10000) < 1500)
			{
				this.physicalMeasure();
				return;
			}
			startStudy[0] = false;
			startStudy[1] = false;
			startStudy[2] = false;
			startStudy[3] = false;
			startStudy[4] = false;
			startStudy[5] = false;
			playSound(BellSound);
			// classNo is 0 to 5 and taikuNo is 1 to 5, since the upper bounds are exclusive.
			// Mapping 3 to 2 gives swimming a 2/5 chance and tennis, karate and basket 1/5 each.
			int classNo = UnityEngine.Random.Range(0, 6);
			int taikuNo = UnityEngine.Random.Range(1, 6);
			if (taikuNo == 3)
			{
				taikuNo = 2;
			}
			if (taikuNo >= 6)
			{
				taikuNo = 5;
			}
			if (classNo >= 6)
			{
				classNo = 5;
			}
			// TaikuClass runs before state becomes 11. It sends the chosen class and its teacher
			// to PE, and the loop below skips them so they keep those goals.
			this.TaikuClass(classNo, taikuNo);
			this.state = 11;
			for (int i = 0; i < CharacterObjects.Count; i++)
			{
				if (!(CharacterObjects[i] == null))
				{
					if (Characters[i].type < 40)
					{
						if (Characters[i].state != 3)
						{
							if (Characters[i].state != 4)
							{
								if (Characters[i].state != 1)
								{
									if (Characters[i].type == 0 && classNo + 1 == this.getMyClassNo(i))
									{
										continue;
									}
									if (Characters[i].type == 1 && classNo + 1 == this.getMyClassNo(i))
									{
										continue;
									}
									// Everyone else drops any PE number and heads to their own
									// desk under state 11.
									Characters[i].taikuNo = 0;
										Characters[i].newGoal0(this.state, this.getMyDesk(i));
								}
							}
						}
					}
				}
			}
		}
	}
}
