/*
 * Sets up, saves and restores per-character state held in the shared lists Main.Characters and
 * Main.CharacterObjects, which the code reads as parallel lists by index. setCharaStatus walks
 * every non-null object and, by type and index, assigns sex, looks, costume, club, height, needs,
 * money and a start position. It also records the shop and nurse indices and adds a classroom
 * chair to studentChair for each type-0 character whose chair is found. copyChcc2user writes the
 * player's appearance and the per-index state of the first maxPlayer slots into a PlayerData
 * record. copyUser2chcc reads that record back, swapping the slot 2 model if needed, then ragdolls
 * or respawns each character, with loadComplete false until it finishes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		/// <summary>
		/// Fills in starting stats for every character slot whose GameObject exists; null slots are
		/// skipped entirely, so they get no chair, index record or stats. Branches are chosen by
		/// character.type first and then by index, and several fixed indices (3, 7, 14 and so on)
		/// get hand-picked looks instead of random ones.
		/// </summary>
		private void setCharaStatus()
		{
			for (int i = 0; i < Main.CharacterObjects.Count; i++)
			{
				if (Main.CharacterObjects[i] != null)
				{
					// Character is a component class, so this local points at the same object as
					// Main.Characters[i]; later reads of character.height therefore see the height
					// assigned a few lines earlier in the same branch.
					Character character = Main.Characters[i];
					if (character.type == 2)
					{
						// If several characters share type 2 or type 4, the highest index wins,
						// because the loop overwrites these fields in order.
						Main.shopperNo = i;
					}
					if (character.type == 4)
					{
						Main.nurseNo = i;
					}
					// Sex defaults to 0 and only the listed indices get 1; branches below may
					// overwrite it again, such as the player slot copying it from Environment and
					// index 3 forcing 0.
					Main.Characters[i].sex = 0;
					if (i == 7 || i == 14 || i == 22 || i == 30 || i == 45 || i == 34 || i == 36 || i == 40)
					{
						Main.Characters[i].sex = 1;
					}
					// The renderer is looked up by child-object name, so it must run before
					// anything else reads skinRender; it is skipped for index 2 and for types of
					// 45 and above, other than the isGirl3 type.
					if (Main.Characters[i].type == (int)CType.isGirl3)
					{
						Main.Characters[i].skinRender = this.FindDeep(Main.CharacterObjects[i].gameObject, "U_Char").GetComponent<SkinnedMeshRenderer>();
					}
					else if (Main.Characters[i].type < 45 && i != 2)
					{
						if (Main.Characters[i].sex == 1)
						{
							Main.Characters[i].skinRender = this.FindDeep(Main.CharacterObjects[i].gameObject, "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
						}
						else if (Main.Characters[i].model <= 1)
						{
							// Only models 0 and 1 are searched for this mesh name; for higher
							// model numbers on sex 0, skinRender is left unchanged here.
							Main.Characters[i].skinRender = this.FindDeep(Main.CharacterObjects[i].gameObject, "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
						}
					}
					if (character.type == 0)
					{
						// The player slot takes its whole appearance and club from Environment,
						// and unlike other type-0 slots it is not moved or rescaled here.
						if (i == this.playerNo)
						{
							Main.Characters[this.playerNo].cosNo = this.Environment.cosNo;
							Main.Characters[this.playerNo].sex = this.Environment.sex;
							Main.Characters[this.playerNo].rev = this.Environment.rev;
							Main.Characters[this.playerNo].hairNo = this.Environment.hairNo;
							Main.Characters[this.playerNo].megane = this.Environment.megane;
							Main.Characters[this.playerNo].eyeColor = this.Environment.eyeColor;
							Main.Characters[this.playerNo].hairColor = this.Environment.hairColor;
							Main.Characters[this.playerNo].clubNo = this.Environment.clubNo;
							Main.Characters[this.playerNo].height = 1f;
						}
						else if (i == 3)
						{
							Main.Characters[i].sex = 0;
							// Index 3 has a fixed look passed straight to setupHair, with
							// arguments in the order hairNo, rev, hairColor, eyeColor, megane,
							// cosNo, matching the fields set next.
							this.setupHair(i, 4, true, 2, 2, 0, 10);
							Main.Characters[i].hairNo = 4;
							Main.Characters[i].rev = true;
							Main.Characters[i].hairColor = 2;
							Main.Characters[i].megane = 0;
							Main.Characters[i].eyeColor = 2;
							Main.Characters[i].cosNo = 10;
							Main.Characters[i].height = 1f;
							Main.CharacterObjects[i].transform.localScale = new Vector3(character.height, character.height, character.height) * 1f;
							Main.Characters[i].clubNo = 0;
							Main.CharacterObjects[i].transform.position = this.points[16].transform.position;
						}
						else if (Main.Characters[i].sex == 1)
						{
							int hairNo = 0;
							int hairColor = 0;
							int eyeColor = UnityEngine.Random.Range(0, 5);
							bool rev = false;
							int megane = 0;
							// Two independent 10% rolls: the second one, when it hits, overwrites
							// the first, so megane ends up 2 about 10% of the time, 1 about 9% and
							// 0 about 81%.
							if (UnityEngine.Random.Range(0, 10000) < 1000)
							{
								megane = 1;
							}
							if (UnityEngine.Random.Range(0, 10000) < 1000)
							{
								megane = 2;
							}
							int cosNo = 0;
							int clubNo = 0;
							// Each sex-1 index gets a fixed hair colour, glasses and club,
							// replacing the random glasses roll above; hairNo, rev and cosNo stay
							// 0 for all of them.
							if (i == 14)
							{
								hairColor = 0;
								eyeColor = 0;
								megane = 0;
								clubNo = 0;
							}
							if (i == 7)
							{
								hairColor = 1;
								megane = 1;
								clubNo = 2;
							}
							if (i == 22)
							{
								hairColor = 2;
								megane = 0;
								clubNo = 3;
							}
							if (i == 30)
							{
								hairColor = 3;
								megane = 0;
								clubNo = 0;
							}
							if (i == 45)
							{
								hairColor = 4;
								megane = 0;
								clubNo = 0;
							}
							if (i == 34)
							{
								hairColor = 1;
								megane = 2;
								clubNo = 0;
							}
							if (i == 36)
							{
								hairColor = 0;
								megane = 1;
								clubNo = 2;
							}
							if (i == 40)
							{
								hairColor = 4;
								megane = 1;
								clubNo = 0;
							}
							Main.Characters[i].hairNo = hairNo;
							Main.Characters[i].rev = rev;
							Main.Characters[i].hairColor = hairColor;
							Main.Characters[i].eyeColor = eyeColor;
							Main.Characters[i].megane = megane;
							Main.Characters[i].cosNo = cosNo;
							// Random.Range with float bounds can return either end, so the scale
							// factor lies in 1.0 to 1.05 inclusive.
							Main.Characters[i].height = UnityEngine.Random.Range(1f, 1.05f);
							Main.CharacterObjects[i].transform.localScale = new Vector3(character.height, character.height, character.height) * 1f;
							// A 50% roll picks one of two spawn points, then getStartPos adds an
							// offset to that base position.
							if (UnityEngine.Random.Range(0, 10000) < 5000)
							{
								Main.CharacterObjects[i].transform.position = this.Spawn.transform.position;
							}
							else
							{
								Main.CharacterObjects[i].transform.position = this.Spawn2.transform.position;
							}
							Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 4f);
							Main.Characters[i].clubNo = clubNo;
						}
						else
						{
							Main.Characters[i].sex = 0;
							// The integer Range excludes its upper bound, so the result is 2 to 6,
							// and 6 is then remapped to hair 14, giving hair 2, 3, 4, 5 or 14 with
							// equal odds.
							int hairNo2 = UnityEngine.Random.Range(2, 7);
							if (hairNo2 == 6)
							{
								hairNo2 = 14;
							}
							int hairColor2 = UnityEngine.Random.Range(0, 8);
							int eyeColor2 = UnityEngine.Random.Range(0, 6);
							bool rev2 = false;
							if (UnityEngine.Random.Range(0, 10000) < 3000)
							{
								rev2 = true;
							}
							int megane2 = 0;
							if (UnityEngine.Random.Range(0, 10000) < 1000)
							{
								megane2 = 1;
							}
							if (UnityEngine.Random.Range(0, 10000) < 1000)
							{
								megane2 = 2;
							}
							int cosNo2 = 1;
							// Later checks override earlier ones. For example, i=21 matches
							// i%20==1 and gets 14, i=4 matches i%4==0 and gets 10, i=7 keeps the
							// default 1, and i=5 (i%20==5) gets 19.
							if (i % 4 == 0)
							{
								cosNo2 = 10;
							}
							if (i % 4 == 2)
							{
								cosNo2 = 13;
							}
							if (i % 20 == 1)
							{
								cosNo2 = 14;
							}
							if (i % 20 == 3)
							{
								cosNo2 = 16;
							}
							if (i % 20 == 5)
							{
								cosNo2 = 19;
							}
							Main.Characters[i].hairNo = hairNo2;
							Main.Characters[i].rev = rev2;
							Main.Characters[i].hairColor = hairColor2;
							Main.Characters[i].eyeColor = eyeColor2;
							Main.Characters[i].megane = megane2;
							Main.Characters[i].cosNo = cosNo2;
							Main.Characters[i].height = UnityEngine.Random.Range(0.95f, 1.05f);
							Main.CharacterObjects[i].transform.localScale = new Vector3(character.height, character.height, character.height) * 1f;
							// Indices 0, 1 and 3 have fixed waypoints; index 3 is already handled
							// by its own branch above, so only 0 and 1 reach these cases here.
							if (i == 0)
							{
								Main.CharacterObjects[i].transform.position = this.points[9].transform.position;
							}
							else if (i == 1)
							{
								Main.CharacterObjects[i].transform.position = this.points[11].transform.position;
							}
							else if (i == 3)
							{
								Main.CharacterObjects[i].transform.position = this.points[16].transform.position;
							}
							else
							{
								if (UnityEngine.Random.Range(0, 10000) < 5000)
								{
									Main.CharacterObjects[i].transform.position = this.Spawn.transform.position;
								}
								else
								{
									Main.CharacterObjects[i].transform.position = this.Spawn2.transform.position;
								}
								Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 4f);
							}
							// The roll runs from 0 to 29999 in bands of 3000, so clubs 1 to 5 each
							// have a 10% chance and club 0 the remaining 50%. Club 3 forces
							// glasses on and club 4 forces them off, overriding the earlier roll.
							int clubRoll = UnityEngine.Random.Range(0, 30000);
							int clubNo2 = 0;
							if (clubRoll < 3000)
							{
								clubNo2 = 1;
							}
							else if (clubRoll < 6000)
							{
								clubNo2 = 2;
							}
							else if (clubRoll < 9000)
							{
								clubNo2 = 3;
								Main.Characters[i].megane = 1;
							}
							else if (clubRoll < 12000)
							{
								clubNo2 = 4;
								Main.Characters[i].megane = 0;
							}
							else if (clubRoll < 15000)
							{
								clubNo2 = 5;
							}
							Main.Characters[i].clubNo = clubNo2;
						}
						// Chair and room names come from the index split by classStudentMax. For
						// example, with a max of 20, i=23 gives "ClassRoom (1)/Chair (3)" and i=0
						// gives the plain "ClassRoom/Chair". Only found chairs are added, so
						// studentChair positions may not line up with character indices.
						string roomName = "ClassRoom";
						string chairName = "Chair";
						if (i % Main.classStudentMax >= 1)
						{
							string baseName = chairName;
							chairName = string.Concat(new object[]
							{
								baseName,
								" (",
								i % Main.classStudentMax,
								")"
							});
						}
						if (i / Main.classStudentMax >= 1)
						{
							string baseName = roomName;
							roomName = string.Concat(new object[]
							{
								baseName,
								" (",
								i / Main.classStudentMax,
								")"
							});
						}
						GameObject chair = GameObject.Find("/School/" + roomName + "/" + chairName);
						if (chair != null)
						{
							Main.studentChair.Add(chair);
						}
						else
						{
							UnityEngine.Debug.Log("studentChairAdd failed");
						}
						Main.Characters[i].hungry = UnityEngine.Random.Range(0f, 30f);
						Main.Characters[i].urine = UnityEngine.Random.Range(0f, 75f);
						Main.Characters[i].hp = UnityEngine.Random.Range(50f, 100f);
						// hpMax is set equal to the rolled hp, so each character starts at full
						// health.
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 1000;
					}
					else if (character.type >= 1 && character.type <= 2)
					{
						Main.Characters[i].sex = 0;
						Main.Characters[i].hairNo = 2;
						Main.Characters[i].rev = false;
						if (UnityEngine.Random.Range(0, 10000) < 3000)
						{
							Main.Characters[i].rev = true;
						}
						Main.Characters[i].hairColor = UnityEngine.Random.Range(2, 4);
						Main.Characters[i].eyeColor = UnityEngine.Random.Range(0, 5);
						Main.Characters[i].megane = UnityEngine.Random.Range(1, 3);
						Main.Characters[i].cosNo = 2;
						Main.Characters[i].height = 1.05f;
						Main.CharacterObjects[i].transform.localScale = new Vector3(character.height, character.height, character.height) * 1f;
						if (UnityEngine.Random.Range(0, 10000) < 5000)
						{
							Main.CharacterObjects[i].transform.position = this.Spawn.transform.position;
						}
						else
						{
							Main.CharacterObjects[i].transform.position = this.Spawn2.transform.position;
						}
						Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 4f);
						Main.Characters[i].clubNo = 0;
						Main.Characters[i].hungry = UnityEngine.Random.Range(0f, 30f);
						Main.Characters[i].urine = UnityEngine.Random.Range(0f, 75f);
						Main.Characters[i].hp = UnityEngine.Random.Range(50f, 100f);
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 2000;
					}
					else if (character.type == 3)
					{
						Main.Characters[i].sex = 0;
						Main.Characters[i].hairNo = 2;
						Main.Characters[i].rev = false;
						Main.Characters[i].hairColor = 0;
						Main.Characters[i].eyeColor = 0;
						Main.Characters[i].megane = 1;
						Main.Characters[i].cosNo = 2;
						Main.Characters[i].height = 1.05f;
						Main.CharacterObjects[i].transform.localScale = new Vector3(character.height, character.height, character.height) * 1f;
						Main.CharacterObjects[i].transform.position = this.Spawn.transform.position;
						Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 4f);
						Main.Characters[i].clubNo = 0;
						Main.Characters[i].hungry = 10f;
						Main.Characters[i].urine = 10f;
						Main.Characters[i].hp = 100f;
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 4000;
					}
					else if (character.type == 4)
					{
						Main.Characters[i].sex = 0;
						Main.Characters[i].hairNo = 2;
						Main.Characters[i].rev = false;
						Main.Characters[i].hairColor = 0;
						Main.Characters[i].eyeColor = 0;
						Main.Characters[i].megane = 1;
						Main.Characters[i].cosNo = 12;
						// Type 4 applies its fixed look through setupHair right away, unlike types
						// 1 to 3, which only store the fields here.
						this.setupHair(i, Main.Characters[i].hairNo, Main.Characters[i].rev, Main.Characters[i].hairColor, Main.Characters[i].eyeColor, Main.Characters[i].megane, Main.Characters[i].cosNo);
						Main.Characters[i].height = 1.05f;
						Main.CharacterObjects[i].transform.localScale = new Vector3(character.height, character.height, character.height) * 1f;
						Main.CharacterObjects[i].transform.position = this.Spawn.transform.position;
						Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 4f);
						Main.Characters[i].clubNo = 0;
						Main.Characters[i].hungry = 10f;
						Main.Characters[i].urine = 10f;
						Main.Characters[i].hp = 100f;
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 2000;
					}
					else if (character.type == (int)CType.isGirl3)
					{
						Main.Characters[i].sex = 1;
						Main.Characters[i].hungry = UnityEngine.Random.Range(0f, 30f);
						Main.Characters[i].urine = 0f;
						Main.Characters[i].hp = UnityEngine.Random.Range(50f, 100f);
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 300;
						// This type keeps its scene position, and gets an offset from getStartPos
						// with an argument of 8 instead of the 4 used for most others.
						Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 8f);
					}
					else if (character.type == 40 || character.type == 41)
					{
						Main.Characters[i].sex = 0;
						int hairNo3 = UnityEngine.Random.Range(2, 7);
						int hairColor3 = UnityEngine.Random.Range(0, 8);
						int eyeColor3 = UnityEngine.Random.Range(0, 6);
						bool rev3 = false;
						if (UnityEngine.Random.Range(0, 10000) < 3000)
						{
							rev3 = true;
						}
						int megane3 = 0;
						if (UnityEngine.Random.Range(0, 10000) < 1000)
						{
							megane3 = 1;
						}
						if (UnityEngine.Random.Range(0, 10000) < 1000)
						{
							megane3 = 2;
						}
						int cosNo3 = 7;
						this.setupHair(i, hairNo3, rev3, hairColor3, eyeColor3, megane3, cosNo3);
						Main.Characters[i].hairNo = hairNo3;
						Main.Characters[i].rev = rev3;
						Main.Characters[i].hairColor = hairColor3;
						Main.Characters[i].eyeColor = eyeColor3;
						Main.Characters[i].megane = megane3;
						Main.Characters[i].cosNo = cosNo3;
						Main.Characters[i].height = UnityEngine.Random.Range(1f, 1.05f);
						Main.Characters[i].hp = UnityEngine.Random.Range(50f, 100f);
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 1000;
						Main.Characters[i].hungry = UnityEngine.Random.Range(0f, 30f);
						Main.Characters[i].urine = UnityEngine.Random.Range(0f, 75f);
						Main.CharacterObjects[i].transform.localScale = new Vector3(character.height, character.height, character.height) * 1f;
						// The waypoint is found by path each time, so a missing "WayPoint/mob3"
						// object makes transform access throw here.
						Main.CharacterObjects[i].transform.position = GameObject.Find("WayPoint/mob3").transform.position;
						Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 0.5f);
					}
					else if (character.type == 45)
					{
						Main.Characters[i].sex = 0;
						Main.Characters[i].hp = UnityEngine.Random.Range(100f, 200f);
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 500;
						Main.Characters[i].hungry = UnityEngine.Random.Range(0f, 30f);
						Main.Characters[i].urine = UnityEngine.Random.Range(0f, 50f);
					}
					else if (character.type == 47)
					{
						Main.Characters[i].sex = 0;
						Main.Characters[i].hp = UnityEngine.Random.Range(50f, 100f);
						Main.Characters[i].hpMax = Main.Characters[i].hp;
						Main.Characters[i].money = 500;
						Main.Characters[i].hungry = UnityEngine.Random.Range(0f, 30f);
						Main.Characters[i].urine = UnityEngine.Random.Range(0f, 50f);
					}
					// Indices 4 to 7 start in their own room, found by trying the M, L and R name
					// variants in turn. This runs after the type branches, so it replaces whatever
					// start position they set. One of the three objects must exist with a OneRoom
					// component.
					if (i >= 4 && i <= 7)
					{
						GameObject oneRoomObject = GameObject.Find("/OneRooms/OneRoomM" + i.ToString());
						if (oneRoomObject == null)
						{
							oneRoomObject = GameObject.Find("/OneRooms/OneRoomL" + i.ToString());
						}
						if (oneRoomObject == null)
						{
							oneRoomObject = GameObject.Find("/OneRooms/OneRoomR" + i.ToString());
						}
						OneRoom room = oneRoomObject.GetComponent<OneRoom>();
						Main.CharacterObjects[i].transform.position = room.home.transform.position;
					}
				}
			}
		}

		/// <summary>
		/// Creates the PlayerData record on first use, then copies the player's appearance through
		/// playerNo. Only indices below maxPlayer are stored, which relies on the PlayerData arrays
		/// holding at least that many entries.
		/// </summary>
		public void copyChcc2user()
		{
			if (this.Player == null)
			{
				this.Player = new PlayerData();
			}
			this.Player.day = this.day;
			this.Player.ZombieSpawn = Main.ZombieSpawn;
			this.Player.noZombie = this.noZombie;
			this.Player.sex = Main.Characters[this.playerNo].sex;
			this.Player.hairNo = Main.Characters[this.playerNo].hairNo;
			this.Player.rev = Main.Characters[this.playerNo].rev;
			this.Player.hairColor = Main.Characters[this.playerNo].hairColor;
			this.Player.megane = Main.Characters[this.playerNo].megane;
			this.Player.eyeColor = Main.Characters[this.playerNo].eyeColor;
			this.Player.cosNo = Main.Characters[this.playerNo].cosNo;
			this.Player.clubNo = Main.Characters[this.playerNo].clubNo;
			this.Player.model = Main.Characters[this.playerNo].model;
			for (int i = 0; i < Main.CharacterObjects.Count; i++)
			{
				if (i >= maxPlayer)
				{
					break;
				}
				// Slots with no object or character, or with type 40 or above, get type -1 and
				// keep whatever other values the record already held.
				if (Main.CharacterObjects[i] == null || Main.Characters[i] == null || Main.Characters[i].type >= 40)
				{
					this.Player.type[i] = -1;
				}
				else
				{
					this.Player.isDead[i] = Main.Characters[i].isDead;
					this.Player.isExit[i] = Main.Characters[i].isExit;
					this.Player.money[i] = Main.Characters[i].money;
					this.Player.inteli[i] = Main.Characters[i].inteli;
					for (int j = 0; j < maxPlayer; j++)
					{
						// Reputation is stored as a flat row-major table; for example, with
						// maxPlayer at 10, character 3's opinion of 7 goes to slot 3*10+7 = 37.
						this.Player.reputation[i * maxPlayer + j] = Main.Characters[i].reputation[j];
					}
					this.Player.lover[i] = Main.Characters[i].lover;
				}
			}
		}

		/// <summary>
		/// Restores a saved session from Player, which must already be filled in, and marks the
		/// load in progress through loadComplete until the last line.
		/// </summary>
		public void copyUser2chcc()
		{
			this.loadComplete = false;
			this.day = this.Player.day;
			Main.ZombieSpawn = this.Player.ZombieSpawn;
			this.noZombie = this.Player.noZombie;
			// The slot 2 model is rebuilt only when the saved sex or model differs from
			// Environment. Position and rotation are captured before Destroy so the new instance
			// lands where the old one stood.
			if (this.Environment.sex != this.Player.sex || this.Environment.model != this.Player.model)
			{
				Vector3 position = Main.CharacterObjects[2].transform.position;
				Quaternion rotation = Main.CharacterObjects[2].transform.rotation;
				UnityEngine.Object.Destroy(Main.CharacterObjects[2].gameObject);
				// Sex 0 with model 0 to 3 maps to the two assigned prefabs or two Resources
				// assets; every other combination, including any sex-1 save, uses the male prefab.
				if (this.Player.sex == 0 && this.Player.model == 0)
				{
					Main.CharacterObjects[2] = UnityEngine.Object.Instantiate<GameObject>(this.PlayerPrefab, Vector3.zero, Quaternion.identity);
				}
				else if (this.Player.sex == 0 && this.Player.model == 1)
				{
					Main.CharacterObjects[2] = UnityEngine.Object.Instantiate<GameObject>(this.AltPlayerPrefab, Vector3.zero, Quaternion.identity);
				}
				else if (this.Player.sex == 0 && this.Player.model == 2)
				{
					Main.CharacterObjects[2] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Yandere/p_Naoko"), Vector3.zero, Quaternion.identity);
				}
				else if (this.Player.sex == 0 && this.Player.model == 3)
				{
					Main.CharacterObjects[2] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Yandere/p_Sakura"), Vector3.zero, Quaternion.identity);
				}
				else
				{
					Main.CharacterObjects[2] = UnityEngine.Object.Instantiate<GameObject>(this.MalePlayerPrefab, Vector3.zero, Quaternion.identity);
				}
				// Removes the "(Clone)" suffix Unity adds on Instantiate, so the name matches the
				// original object's name.
				Main.CharacterObjects[2].name = Main.CharacterObjects[2].name.Replace("(Clone)", string.Empty);
				Main.CharacterObjects[2].transform.position = position;
				Main.CharacterObjects[2].transform.rotation = rotation;
				// The Character entry must be replaced along with the object, because the old
				// component was destroyed with its GameObject.
				Main.Characters[2] = Main.CharacterObjects[2].GetComponent<Character>();
			}
			Main.Characters[2].CharNo = 2;
			Main.Characters[2].fname = 23;
			Main.Characters[2].lname = 103;
			Main.Characters[this.playerNo].type = 0;
			Main.Characters[this.playerNo].model = this.Player.model;
			Main.Characters[this.playerNo].sex = this.Player.sex;
			Main.Characters[this.playerNo].cosNo = this.Player.cosNo;
			Main.Characters[this.playerNo].hairNo = this.Player.hairNo;
			Main.Characters[this.playerNo].eyeColor = this.Player.eyeColor;
			Main.Characters[this.playerNo].hairColor = this.Player.hairColor;
			Main.Characters[this.playerNo].megane = this.Player.megane;
			Main.Characters[this.playerNo].rev = this.Player.rev;
			Main.Characters[this.playerNo].clubNo = this.Player.clubNo;
			Main.Characters[this.playerNo].height = 1f;
			// A fresh instance has no skinRender yet, so it is looked up by the same mesh names
			// setCharaStatus uses, before setupHair applies the saved look.
			if (Main.Characters[2].sex == 0 && Main.Characters[2].model <= 1 && Main.Characters[2].skinRender == null)
			{
				Main.Characters[2].skinRender = this.FindDeep(Main.CharacterObjects[2], "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
			}
			if (Main.Characters[2].sex == 1 && Main.Characters[2].skinRender == null)
			{
				Main.Characters[2].skinRender = this.FindDeep(Main.CharacterObjects[2], "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
			}
			this.setupHair(2, Main.Characters[2].hairNo, Main.Characters[2].rev, Main.Characters[2].hairColor, Main.Characters[2].eyeColor, Main.Characters[2].megane, Main.Characters[2].cosNo);
			for (int i = 0; i < Main.CharacterObjects.Count; i++)
			{
				if (i >= maxPlayer)
				{
					break;
				}
				// Unlike copyChcc2user, slots with type 40 or above are still read back here, from
				// whatever the record holds at their index.
				if (Main.CharacterObjects[i] == null || Main.Characters[i] == null)
				{
					continue;
				}
				if (Main.Characters[i].type == 2)
				{
					Main.shopperNo = i;
				}
				if (Main.Characters[i].type == 4)
				{
					Main.nurseNo = i;
				}
				Main.Characters[i].isDead = this.Player.isDead[i];
				Main.Characters[i].isExit = this.Player.isExit[i];
				Main.Characters[i].money = this.Player.money[i];
				// Money restored below 1000 is raised to 1000, so a saved 250 loads as 1000.
				if (Main.Characters[i].money < 1000)
				{
					Main.Characters[i].money = 1000;
				}
				Main.Characters[i].inteli = this.Player.inteli[i];
				Main.Characters[i].lover = this.Player.lover[i];
				Main.Characters[i].stopTaklingEachOther();
				// Characters of types 1 to 4 always come back present and alive, whatever the save
				// says.
				if (Main.Characters[i].isExit && Main.Characters[i].type >= 1 && Main.Characters[i].type <= 4)
				{
					Main.Characters[i].isExit = false;
				}
				if (Main.Characters[i].isDead && Main.Characters[i].type >= 1 && Main.Characters[i].type <= 4)
				{
					Main.Characters[i].isDead = false;
				}
				for (int j = 0; j < maxPlayer; j++)
				{
					// The length check skips saved entries beyond the character's own reputation
					// array, while the flat index still advances by maxPlayer per character.
					if (j < Main.Characters[i].reputation.Length)
					{
						Main.Characters[i].reputation[j] = this.Player.reputation[i * maxPlayer + j];
					}
				}
				Main.Characters[i].UpdateStatusName();
				Main.Characters[i].hungry = UnityEngine.Random.Range(0f, 30f);
				Main.Characters[i].urine = UnityEngine.Random.Range(0f, 75f);
				Main.Characters[i].power = 100f;
				Main.Characters[i].emotion = 0f;
				Main.Characters[i].oxygen = 100f;
				Main.Characters[i].hp = Main.Characters[i].hpMax;
				// Dead characters have their controller, animator and navmesh agent turned off
				// before restoreRagDoll runs, and are marked as exited so they get no goal or
				// spawn.
				if (Main.Characters[i].isDead)
				{
					if (Main.Characters[i].controller && Main.Characters[i].controller.enabled)
					{
						Main.Characters[i].controller.enabled = false;
					}
					if (Main.Characters[i].anim.enabled)
					{
						Main.Characters[i].anim.enabled = false;
					}
					if (Main.Characters[i].agent.enabled)
					{
						Main.Characters[i].agent.Stop();
						Main.Characters[i].agent.updatePosition = false;
						Main.Characters[i].agent.updateRotation = false;
						Main.Characters[i].agent.enabled = false;
					}
					Main.Characters[i].restoreRagDoll(i, false, false);
					Main.Characters[i].isExit = true;
				}
				else
				{
					// Living characters that had exited keep their current position and are not
					// given a new goal.
					if (Main.Characters[i].isExit)
					{
						continue;
					}
					if (i == 0)
					{
						Main.CharacterObjects[i].transform.position = this.points[9].transform.position;
					}
					else if (i == 1)
					{
						Main.CharacterObjects[i].transform.position = this.points[11].transform.position;
					}
					else if (i == 2)
					{
						Main.CharacterObjects[2].transform.position = GameObject.Find("WayPoint/home").transform.position;
						Main.CharacterObjects[2].transform.rotation = Quaternion.Euler(new Vector3(0f, 100f, 0f));
					}
					else if (i == 3)
					{
						Main.CharacterObjects[i].transform.position = this.points[16].transform.position;
					}
					else if (i <= 7)
					{
						GameObject oneRoomObject = GameObject.Find("/OneRooms/OneRoomM" + i.ToString());
						if (oneRoomObject == null)
						{
							oneRoomObject = GameObject.Find("/OneRooms/OneRoomL" + i.ToString());
						}
						if (oneRoomObject == null)
						{
							oneRoomObject = GameObject.Find("/OneRooms/OneRoomR" + i.ToString());
						}
						OneRoom room = oneRoomObject.GetComponent<OneRoom>();
						Main.CharacterObjects[i].transform.position = room.home.transform.position;
					}
					else
					{
						if (UnityEngine.Random.Range(0, 10000) < 5000)
						{
							Main.CharacterObjects[i].transform.position = this.Spawn.transform.position;
						}
						else
						{
							Main.CharacterObjects[i].transform.position = this.Spawn2.transform.position;
						}
						Main.CharacterObjects[i].transform.position = Main.CharacterObjects[i].transform.position + this.getStartPos(Main.CharacterObjects[i], 4f);
					}
					// Setting state 7 before newGoal gives each placed character a fresh goal from
					// its restored position.
					Main.Characters[i].state = 7;
					Main.Characters[i].newGoal();
				}
			}
			this.loadComplete = true;
		}
	}
}
