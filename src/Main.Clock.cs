/*
 * Advances the simulated school day and presents it on screen. NextDay starts a new morning: it
 * resets the schedule and seconds counter, brings exited characters back, and places each
 * character at its home or a spawn point. updateStatusText builds the localized status line and
 * calls getDatetime. getDatetime turns the seconds counter into hours and minutes, rolls the day
 * over, runs hourly zombie spawns and reputation decay once per hour change, and drives sunlight,
 * skybox and clock hands. Characters and CharacterObjects are read with the same index, and the
 * spawn code treats chIndex - 1 as the character just created.
 */
using System;
using UnityEngine;
using UnityEngine.UI;//text変数を利用するのに必要。
namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        /// <summary>
        /// Starts a new day at 07:00 and re-places every counted character; characters that are
        /// null, dead or have type 40 or above are left untouched.
        /// </summary>
        public void NextDay()
        {
            // State 12 is shown as the morning label by updateStatusText.
            state = 12;
            timeSchedule = 0;
            // 60 * 60 * 7 = 25200 seconds, which is 07:00 and the same threshold updateStatusText
            // uses for its morning fallback.
            datetime = 60f * 60 * (7 + 0);
            day += 1;
            for (int i = 0; i < CharacterObjects.Count; i++)
            {
                if (CharacterObjects[i] == null)
                {
                    continue;
                }
                if (Characters[i].type >= 40)
                {
                    continue;
                }
                if (Characters[i].isDead == true)
                {
                    continue;
                }
                //　キャラクターが退場かを判別のフラグのチェック
                if (Characters[i].isExit == true)
                {
                    // Clearing the exit flag makes the character count again in the hourly loops
                    // and status tallies, and the steps below show again whatever was hidden on
                    // exit. Each part is checked for existence before it is switched on.
                    Characters[i].isExit = false;
                    if (Characters[i].PhysicsBody && !Characters[i].PhysicsBody.isKinematic)
                    {
                        // A body that is not kinematic is taken as still in ragdoll, so the
                        // ragdoll is restored before the character walks again.
                        Characters[i].restoreRagDoll(i, true, true);
                    }
                    if (Characters[i].anim && Characters[i].anim.enabled == false)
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
                    if (Characters[i].isArmBand && Characters[i].armBand && (!Characters[i].armBand.enabled))
                    {
                        Characters[i].armBand.enabled = true;
                    }
                }
                // This reset runs for every character that reaches this point, not only exited
                // ones, so nobody starts the day sitting, crouching, moving or apprehended.
                Characters[i].shoes = 0;
                Characters[i].anim.SetFloat("speed", 0);
                Characters[i].anim.SetBool("SitDown", false);
                Characters[i].anim.SetBool("Crouch", false);
                Characters[i].anim.SetBool("APPREHENDED", false);
                // The start position depends on the index: 0 and 1 use points 9 and 11, 2 uses the
                // home waypoint with a fixed facing, 3 uses point 16, 4 to 7 use their own room,
                // and all others use a random entrance.
                if (i == 0)
                {
                    CharacterObjects[i].transform.position = points[9].transform.position;
                }
                else if (i == 1)
                {
                    CharacterObjects[i].transform.position = points[11].transform.position;
                }
                else if (i == 2)
                {
                    CharacterObjects[2].transform.position = GameObject.Find("WayPoint/home").transform.position;
                    CharacterObjects[2].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
                    // Character 2's hair and outfit are rebuilt from its stored settings after it
                    // is moved home.
                    setupHair(i, Characters[2].hairNo, Characters[2].rev, Characters[2].hairColor, Characters[2].eyeColor, Characters[2].megane, Characters[2].cosNo);
                }
                else if (i == 3)
                {
                    CharacterObjects[i].transform.position = points[16].transform.position;
                }
                else if (i >= 4 && i <= 7)
                {
                    // Room objects may carry an M, L or R variant in their name, so all three are
                    // tried in turn; for i = 5 that is OneRoomM5, then OneRoomL5, then OneRoomR5.
                    GameObject oneRoomObject = GameObject.Find("/OneRooms/OneRoomM" + i);
                    if (oneRoomObject == null)
                    {
                        oneRoomObject = GameObject.Find("/OneRooms/OneRoomL" + i);
                    }
                    if (oneRoomObject == null)
                    {
                        oneRoomObject = GameObject.Find("/OneRooms/OneRoomR" + i);
                    }
                    OneRoom room = oneRoomObject.GetComponent<OneRoom>();
                    CharacterObjects[i].transform.position = room.home.transform.position;
                }
                else
                {
                    // Range(0, 10000) below 5000 gives an even split between the two entrances.
                    if (UnityEngine.Random.Range(0, 10000) < 5000)
                    {
                        CharacterObjects[i].transform.position = Spawn.transform.position;
                    }
                    else
                    {
                        CharacterObjects[i].transform.position = Spawn2.transform.position;
                    }
                    // A random offset within radius 4 is added, so characters sharing an entrance
                    // do not stack on one point.
                    CharacterObjects[i].transform.position += getStartPos(CharacterObjects[i], 4f);
                }
                // When Auto is off, character 2 is only placed and gets no new state or goal.
                if (i == 2 && Auto == false)
                {
                    continue;
                }
                // Types 1 to 4, and type 0, get state 7, which the status text shows as morning;
                // higher types get state 0, shown as free time.
                if (Characters[i].type <= 4)
                {
                    Characters[i].state = 7;
                }
                else
                {
                    Characters[i].state = 0;
                }
                Characters[i].newGoal();
            }
        }
        /// <summary>
        /// Spawns count zombies of type isGirl3 around pos unless noZombie is set; count 0 or less
        /// spawns nothing.
        /// </summary>
        public void spawnZombies(int count, Vector3 pos)
        {
            if (noZombie == true)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                spawn((int)CType.isGirl3);
                // Each spawn call is expected to advance chIndex, so chIndex - 1 addresses the
                // character just created.
                CharacterObjects[chIndex - 1].transform.position = pos;
                Characters[chIndex - 1].hungry = UnityEngine.Random.Range(0f, 30f);
                Characters[chIndex - 1].urine = 0;
                // hpMax is set equal to the rolled hp, so each zombie starts at full health
                // somewhere between 50 and 100.
                Characters[chIndex - 1].hp = UnityEngine.Random.Range(50f, 100f);
                Characters[chIndex - 1].hpMax = Characters[chIndex - 1].hp;
                // The integer Range excludes its upper bound, so money falls between 250 and 599.
                Characters[chIndex - 1].money = UnityEngine.Random.Range(250, 600);
                CharacterObjects[chIndex - 1].transform.position += getStartPos(CharacterObjects[chIndex - 1], 2f);
            }
        }
        /// <summary>
        /// Returns the time as "HH:mm". It also applies day rollover, hourly events, lighting,
        /// skybox and clock hands, so calling it has side effects.
        /// </summary>
        string getDatetime()
        {
            // The rollover fires only above 86400 seconds, and one day is subtracted, not reset;
            // for example, 86500 becomes day + 1 at 100 seconds, shown as 00:01.
            if (datetime > 86400f)
            {
                day += 1;
                envSave();
                datetime -= 86400f;
            }
            // For datetime 45930, hour = 12 and minute = (45930 - 43200) / 60 = 45.
            int hour = (int)datetime / 3600;
            int minute = ((int)datetime - hour * 60 * 60) / 60;
            // preHour holds the last hour seen, so the block below runs once per hour change,
            // including the jump NextDay makes to 07:00.
            if (hour != preHour)
            {
                preHour = hour;
                if (ZombieSpawn >= 1 && noZombie == false)
                {
                    // Only living zombies of either kind count toward the cap, so dead ones free
                    // up room.
                    int zombieCount = 0;
                    for (int i = 0; i < CharacterObjects.Count; i++)
                    {
                        if (CharacterObjects[i] == null)
                        {
                            continue;
                        }
                        if (Characters[i].isDead == false)
                        {
                            if (Characters[i].type == (int)CType.isGirl3 || Characters[i].type == (int)CType.isGirl3B)
                            {
                                zombieCount += 1;
                            }
                        }
                    }
                    int spawnCount = ZombieSpawn;
                    // The cap grows by three per day from 5 and stops at 20: day 0 allows 5, day 3
                    // allows 14, and day 5 onward allows 20. If the living zombies already meet or
                    // exceed the cap, spawnCount drops to zero or below and the loop does not run.
                    int spawnLimit = day * 3 + 5;
                    if (spawnLimit > 20)
                    {
                        spawnLimit = 20;
                    }
                    if (spawnCount + zombieCount > spawnLimit)
                    {
                        spawnCount = spawnLimit - zombieCount;
                    }
                    for (int i = 0; i < spawnCount; i++)
                    {
                        // On iOS during the first ten plays only the isGirl3 kind appears.
                        // Otherwise a roll above 3000 out of 0 to 9999 gives isGirl3 about 70% of
                        // the time and isGirl3B about 30%.
                        if (iOS && Environment.playCount < 10)
                        {
                            spawn((int)CType.isGirl3);
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 10000) > 3000)
                            {
                                spawn((int)CType.isGirl3);
                            }
                            else
                            {
                                spawn((int)CType.isGirl3B);
                            }
                        }
                        // A roll above 7000 sends about 30% of new zombies to SpawnZ and the rest
                        // to SpawnZ2.
                        if (UnityEngine.Random.Range(0, 10000) > 7000)
                        {
                            CharacterObjects[chIndex - 1].transform.position = SpawnZ.transform.position;
                        }
                        else
                        {
                            CharacterObjects[chIndex - 1].transform.position = SpawnZ2.transform.position;
                        }
                        Characters[chIndex - 1].hungry = UnityEngine.Random.Range(0f, 30f);
                        Characters[chIndex - 1].urine = 0;
                        Characters[chIndex - 1].hp = UnityEngine.Random.Range(50f, 100f);
                        Characters[chIndex - 1].hpMax = Characters[chIndex - 1].hp;
                        Characters[chIndex - 1].money = UnityEngine.Random.Range(250, 600);
                        CharacterObjects[chIndex - 1].transform.position += getStartPos(CharacterObjects[chIndex - 1], 1.5f);
                    }
                }
                // Hourly reputation decay is applied to every living, present character below type
                // 40, toward each valid index j below maxPlayer, including j equal to i.
                for (int i = 0; i < CharacterObjects.Count; i++)
                {
                    if (CharacterObjects[i] == null)
                    {
                        continue;
                    }
                    if (Characters[i].isDead == true)
                    {
                        continue;
                    }
                    if (Characters[i].isExit == true)
                    {
                        continue;
                    }
                    if (Characters[i].type >= 40)
                    {
                        continue;
                    }
                    for (int j = 0; j < CharacterObjects.Count; j++)
                    {
                        if (j >= maxPlayer)
                        {
                            continue;
                        }
                        if (CharacterObjects[j] == null)
                        {
                            continue;
                        }
                        if (Characters[j].isDead == true)
                        {
                            continue;
                        }
                        if (Characters[j].isExit == true)
                        {
                            continue;
                        }
                        if (Characters[j].type >= 40)
                        {
                            continue;
                        }
                        // Reputation toward playerNo falls fastest: by 5% per hour if j is this
                        // character's lover and by 7% if not. Toward others it falls by 2%. A
                        // value of 100 toward the player from a non-lover becomes 93 after one
                        // hour and 86.49 after two.
                        if (j == playerNo)
                        {
                            if (Characters[i].lover == j)
                            {
                                Characters[i].reputation[j] = Characters[i].reputation[j] * 0.95f;
                            }
                            else
                            {
                                Characters[i].reputation[j] = Characters[i].reputation[j] * 0.93f;
                            }
                        }
                        else
                        {
                            Characters[i].reputation[j] = Characters[i].reputation[j] * 0.98f;
                        }
                    }
                }
            }
            // halfTime is the distance from noon in units of ten hours. At 12:00 it is 0, giving
            // 1.33 - 0.25 = 1.08, which is capped to 1. At 07:00 it is 0.5, giving 1.33 - 2.25 / 4
            // = 0.7675. At midnight it is 1.2, giving 1.33 - 1.21 = 0.12.
            float halfTime = Mathf.Abs(12f * 60 * 60 - datetime) / (10f * 60 * 60);
            float light = 1.33f - (1 + halfTime) * (1 + halfTime) / 4;
            // Negative results are replaced by 0.2 and results above 1 are capped, so the light
            // stays within a usable range.
            if (light < 0f)
            {
                light = 0.2f;
            }
            if (light > 1f)
            {
                light = 1f;
            }
            SunLight.intensity = light;
            SunLight.bounceIntensity = light;
            // With weather 0, the skybox follows the hour: 0 to 5 is night, 6 is morning, 7 to 16
            // is day, 17 to 18 is evening, and later hours are night. Weather 1 always uses rain,
            // and any other value leaves the current skybox in place.
            if (whether == 0)
            {
                if (hour >= 0 && hour <= 5)
                {
                    RenderSettings.skybox = skyboxNight;
                }
                else if (hour >= 6 && hour <= 6)
                {
                    RenderSettings.skybox = skyboxMorning;
                }
                else if (hour >= 7 && hour <= 16)
                {
                    RenderSettings.skybox = skyboxDay;
                }
                else if (hour >= 17 && hour <= 18)
                {
                    RenderSettings.skybox = skyboxEvening;
                }
                else
                {
                    RenderSettings.skybox = skyboxNight;
                }
            }
            else if (whether == 1)
            {
                RenderSettings.skybox = rainSkyBox;
            }
            // The hour hand turns 30 degrees per hour plus the minute fraction, so 03:30 gives 105
            // degrees and 15:00 gives 450, the same as 90. The minute hand turns 6 degrees per
            // minute.
            Quaternion hourPos = Quaternion.Euler(new Vector3(0, 0, (hour + (minute / 60f)) * 180 / 6));
            Quaternion minutePos = Quaternion.Euler(new Vector3(0, 0, (minute) * 180 / 30));
            ClockShort.transform.localRotation = hourPos;
            ClockLong.transform.localRotation = minutePos;
            // The loop runs over ClockLong2's length and also indexes ClockShort2, so ClockShort2
            // needs at least as many entries.
            for (int i = 0; i < ClockLong2.Length; i++)
            {
                ClockShort2[i].transform.localRotation = hourPos;
                ClockLong2[i].transform.localRotation = minutePos;
            }
            // Both parts are zero-padded, so 7 hours and 5 minutes gives "07:05".
            return hour.ToString("00") + ":" + minute.ToString("00");
        }
        /// <summary>
        /// Adds an English ordinal suffix. Numbers ending in 11, 12 or 13 get "th", so 11 gives
        /// "11th", 21 gives "21st", 102 gives "102nd" and 112 gives "112th".
        /// </summary>
        string numberName(int num)
        {
            if (num % 10 == 1 && num % 100 != 11)
            {
                return num + "st";
            }
            else if (num % 10 == 2 && num % 100 != 12)
            {
                return num + "nd";
            }
            else if (num % 10 == 3 && num % 100 != 13)
            {
                return num + "rd";
            }
            else
            {
                return num + "th";
            }
        }
        /// <summary>
        /// Writes the day, event label and time to StatusText, tallies present characters by type,
        /// and switches the background music when the mode changes.
        /// </summary>
        private void updateStatusText()
        {
            string eventName = string.Empty;
            if (state == (int)State.NIGHT)
            {
                eventName = string.Empty;
            }
            // Labels are assigned by successive ifs, so later checks win. The lunch check
            // overrides state labels, the before-07:00 fallback applies only when no label is set
            // yet, and state 13 overrides everything before it.
            if (Spanish)
            {
                if (state == 12)
                {
                    eventName = "mañana";
                }
                if (state == 7)
                {
                    eventName = "mañana";
                }
                if (state == 11)
                {
                    // timeSchedule is shown minus one, so timeSchedule 3 displays as lesson #2.
                    eventName = "Study #" + (timeSchedule - 1);
                }
                if (state == 14)
                {
                    eventName = "tiempo libre";
                }
                if (state == 0)
                {
                    eventName = "tiempo libre";
                }
                if (state == 15)
                {
                    eventName = "hora de ir al club";
                }
                // 41400 seconds is 11:30, so the lunch label shows only from then on while
                // timeSchedule is 5.
                if (datetime >= 41400f && timeSchedule == 5)
                {
                    eventName = "hora del almuerzo";
                }
                if (datetime < 25200f && eventName == string.Empty)
                {
                    eventName = "mañana";
                }
                if (state == 13)
                {
                    eventName = "despues de clases";
                }
                // Days count from zero internally, so day 0 shows as "1st day". The weekday name
                // cycles through five entries with day % 5. getDatetime is called here, so the
                // clock, lighting and hourly events advance only when this text is built.
                StatusText.text = numberName(day + 1) + " day(" + weeklyE[day % 5] + ") " + eventName + " " + getDatetime();
            }
            else if (English)
            {
                if (state == 12)
                {
                    eventName = "Morning";
                }
                if (state == 7)
                {
                    eventName = "Morning";
                }
                if (state == 11)
                {
                    eventName = "Study #" + (timeSchedule - 1);
                }
                if (state == 14)
                {
                    eventName = "FreeTime";
                }
                if (state == 0)
                {
                    eventName = "FreeTime";
                }
                if (state == 31)
                {
                    eventName = "PhysicalMeasure";
                }
                if (state == 30)
                {
                    eventName = "AllMeetings";
                }
                if (state == 15)
                {
                    eventName = "ClubTime";
                }
                if (datetime >= 41400f && timeSchedule == 5)
                {
                    eventName = "LunchTime";
                }
                if (datetime < 25200f && eventName == string.Empty)
                {
                    eventName = "Morning";
                }
                if (state == 13)
                {
                    eventName = "AfterSchool";
                }
                StatusText.text = numberName(day + 1) + " day(" + weeklyE[day % 5] + ") " + eventName + " " + getDatetime();
            }
            else
            {
                if (state == 12)
                {
                    eventName = "朝";
                }
                if (state == 7)
                {
                    eventName = "朝";
                }
                if (state == 11)
                {
                    eventName = "授業中 #" + (timeSchedule - 1);
                }
                if (state == 14)
                {
                    eventName = "自由時間";
                }
                if (state == 0)
                {
                    eventName = "自由時間";
                }
                if (state == 31)
                {
                    eventName = "身体測定";
                }
                if (state == 30)
                {
                    eventName = "全校集会";
                }
                if (state == 15)
                {
                    eventName = "部活時間";
                }
                if (datetime >= 41400f && timeSchedule == 5)
                {
                    eventName = "昼休み";
                }
                if (datetime < 25200f && eventName == string.Empty)
                {
                    eventName = "朝";
                }
                if (state == 13)
                {
                    eventName = "放課後";
                }
                // The Japanese line uses a plain number instead of an ordinal and reads weekday
                // names from weekly rather than weeklyE.
                StatusText.text = (day + 1) + "day(" + weekly[day % 5] + ") " + eventName + " " + getDatetime();
            }
            // In VR mode 1 the status text is blanked. It is cleared again at the end because the
            // tally below appends to it.
            if (VrMode == 1)
            {
                StatusText.text = string.Empty;
            }

            // Music priority, from lowest to highest: 0 by default, 1 if any present character is
            // in state 4, 2 when isZombie is set, and 3 when character 2 is below y = -0.4 or is
            // using mobile number 2.
            int newBGMmode = 0;
            // All counters are reset on every call, so they describe only the current frame.
            teaCount = stuCount = zomCount = polCount = 0;
            visibleCount = renderCount = meshAnimatorCount = 0;
            for (int i = 0; i < CharacterObjects.Count; i++)
            {
                // This loop checks Characters[i] for null, while the other loops in this file
                // check CharacterObjects[i].
                if (Characters[i] == null)
                {
                    continue;
                }
                if (Characters[i].isDead == true)
                {
                    continue;
                }
                if (Characters[i].isExit == true)
                {
                    continue;
                }
                if (Characters[i].state == 4)
                {
                    newBGMmode = 1;
                }
                // Type 0 counts as student, 1 to 4 as teacher, 45 as police, and 50 and above as
                // zombie. Other types count toward none of these, though they still count for
                // visibility and renderers.
                if (Characters[i].type == 0)
                {
                    stuCount++;
                }
                else if (Characters[i].type <= 4)
                {
                    teaCount++;
                }
                else if (Characters[i].type == 45)
                {
                    polCount++;
                }
                else if (Characters[i].type >= 50)
                {
                    zomCount++;
                }
                if (Characters[i].isRendere == true)
                {
                    visibleCount++;
                }
                // Each hair slot is counted on its own while the skin renderer is on: a hidden
                // slot adds to meshAnimatorCount and a shown one adds to renderCount, so one
                // character can add up to two in total.
                if (Characters[i].skinRender && Characters[i].skinRender.enabled && Characters[i].myHair && Characters[i].myHair.enabled == false)
                {
                    meshAnimatorCount++;
                }
                if (Characters[i].skinRender && Characters[i].skinRender.enabled && Characters[i].myHair && Characters[i].myHair.enabled == true)
                {
                    renderCount++;
                }
                if (Characters[i].skinRender && Characters[i].skinRender.enabled && Characters[i].myHair2 && Characters[i].myHair2.enabled == false)
                {
                    meshAnimatorCount++;
                }
                if (Characters[i].skinRender && Characters[i].skinRender.enabled && Characters[i].myHair2 && Characters[i].myHair2.enabled == true)
                {
                    renderCount++;
                }
            }
            if (isZombie == true)
            {
                newBGMmode = 2;
            }
            if (CharacterObjects[2].transform.root.position.y <= -0.4f || (Characters[2].isMobile == true && Characters[2].mobileNo == 2))
            {
                newBGMmode = 3;
            }
            // playBGM is called only when the mode changes, so the current track is not restarted
            // every update.
            if (BGMmode != newBGMmode)
            {
                BGMmode = newBGMmode;
                if (BGMmode == 0)
                {
                    playBGM(BgmClip);
                }
                if (BGMmode == 1)
                {
                    playBGM(SoundEffect19);
                }
                if (BGMmode == 2)
                {
                    playBGM(SoundEffect18);
                }
                if (BGMmode == 3)
                {
                    playBGM(ChaseBgm);
                }
            }
            // On iOS, police without zombies falls through to the last case, which shows both
            // police and a zombie count of zero.
            if (iOS)
            {
                if (zomCount == 0 && polCount == 0)
                {
                    if (English)
                    {
                        StatusText.text += string.Format("\nStu{0} Tea{1}", stuCount, teaCount);
                    }
                    else
                    {
                        StatusText.text += string.Format("\n生徒{0} 教{1}", stuCount, teaCount);
                    }
                }
                else if (zomCount != 0 && polCount == 0)
                {
                    if (English)
                    {
                        StatusText.text += string.Format("\nStu{0} Tea{1} Zom{2}", stuCount, teaCount, zomCount);
                    }
                    else
                    {
                        StatusText.text += string.Format("\n生徒{0} 教{1} ゾンビ{2}", stuCount, teaCount, zomCount);
                    }
                }
                else
                {
                    if (English)
                    {
                        StatusText.text += string.Format("\nStu{0} Tea{1} Pol{2} Zom{3}", stuCount, teaCount, polCount, zomCount);
                    }
                    else
                    {
                        StatusText.text += string.Format("\n生徒{0} 教{1} 警{2} ゾンビ{3}", stuCount, teaCount, polCount, zomCount);
                    }
                }
            }
            else
            {
                // Elsewhere each combination of zero and non-zero police and zombie counts has its
                // own format.
                if (zomCount == 0 && polCount == 0)
                {
                    if (English)
                    {
                        StatusText.text += string.Format("\nStu{0} Tea{1}", stuCount, teaCount);
                    }
                    else
                    {
                        StatusText.text += string.Format("\n生徒{0} 教{1}", stuCount, teaCount);
                    }
                }
                else if (zomCount == 0 && polCount != 0)
                {
                    if (English)
                    {
                        StatusText.text += string.Format("\nStu{0} Tea{1} Pol{2}", stuCount, teaCount, polCount);
                    }
                    else
                    {
                        StatusText.text += string.Format("\n生徒{0} 教{1} 警{2} ", stuCount, teaCount, polCount);
                    }
                }
                else if (zomCount != 0 && polCount == 0)
                {
                    if (English)
                    {
                        StatusText.text += string.Format("\nStu{0} Tea{1} Zom{2}", stuCount, teaCount, zomCount);
                    }
                    else
                    {
                        StatusText.text += string.Format("\n生徒{0} 教{1} ゾンビ{2}", stuCount, teaCount, zomCount);
                    }
                }
                else
                {
                    if (English)
                    {
                        StatusText.text += string.Format("\nStu{0} Tea{1} Pol{2} Zom{3}", stuCount, teaCount, polCount, zomCount);
                    }
                    else
                    {
                        StatusText.text += string.Format("\n生徒{0} 教{1} 警{2} ゾンビ{3}", stuCount, teaCount, polCount, zomCount);
                    }
                }
            }
            // The appended tally is cleared as well, so VR mode 1 shows an empty status.
            if (VrMode == 1)
            {
                StatusText.text = string.Empty;
            }
        }
    }
}
