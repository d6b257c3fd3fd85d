/*
 * Starts school-day phases and creates characters. lunchTime and AfterSchool each set the main
 * state, the schedule slot and the clock, ring the bell and give every live character of type
 * below 40 a new goal. checkAfterSchool re-sends idle characters while the clock is outside a time
 * window. spawn and spawnNoRandom share instantiateCharacter and registerCharacter, and both rely
 * on chIndex equalling the number of entries already in Characters, advancing it by one per spawn.
 */
using UnityEngine;

namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		private void lunchTime()
		{
			// Repeated calls return here, so the bell and the goals fire only once each time state
			// 16 is entered.
			if (this.state == 16)
			{
				return;
			}
			this.playSound(this.BellSound);
			this.timeSchedule = 5f;
			this.datetime = 41400f;
			this.state = 16;
			for (int i = 0; i < Main.CharacterObjects.Count; i++)
			{
				// CharacterObjects and Characters are indexed in parallel; Unity's overloaded ==
				// treats destroyed objects as null, so their slots are skipped.
				if (!(Main.CharacterObjects[i] == null))
				{
					if (Main.Characters[i].type < 40)
					{
						// Type 2 characters only speak and get no goal; getMyDesk sends them to
						// shopChair.
						if (Main.Characters[i].type == 2)
						{
							if (Main.English)
							{
								Main.Characters[i].showTalkText("I'll be busy!");
							}
							else
							{
								Main.Characters[i].showTalkText("忙しくなるわよ");
							}
						}
						else
						{
							Main.Characters[i].taikuNo = 0;
							// Characters in state 3, 4 or 17 keep their current goal, though
							// taikuNo was still reset above.
							if (Main.Characters[i].state != 4 && Main.Characters[i].state != 3)
							{
								if (Main.Characters[i].state != 17)
								{
									// The new state 16 doubles as the goal code; GameObject.Find
									// returns null if shop2 is absent.
									Main.Characters[i].newGoal0(this.state, GameObject.Find("/School/shop2"));
								}
							}
						}
					}
				}
			}
		}

		private void AfterSchool()
		{
			// Same once-only guard as lunchTime, here for state 13.
			if (this.state == 13)
			{
				return;
			}
			this.timeSchedule = 8f;
			this.datetime = 64800f;
			this.playSound(this.BellSound);
			this.state = 13;
			for (int i = 0; i < Main.CharacterObjects.Count; i++)
			{
				if (!(Main.CharacterObjects[i] == null))
				{
					if (Main.Characters[i].type < 40)
					{
						Main.Characters[i].taikuNo = 0;
						Main.Characters[i].newGoal0(8, null);
					}
				}
			}
		}

		private void checkAfterSchool()
		{
			// Nothing is re-sent while datetime is in [25200, 68400); AfterSchool's 64800 lies
			// inside, so idle characters are re-sent only once the clock reaches 68400.
			if (this.datetime >= 25200f && this.datetime < 68400f)
			{
				return;
			}
			for (int i = 0; i < Main.CharacterObjects.Count; i++)
			{
				if (!(Main.CharacterObjects[i] == null))
				{
					if (Main.Characters[i].type < 40)
					{
						if (!Main.Characters[i].isDead)
						{
							if (!Main.Characters[i].isExit)
							{
								if (Main.Characters[i].state == 0)
								{
									Main.Characters[i].newGoal0(13, null);
								}
							}
						}
					}
				}
			}
		}

		public void playBGM(AudioClip au)
		{
			this.audioSource.loop = true;
			this.audioSource.clip = au;
			this.audioSource.Play();
		}

		/// <summary>
		/// PlayOneShot layers over the clip playBGM set on the same source, so the bell does not
		/// stop the music.
		/// </summary>
		public void playSound(AudioClip au)
		{
			this.audioSource.PlayOneShot(au);
		}

		/// <summary>
		/// The second source loops a clip without disturbing the BGM on audioSource; stopSound2
		/// halts only this one.
		/// </summary>
		public void playSoundLoop2(AudioClip au)
		{
			this.audioSource2.loop = true;
			this.audioSource2.clip = au;
			this.audioSource2.Play();
		}

		public void stopSound2()
		{
			this.audioSource2.Stop();
		}

		/// <summary>
		/// Teacher indices are checked first and map to classes 1..6. Other indices are bucketed by
		/// classStudentMax: with 10, index 23 fails 23&lt;10 and 23&lt;20, passes 23&lt;30 and
		/// gives 3. Indices at or above five times classStudentMax fall through to 6.
		/// </summary>
		private int getMyClassNo(int no2)
		{
			for (int k = 0; k < 6; k++)
			{
				if (no2 == Main.TeacherStartNo + k)
				{
					return k + 1;
				}
			}
			for (int k = 1; k < 6; k++)
			{
				if (no2 < Main.classStudentMax * k)
				{
					return k;
				}
			}
			return 6;
		}

		private GameObject getMyDesk(int no)
		{
			if (Main.Characters[no].type == 2)
			{
				return GameObject.Find("/School/shopChair");
			}
			if (Main.Characters[no].type == 3)
			{
				return GameObject.Find("/School/TeacherRoom/Chair (6)");
			}
			if (Main.Characters[no].type == 4)
			{
				return GameObject.Find("/WayPoint/nurse");
			}
			// Teacher 0 uses the unnumbered ClassRoom; teacher k uses "ClassRoom (k)".
			for (int k = 0; k < 6; k++)
			{
				if (no == Main.TeacherStartNo + k)
				{
					if (k == 0)
					{
						return GameObject.Find("/School/ClassRoom/Teacher");
					}
					return GameObject.Find("/School/ClassRoom (" + k + ")/Teacher");
				}
			}
			return Main.studentChair[no];
		}

		private static bool isMaleIndex(int index)
		{
			// Checks character indices, not types; these indices get the male body and sex 1.
			return index == 7 || index == 14 || index == 22 || index == 30 || index == 45 || index == 34 || index == 36 || index == 40;
		}

		private GameObject instantiateCharacter(int type, out GameObject body)
		{
			GameObject obj;
			body = null;
			// Types 45 and 47 are whole prefabs at points[23], so body stays null.
			if (type == 45)
			{
				obj = Instantiate<GameObject>(this.SakuraPrefab, this.points[23].transform.position, this.points[23].transform.rotation);
			}
			else if (type == 47)
			{
				obj = Instantiate<GameObject>(this.NaokoPrefab, this.points[23].transform.position, this.points[23].transform.rotation);
			}
			else if (type == (int)CType.isGirl3 || type == (int)CType.isGirl3B)
			{
				string bodyPath = (type == (int)CType.isGirl3) ? "Yandere/ZomOyaji_noRag" : "Yandere/zgirl_noRag";
				// An npc shell is created first and the body prefab is parented to it at local
				// origin.
				obj = Instantiate<GameObject>((GameObject)Resources.Load("Yandere/npc"), this.SpawnZ.transform.position, this.SpawnZ.transform.rotation);
				body = Instantiate<GameObject>((GameObject)Resources.Load(bodyPath), Vector3.zero, Quaternion.identity, obj.transform);
				obj.transform.position = this.SpawnZ.transform.position;
				body.transform.localPosition = Vector3.zero;
			}
			else if (this.chIndex == this.playerNo)
			{
				Transform topMenu = GameObject.Find("/WayPoint/TopMenu").transform;
				if (this.Environment.sex == 0 && this.Environment.model == 0)
				{
					obj = Instantiate<GameObject>(this.PlayerPrefab, topMenu.position, topMenu.rotation);
				}
				else if (this.Environment.sex == 0 && this.Environment.model == 1)
				{
					obj = Instantiate<GameObject>(this.AltPlayerPrefab, topMenu.position, topMenu.rotation);
				}
				else if (this.Environment.sex == 0 && this.Environment.model == 2)
				{
					obj = (GameObject)Instantiate(Resources.Load("Yandere/p_Naoko"), topMenu.position, topMenu.rotation);
				}
				else if (this.Environment.sex == 0 && this.Environment.model == 3)
				{
					obj = (GameObject)Instantiate(Resources.Load("Yandere/p_Sakura"), topMenu.position, topMenu.rotation);
				}
				else
				{
					obj = Instantiate<GameObject>(this.MalePlayerPrefab, topMenu.position, topMenu.rotation);
				}
			}
			else
			{
				string bodyPath = Main.isMaleIndex(this.chIndex) ? "Yandere/m01_h_noRag" : "Yandere/f02_h_noRag";
				// Each NPC is offset 0.4 units along world right per index, so chIndex 5 spawns 2
				// units from Spawn2.
				obj = Instantiate<GameObject>((GameObject)Resources.Load("Yandere/npc"), this.Spawn2.transform.position + Vector3.right * (float)this.chIndex * 0.4f, this.Spawn2.transform.rotation);
				body = Instantiate<GameObject>((GameObject)Resources.Load(bodyPath), Vector3.zero, Quaternion.identity, obj.transform);
				body.transform.localPosition = Vector3.zero;
			}
			// Instantiate appends "(Clone)"; removing it leaves the prefab's own name.
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			if (body != null)
			{
				body.name = body.name.Replace("(Clone)", string.Empty);
			}
			return obj;
		}

		private Character registerCharacter(GameObject obj, GameObject body)
		{
			Main.CharacterObjects.Add(obj);
			Main.Characters.Add(obj.GetComponent<Character>());
			// Reading back by chIndex yields the new entry only when chIndex equals the Count
			// before the Add.
			Character character = Main.Characters[this.chIndex];
			if (body != null)
			{
				character.mecanim = body.gameObject;
			}
			return character;
		}

		private int pickUniqueName(string[] names)
		{
			int index = -1;
			// Draws at most 10000 times. usedNames is keyed by the string itself, so a name
			// already taken in either list is skipped.
			for (int n = 0; n < 10000; n++)
			{
				index = Random.Range(0, names.Length);
				if (!this.usedNames.ContainsKey(names[index]))
				{
					this.usedNames[names[index]] = 1;
					break;
				}
			}
			if (index == -1)
			{
				Debug.Log("名前生成エラー");
			}
			return index;
		}

		private void spawn(int type)
		{
			GameObject body;
			GameObject obj = this.instantiateCharacter(type, out body);
			Character character = this.registerCharacter(obj, body);
			if (this.chIndex == this.playerNo)
			{
				character.model = this.Environment.model;
				character.sex = this.Environment.sex;
			}
			if (type < 50)
			{
				int lastName = this.pickUniqueName(Main.English ? Main.lnamesE : Main.lnames);
				character.lname = lastName;
				int firstName = this.pickUniqueName(Main.English ? Main.fnamesE : Main.fnames);
				character.fname = firstName;
				// Example: first 7 and last 12 give 43; first 40 and last 30 give 130 % 100 = 30.
				character.character = (firstName + lastName * 3) % 100;
			}
			if (this.chIndex != this.playerNo)
			{
				character.sex = 0;
			}
			// This runs for the player too, so a player at one of these indices gets sex 1
			// whatever Environment says.
			if (Main.isMaleIndex(this.chIndex))
			{
				character.sex = 1;
			}
			character.isArmBand = false;
			character.power = 100f;
			character.type = type;
			character.oxygen = 100f;
			character.isDead = character.isExit = false;
			// Post-increment stores the current index in CharNo and advances chIndex, keeping it
			// equal to Characters.Count for the next spawn.
			character.CharNo = this.chIndex++;
		}

		/// <summary>
		/// Unlike spawn, assigns no names or Environment values, and also sets hp, hpMax and money.
		/// </summary>
		public void spawnNoRandom(int type)
		{
			GameObject body;
			GameObject obj = this.instantiateCharacter(type, out body);
			Character character = this.registerCharacter(obj, body);
			character.sex = 0;
			if (Main.isMaleIndex(this.chIndex))
			{
				character.sex = 1;
			}
			character.isArmBand = false;
			character.hp = 100f;
			character.hpMax = character.hp;
			character.money = 0;
			character.power = 100f;
			character.type = type;
			character.oxygen = 100f;
			character.isDead = character.isExit = false;
			character.CharNo = this.chIndex++;
		}
	}
}
