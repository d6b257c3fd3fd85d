/*
 * Picks where a school character walks next, tracks who holds the shared free seats, and keeps the
 * reputation table that seat choices and events change. Each goal picker rolls a random number,
 * bends a few outcomes by type or sex, and then sets either goal (a scene object), goalPos (a
 * point) or goalNo (another character). getFreeTimeGoal first releases any free seat this
 * character claimed but walked away from. It then claims a new seat in Main.FreeSeats only when
 * isLikeSeat scores that seat's group as not disliked. Seats are scored in fixed index groups
 * (0–3, 4–7, 8–10, 11–14, 15–18, 19–22, 23–26) by averaging this character's reputation of the
 * others in the group. setReputation keeps every rating within −100..300, and the kiss coroutine
 * freezes both characters, makes onlookers react, then raises both sides' emotion and reputation.
 */
using System.Collections;
using UnityEngine;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Rolls 0–9 and maps each value to one destination, each at 10%. Types 45 and 47 never
        /// pick their own desk because 9 becomes 8, the spawn point. Sex 1 never picks the toilet
        /// because 7 becomes 0, so for them the teacher room chair has a 20% chance.
        /// </summary>
        void getEscapeGoal()
        {
            // The integer Random.Range excludes its upper bound, so r is 0..9.
            int r = UnityEngine.Random.Range(0, 10);
            if (type == 45 && r == 9) r = 8;
            if (type == 47 && r == 9) r = 8;
            if (r == 7 && sex == 1) r = 0;


            if (r == 0) goal = GameObject.Find("/School/TeacherRoom/Chair");
            if (r == 1) goal = GameObject.Find("/School/shop2");
            if (r == 2) goal = GameObject.Find("/WayPoint/way");
            if (r == 3) goal = GameObject.Find("/WayPoint/way2");
            if (r == 4) goal = GameObject.Find("/WayPoint/way3");
            if (r == 5) goal = GameObject.Find("/WayPoint/way4");
            if (r == 6) goal = GameObject.Find("/WayPoint/way5");
            if (r == 7) goal = toilet03;
            if (r == 8) goal = GameObject.Find("/WayPoint/SpawnP");

            // getMyDesk resolves the desk by the character's type, so 9 may still lead to a shop
            // chair, principal desk or nurse object.
            if (r == 9) goal = getMyDesk(CharNo);
        }

        /// <summary>
        /// Free-time destination. Types 2 and 1 get fixed chairs and types 4 and 3 get their own
        /// weighted tables. Every other type may follow a lover or crush, go to a waypoint, the
        /// toilet or a desk, claim a free seat, or wander to a random point.
        /// </summary>
        void getFreeTimeGoal()
        {
            // Runs before any new seat is chosen. A seat recorded as claimed by this character but
            // more than 2 units away is released in both arrays, so a character who wandered off
            // does not keep it blocked.
            for (int i = 0; i < Main.FreeSeats.Length; i++)
            {
                if (Main.FreeSeats[i] == CharNo)
                {
                    // The seat index maps to the child object named "Chair (i)" under
                    // /School/FreeSeat, and the lookup is repeated for every claimed seat on every
                    // call.
                    float d = Vector3.Distance(transform.position, GameObject.Find("/School/FreeSeat/Chair (" + i + ")").transform.position);
                    if (d > 2)
                    {
                        Main.FreeSeats[i] = -1;
                        Main.sittingSeat[i] = -1;
                    }
                }
            }

            // A type 1 character whose number is not TeacherStartNo plus 0..5 matches no branch
            // and keeps its previous goal.
            if (type == 2)
            {
                goal = GameObject.Find("/School/shopChair");//角で独り言の人
            }
            else if (type == 1)
            {
                if (CharNo == Main.TeacherStartNo)
                {
                    goal = GameObject.Find("/School/TeacherRoom/Chair");
                }
                else if (CharNo == Main.TeacherStartNo + 1) 
                {
                    goal = GameObject.Find("/School/TeacherRoom/Chair (1)");
                }
                else if (CharNo == Main.TeacherStartNo + 2)
                {
                    goal = GameObject.Find("/School/TeacherRoom/Chair (2)");
                }
                else if (CharNo == Main.TeacherStartNo + 3)
                {
                    goal = GameObject.Find("/School/TeacherRoom/Chair (3)");
                }
                else if (CharNo == Main.TeacherStartNo + 4)
                {
                    goal = GameObject.Find("/School/TeacherRoom/Chair (4)");
                }
                else if (CharNo == Main.TeacherStartNo + 5)
                {
                    goal = GameObject.Find("/School/TeacherRoom/Chair (5)");
                }
            }
            else
            {
                // This first roll is replaced in every branch below, so its range has no effect.
                int r = UnityEngine.Random.Range(0, 14);

                if (type == 4)//保険委員さん
                {
                    // Roll 0..9999: below 3000 (30%) a point within 1.5 of the nurse4 waypoint,
                    // 3000..4999 (20%) the nurse waypoint itself, and the remaining 50%
                    // getEscapePos(5).
                    r = UnityEngine.Random.Range(0, 10000);
                    if (r < 3000)
                    {
                        // goal is cleared so the result is carried only by goalPos.
                        goal = null;
                        goalPos = getEscapePos(GameObject.Find("/WayPoint/nurse4").transform.position, 1.5f);
                    }
                    else if (r < 5000)
                    {
                        goal = GameObject.Find("/WayPoint/nurse");
                    }
                    else
                    {
                        goal = null;
                        goalPos = getEscapePos(5);
                    }
                }
                else if (type == 3)
                {
                    // Roll 0..8: values 0–4 are the five waypoints at 1/9 each, 5–6 try a free
                    // seat, and 7–8 go to getEscapePos(5).
                    r = UnityEngine.Random.Range(0, 9);
                    // Cleared before the branches so the seat search below can test goal == null
                    // to learn whether a seat was found.
                    goal = null;
                    if (r == 0)
                    {
                        goal = GameObject.Find("/WayPoint/way");
                    }
                    else if (r == 1)
                    {
                        goal = GameObject.Find("/WayPoint/way2");
                    }
                    else if (r == 2)
                    {
                        goal = GameObject.Find("/WayPoint/way3");
                    }
                    else if (r == 3)
                    {
                        goal = GameObject.Find("/WayPoint/way4");
                    }
                    else if (r == 4)
                    {
                        goal = GameObject.Find("/WayPoint/way5");
                    }
                    else if(r >= 5 && r <= 6)
                    {
                        // seatMax 10 limits the search to indices 0..10, the first three groups.
                        // In state 16 it widens to 0..26, all seven groups, and the +1 below makes
                        // the bound inclusive.
                        int seatMax = 10;
                        if (state == 16) seatMax = 26;
                        // Makes up to twice the array length of random picks, with repeats
                        // allowed. With 27 seats that is 54 tries, and if none qualifies the
                        // character falls back to its own desk.
                        for (int i=0;i< Main.FreeSeats.Length*2;i++)
                        {
                            int randNo = UnityEngine.Random.Range(0, seatMax+1);
                            // A seat qualifies only when unclaimed (-1) and its group's average
                            // rating by this character is 0 or more.
                            if (Main.FreeSeats[randNo] == -1 && isLikeSeat(randNo) >= 0)
                            {
                                goal = GameObject.Find("/School/FreeSeat/Chair (" + randNo + ")");
                                // FreeSeats now names this character as claimant. sittingSeat,
                                // which sumSeatEvalNow reads as the seated occupant, is set to -1
                                // because the character has only claimed the seat.
                                Main.FreeSeats[randNo] = CharNo;
                                Main.sittingSeat[randNo] = -1;
                                break;
                            }
                        }
                        if (goal == null)
                        {
                            goal = getMyDesk(CharNo);
                        }
                    }
                    else
                    {
                        goal = null;
                        goalPos = getEscapePos(5);
                    }
                }
                else
                {
                    // Roll 0..13 for all other types. goal is cleared first so the crush and seat
                    // branches start from null.
                    goal = null;
                    r = Random.Range(0, 14);
                    // Sex 1 cannot pick the toilet. 5 becomes 11, which lands in the final
                    // random-point branch.
                    if (r == 5 && sex == 1) r = 11;
                    // With a lover set, there is a 30% chance to head for the lover through
                    // goalNo. The method then returns at once, skipping the tiredness check and
                    // every branch below.
                    if (lover >= 0 && 3000 > Random.Range(0, 10000))//こいびとがいたら
                    {
                        goalNo = lover;
                        if(Main.English) showTalkText("I love someone");
                        else showTalkText("好き");
                        return;
                    }
                    else if (power < 30)
                    {
                        if (Main.English) showTalkText("I'm tired");
                        else showTalkText("疲れたあ");
                        // Power under 30 forces value 9, a free seat or the own desk as fallback.
                        // It is reached only when the lover branch did not fire.
                        r = 9;
                    }
                    // Values 0–4 are waypoints, 5 the toilet, 6 walking toward a crush, 7 talking
                    // to a crush, 8 the own desk, and 9–10 a free seat. 11–13 go to the final
                    // branch, as does 6 or 7 when its conditions fail.
                    if (r == 0)
                    {
                        goal = GameObject.Find("/WayPoint/way");
                    }
                    else if (r == 1)
                    {
                        goal = GameObject.Find("/WayPoint/way2");
                    }
                    else if (r == 2)
                    {
                        goal = GameObject.Find("/WayPoint/way3");
                    }
                    else if (r == 3)
                    {
                        goal = GameObject.Find("/WayPoint/way4");
                    }
                    else if (r == 4)
                    {
                        goal = GameObject.Find("/WayPoint/way5");
                    }
                    else if (r == 5)
                    {
                        goal = toilet03;
                    }
                    else if (r == 6 && LoveMaxNo >=0 && LoveMax > 40 && LoveMaxNo != CharNo && murderNo != LovedMaxNo && Main.Characters[LoveMaxNo].type < 50 && !Main.Characters[LoveMaxNo].isDead) //気になるのキャラに会いに行く
                    {
                        // Takes the crush's position at this moment. The point does not move if
                        // the crush later moves.
                        goalPos = Main.CharacterObjects[LoveMaxNo].transform.position;
                        if (Main.English) showTalkText("Have a crush\n on someone");
                        else showTalkText("気になる");
                    }
                    else if (r == 7 && LoveMaxNo >= 0 && LoveMax > 60 && LoveMaxNo != CharNo && murderNo != LovedMaxNo && Main.Characters[LoveMaxNo].type < 50 && !Main.Characters[LoveMaxNo].isDead) //好きかもの人に話しかける
                    {
                        // Value 7 needs a higher LoveMax (over 60) than value 6 (over 40), and it
                        // targets the character itself through goalNo rather than a point.
                        goalNo = LoveMaxNo;
                        if (Main.English) showTalkText("I've feelings");
                        else showTalkText("好きかも");
                    }
                    else if (r == 8)
                    {
                        goal = getMyDesk(CharNo);
                    }
                    else if (r >= 9 && r <= 10)
                    {
                        // Same seat search as the type 3 branch: range 0..10, or 0..26 in state
                        // 16, with the own desk as fallback.
                        int seatMax = 10;
                        if (state == 16) seatMax = 26;
                        for (int i = 0; i < Main.FreeSeats.Length*2; i++)
                        {
                            int randNo = UnityEngine.Random.Range(0, seatMax + 1);
                            if (Main.FreeSeats[randNo] == -1 && isLikeSeat(randNo) >= 0)
                            {
                                goal = GameObject.Find("/School/FreeSeat/Chair (" + randNo + ")");
                                Main.FreeSeats[randNo] = CharNo;
                                Main.sittingSeat[randNo] = -1;
                                break;
                            }
                        }
                        if (goal == null)
                        {
                            goal = getMyDesk(CharNo);
                        }
                    }
                    else
                    {
                        goal = null;
                        goalPos = getEscapePos(5);
                    }
                }
            }
        }

        /// <summary>
        /// Flight destination after a scare, rolled 0..10. 0–4 are waypoints, 5 the teacher room
        /// chair with a call for a teacher, 6 the toilet, and 7 running to the crush. 8 is the own
        /// desk, 9 a point within 10 and 10 a point within 20. Unlike free time, value 7 has no
        /// LoveMax threshold, and it falls to the last branch when its checks fail.
        /// </summary>
        void getEscapeGoalPos()
        {
            // Cleared first so branches that set only goalPos leave no earlier goal object in
            // place.
            goal = null;
            int r = UnityEngine.Random.Range(0, 11);
            // Sex 1 cannot pick the toilet. 6 becomes 10, a point within 20.
            if (sex == 1 && r == 6) r = 10;
            if (r == 0) goal = GameObject.Find("/WayPoint/way");
            else if (r == 1) goal = GameObject.Find("/WayPoint/way2");
            else if (r == 2) goal = GameObject.Find("/WayPoint/way3");
            else if (r == 3) goal = GameObject.Find("/WayPoint/way4");
            else if (r == 4) goal = GameObject.Find("/WayPoint/way5");
            else if (r == 5)
            {
                if (Main.English) showTalkText("Teacher!");
                else showTalkText("先生！");
                goal = GameObject.Find("/School/TeacherRoom/Chair");
            }
            else if (r == 6) goal = toilet03;
            else if (r == 7 && LoveMaxNo >= 0 && LoveMaxNo != CharNo && murderNo != LovedMaxNo && Main.Characters[LoveMaxNo].type < 50 && !Main.Characters[LoveMaxNo].isDead) //気になるのキャラに会いに行く
            {
                goalPos = Main.CharacterObjects[LoveMaxNo].transform.position;
                if (Main.English) showTalkText("Help me");
                else showTalkText("助けて");
            }
            else if (r == 8)
            {
                goal = getMyDesk(CharNo);
            }
            else if (r == 9)
            {
                goalPos = getEscapePos(10);
            }
            else
            {
                goalPos = getEscapePos(20);
            }
        }

        /// <summary>
        /// Averages this character's reputation of the claimants in seats start..end. It skips seat
        /// sno and any seat whose sittingSeat is this character. The divisor counts every seat in
        /// the range, so empty seats pull the average toward 0. Example: group 0–3, sno 0, seats 1
        /// and 2 held by characters rated 40 and -10, seat 3 empty gives (40 - 10) / 4 = 7.5.
        /// </summary>
        float sumSeatEval(int sno, int start ,int end)
        {
            float sum = 0;
            for (int i = start; i <= end; i++)
            {
                if (i == sno) continue;
                if (Main.FreeSeats[i] >= 0 && Main.sittingSeat[i] != CharNo) sum += reputation[Main.FreeSeats[i]];
            }
            return sum / (end - start + 1);

        }

        /// <summary>
        /// Same average as sumSeatEval, but it reads the characters recorded in sittingSeat as
        /// actually seated instead of the claimants in FreeSeats.
        /// </summary>
        float sumSeatEvalNow(int sno, int start, int end)
        {
            float sum = 0;
            for (int i = start; i <= end; i++)
            {
                if (i == sno) continue;
                if (Main.sittingSeat[i] >= 0 && Main.sittingSeat[i] != CharNo) sum += reputation[Main.sittingSeat[i]];
            }
            return sum / (end - start + 1);
        }

        /// <summary>
        /// Finds the group that holds sno and returns its average when it is 0 or more. A negative
        /// average matches no other group and ends at -1, as does any sno outside 0..26. Callers
        /// treat any value of 0 or more as acceptable.
        /// </summary>
        float isLikeSeat(int sno)
        {
            if (sno >= 0 && sno <= 3 && sumSeatEval(sno, 0, 3) >= 0) return sumSeatEval(sno, 0, 3);
            if (sno >= 4 && sno <= 7 && sumSeatEval(sno, 4, 7) >= 0) return sumSeatEval(sno, 4, 7);
            if (sno >= 8 && sno <= 10 && sumSeatEval(sno, 8, 10) >= 0) return sumSeatEval(sno, 8, 10);
            if (sno >= 11 && sno <= 14 && sumSeatEval(sno, 11, 14) >= 0) return sumSeatEval(sno, 11, 14);

            if (sno >= 15 && sno <= 18 && sumSeatEval(sno, 15, 18) >= 0) return sumSeatEval(sno, 15, 18);
            if (sno >= 19 && sno <= 22 && sumSeatEval(sno, 19, 22) >= 0) return sumSeatEval(sno, 19, 22);
            if (sno >= 23 && sno <= 26 && sumSeatEval(sno, 23, 26) >= 0) return sumSeatEval(sno, 23, 26);

            return -1f;
        }
        /// <summary>
        /// Same grouping and -1 result as isLikeSeat, scored against current occupants through
        /// sumSeatEvalNow.
        /// </summary>
        float isLikeSeatNow(int sno)
        {
            if (sno >= 0 && sno <= 3 && sumSeatEvalNow(sno, 0, 3) >= 0) return sumSeatEvalNow(sno, 0, 3);
            if (sno >= 4 && sno <= 7 && sumSeatEvalNow(sno, 4, 7) >= 0) return sumSeatEvalNow(sno, 4, 7);
            if (sno >= 8 && sno <= 10 && sumSeatEvalNow(sno, 8, 10) >= 0) return sumSeatEvalNow(sno, 8, 10);
            if (sno >= 11 && sno <= 14 && sumSeatEvalNow(sno, 11, 14) >= 0) return sumSeatEvalNow(sno, 11, 14);

            if (sno >= 15 && sno <= 18 && sumSeatEvalNow(sno, 15, 18) >= 0) return sumSeatEvalNow(sno, 15, 18);
            if (sno >= 19 && sno <= 22 && sumSeatEvalNow(sno, 19, 22) >= 0) return sumSeatEvalNow(sno, 19, 22);
            if (sno >= 23 && sno <= 26 && sumSeatEvalNow(sno, 23, 26) >= 0) return sumSeatEvalNow(sno, 23, 26);

            return -1f;
        }

        /// <summary>
        /// Raises this character's reputation of every claimant in sno's group by 5. setReputation
        /// skips unclaimed entries (-1 is out of range) and this character's own seat (no2 == no3).
        /// Each accepted call also adds 5 to emotion, so sitting with three others gives +15. The
        /// groups do not overlap, so at most one block runs.
        /// </summary>
        void SeatReputationUpdate(int sno)
        {
            if (sno >= 0 && sno <= 3)
            {
                setReputation(CharNo, Main.FreeSeats[0], 5);
                setReputation(CharNo, Main.FreeSeats[1], 5);
                setReputation(CharNo, Main.FreeSeats[2], 5);
                setReputation(CharNo, Main.FreeSeats[3], 5);
            }
            else if (sno >= 4 && sno <= 7)
            {
                setReputation(CharNo, Main.FreeSeats[4], 5);
                setReputation(CharNo, Main.FreeSeats[5], 5);
                setReputation(CharNo, Main.FreeSeats[6], 5);
                setReputation(CharNo, Main.FreeSeats[7], 5);
            }
            else if (sno >= 8 && sno <= 10)
            {
                setReputation(CharNo, Main.FreeSeats[8], 5);
                setReputation(CharNo, Main.FreeSeats[9], 5);
                setReputation(CharNo, Main.FreeSeats[10], 5);
            }
            else if (sno >= 11 && sno <= 14)
            {
                setReputation(CharNo, Main.FreeSeats[11], 5);
                setReputation(CharNo, Main.FreeSeats[12], 5);
                setReputation(CharNo, Main.FreeSeats[13], 5);
                setReputation(CharNo, Main.FreeSeats[14], 5);
            }

            if (sno >= 15 && sno <= 18)
            {
                setReputation(CharNo, Main.FreeSeats[15], 5);
                setReputation(CharNo, Main.FreeSeats[16], 5);
                setReputation(CharNo, Main.FreeSeats[17], 5);
                setReputation(CharNo, Main.FreeSeats[18], 5);
            }
            if (sno >= 19 && sno <= 22)
            {
                setReputation(CharNo, Main.FreeSeats[19], 5);
                setReputation(CharNo, Main.FreeSeats[20], 5);
                setReputation(CharNo, Main.FreeSeats[21], 5);
                setReputation(CharNo, Main.FreeSeats[22], 5);
            }
            if (sno >= 23 && sno <= 26)
            {
                setReputation(CharNo, Main.FreeSeats[23], 5);
                setReputation(CharNo, Main.FreeSeats[24], 5);
                setReputation(CharNo, Main.FreeSeats[25], 5);
                setReputation(CharNo, Main.FreeSeats[26], 5);
            }
        }

        /// <summary>
        /// Display name, checked in this order: missing character gives empty, a held item named
        /// "Anbumask" gives Unknown, then the player's lover and the player use names from
        /// Environment when set. Types 45 and 47 get fixed names, the sex 1 player gets a fixed
        /// full name, and everyone else is built from getLname and getFname.
        /// </summary>
        string getName(int no2)
        {

            if (Main.Characters[no2] == null) return string.Empty;
            if (Main.Characters[no2].holdItem2 != null && Main.Characters[no2].holdItem2.name == "Anbumask") {
                if (Main.English) return "Unknown";
                else return "不明"; 
            }
            // Reads Main.Characters[playerNo].lover, so the player's entry must exist whenever
            // getName runs.
            if (no2 == Main.Characters[playerNo].lover && main != null && main.Environment != null && main.Environment.loverName != null && main.Environment.loverName != string.Empty) return main.Environment.loverName;
            if (no2 == playerNo && main != null && main.Environment != null && main.Environment.userName != null && main.Environment.userName != string.Empty) return main.Environment.userName;

            if (Main.Characters[no2].type == 45) return "Sakura";
            if (Main.Characters[no2].type == 47) return "Naoko";
            if (no2 == playerNo && Main.Characters[no2].sex == 1) {
                if (Main.English) return "Satoshi Itoh";
                else return "伊藤 さとし"; 
            }
            // English puts getLname's result first with a space. Japanese puts getFname's first
            // with no separator, since string.Empty adds nothing.
            if (Main.English) return getLname(no2) + " " + getFname(no2);
            return getFname(no2) + string.Empty + getLname(no2);
        }
        /// <summary>
        /// Follows getName's order, but the mask check here applies only to the player. The
        /// fallback indexes the name tables by the character's fname.
        /// </summary>
        string getFname(int no2)
        {

            if (Main.Characters[no2] == null) return string.Empty;
            if (no2 == playerNo && Main.Characters[no2].holdItem2 != null && Main.Characters[no2].holdItem2.name == "Anbumask")
            {
                if (Main.English) return "Unknown";
                else return "不明"; 
            }
            if (no2 == Main.Characters[playerNo].lover && main != null && main.Environment != null && main.Environment.loverName != null && main.Environment.loverName != string.Empty) return main.Environment.loverName;
            if (no2 == playerNo && main != null && main.Environment != null && main.Environment.userName != null && main.Environment.userName != string.Empty) return main.Environment.userName;
            if (no2 == playerNo && Main.Characters[no2].sex == 1) {
                if (Main.English) return "Itoh";
                else return "伊藤"; 
            }
            if (Main.English) return Main.fnamesE[Main.Characters[no2].fname];
            return Main.fnames[Main.Characters[no2].fname];
        }
        /// <summary>
        /// Same precedence as getFname. After that, eight fixed character numbers (7, 14, 22, 30,
        /// 34, 36, 40, 45) get fixed names by number, not by type, before the lname table is used.
        /// </summary>
        string getLname(int no2)
        {
            if (Main.Characters[no2] == null) return string.Empty;
            if (no2 == playerNo && Main.Characters[no2].holdItem2 != null && Main.Characters[no2].holdItem2.name == "Anbumask")
            {
                if (Main.English) return "Unknown";
                else return "不明"; 
            }
            if (no2 == Main.Characters[playerNo].lover && main != null && main.Environment != null && main.Environment.loverName != null && main.Environment.loverName != string.Empty) return main.Environment.loverName;
            if (no2 == playerNo && main != null && main.Environment != null && main.Environment.userName != null && main.Environment.userName != string.Empty) return main.Environment.userName;
            if (no2 == playerNo && Main.Characters[no2].sex == 1) {
                if (Main.English) return "Satoshi";
                else return "さとし"; 
            }
            if (Main.English)
            {
                if (no2 == 7) return "Sora";
                if (no2 == 14) return "Asato";
                if (no2 == 22) return "Kyota";
                if (no2 == 30) return "Keiya";

                if (no2 == 45) return "Rin";

                if (no2 == 34) return "Hayato";
                if (no2 == 36) return "Daiki";
                if (no2 == 40) return "Yoshiki";
            }
            else
            {
                if (no2 == 7) return "そら";
                if (no2 == 14) return "あさと";
                if (no2 == 22) return "きょうた";
                if (no2 == 30) return "けいや";

                if (no2 == 45) return "りん";

                if (no2 == 34) return "はやと";
                if (no2 == 36) return "だいき";
                if (no2 == 40) return "よしき";
            }
            // The fallback indexes the English or Japanese table by the character's lname, so
            // lname must be a valid index in both tables.
            if (Main.English) return Main.lnamesE[Main.Characters[no2].lname];
            return Main.lnames[Main.Characters[no2].lname];
        }
        /// <summary>
        /// Reads how character no2 rates this character, the reverse of this character's own
        /// reputation array. Returns 0 when CharNo is outside no2's array.
        /// </summary>
        float getReputation(int no2)
        {
            //no 自分

            if (CharNo < 0 || CharNo >= Main.Characters[no2].reputation.Length) return 0;
            return Main.Characters[no2].reputation[CharNo];
        }

        /// <summary>
        /// Changes how no2 rates no3 by v. Both indices are bounded by this character's array
        /// length, and both characters must be human (type &lt; 50), different and alive. Any
        /// failed check makes the call do nothing.
        /// </summary>
        void setReputation(int no2, int no3, float v)
        {
            //no2 はラブ度更新するキャラ　両方生きていて、どちらも人の時
            if (no2 < 0 || no2 >= reputation.Length) return;
            if (no3 < 0 || no3 >= reputation.Length) return;
            if (Main.Characters[no2].type >= 50) return;
            if (Main.Characters[no3].type >= 50) return;
            if (no2 == no3) return;
            if (Main.Characters[no2].isDead) return;
            if (Main.Characters[no3].isDead) return;

            // Emotion moves only when the rater is this character, by the same amount as the
            // rating.
            if (no2 == CharNo) emotion += v;

            // {0:f0} rounds to whole numbers: 5 shows "+5eval" in white and -7.6 shows "-8eval" in
            // red. A v of 0 shows nothing but still passes the guards.
            if(v>0) Main.Characters[no3].pointText("+"+ string.Format("{0:f0}", v) + "eval", Color.white);
            if (v < 0) Main.Characters[no3].pointText(string.Format("{0:f0}", v) + "eval", Color.red);

            Main.Characters[no2].reputation[no3] += v;
            // Clamped after adding: 298 + 5 = 303 becomes 300, and -98 - 5 becomes -100.
            if (Main.Characters[no2].reputation[no3] > 300) Main.Characters[no2].reputation[no3] = 300;
            if (Main.Characters[no2].reputation[no3] < -100) Main.Characters[no2].reputation[no3] = -100;
        }

        /// <summary>
        /// Teachers are matched first, by offset 0..5 from TeacherStartNo, to classes 1..6.
        /// Everyone else is matched by blocks of classStudentMax. Example: with classStudentMax 8,
        /// number 10 fails 10 &lt; 8, passes 10 &lt; 16, and returns 2. Numbers from
        /// 5×classStudentMax up all return 6.
        /// </summary>
        int getMyClassNo(int no2)
        {

            if (no2 == Main.TeacherStartNo) return 1;
            else if (no2 == Main.TeacherStartNo+1) return 2;
            else if (no2 == Main.TeacherStartNo+2) return 3;
            else if (no2 == Main.TeacherStartNo+3) return 4;
            else if (no2 == Main.TeacherStartNo + 4) return 5;
            else if (no2 == Main.TeacherStartNo + 5) return 6;

            if (no2 < Main.classStudentMax * 1) return 1;
            else if (no2 < Main.classStudentMax * 2) return 2;
            else if (no2 < Main.classStudentMax * 3) return 3;
            else if (no2 < Main.classStudentMax * 4) return 4;
            else if (no2 < Main.classStudentMax * 5) return 5;
            else return 6;
        }

        /// <summary>
        /// Turns character no2 to face this character. It is skipped when no2 is negative or
        /// sitting.
        /// </summary>
        void LookAtMe(int no2)
        {
            if (no2 < 0) return;
            if(Main.Characters[no2].anim)
            {
                if (Main.Characters[no2].anim.GetBool("SitDown")) return;
            }
            
            Quaternion r = Quaternion.LookRotation(transform.position - Main.CharacterObjects[no2].transform.position);
            // Keeps only the yaw, so characters stay upright even when their heights differ.
            Main.CharacterObjects[no2].transform.rotation = Quaternion.Euler(0, r.eulerAngles.y, 0);
        }

        /// <summary>
        /// Turns this character toward a target, yaw only. Equal positions are skipped because a
        /// zero direction has no defined rotation. Seated humans (type &lt; 50) do not turn, but
        /// types 50 and above turn even when seated.
        /// </summary>
        void LookAtNow(Transform target)
        {
            if (target.position == transform.position) return;
            if (type < 50)
            {
                if (anim)
                {
                    if (anim.GetBool("SitDown")) return;
                }
            }

            Quaternion r = Quaternion.LookRotation(target.position - transform.position);
            transform.rotation = Quaternion.Euler(0, r.eulerAngles.y, 0);
        }

        /// <summary>
        /// Same rules as the Transform overload, for a world point.
        /// </summary>
        void LookAtNow(Vector3 target)
        {
            if (target == transform.position) return;
            if (type < 50)
            {
                if (anim)
                {
                    if (anim.GetBool("SitDown")) return;
                }
            }

            Quaternion r = Quaternion.LookRotation(target - transform.position);
            transform.rotation = Quaternion.Euler(0, r.eulerAngles.y, 0);
        }

        /// <summary>
        /// Public form used on the kiss partner. It also ignores a missing object and this
        /// character itself.
        /// </summary>
        public void LookAtNow(int no2)
        {
            if (no2 < 0) return;
            if (Main.CharacterObjects[no2] == null) return;
            if (Main.CharacterObjects[no2].transform.position == transform.position) return;
            if (no2 == CharNo) return;

            if (type < 50)
            {
                if (anim)
                {
                    if(anim.GetBool("SitDown")) return;
                }
            }

            Quaternion r = Quaternion.LookRotation(Main.CharacterObjects[no2].transform.position - transform.position);
            transform.rotation = Quaternion.Euler(0, r.eulerAngles.y, 0);
        }

        /// <summary>
        /// The bool test on target also rejects objects Unity has already destroyed.
        /// </summary>
        void LookAtNow(GameObject target)
        {
            if (!target) return;
            if (target.transform.position == transform.position) return;
            
            if (type < 50)
            {
                if (anim)
                {
                    if (anim.GetBool("SitDown")) return;
                }
            }

            Quaternion r = Quaternion.LookRotation(target.transform.position - transform.position);
            transform.rotation = Quaternion.Euler(0, r.eulerAngles.y, 0);
        }
        /// <summary>
        /// Same as LookAtNow(Vector3) without the sitting check, so it turns seated characters too.
        /// </summary>
        void LookAtNow2(Vector3 target)
        {
            if (target == transform.position) return;

            Quaternion r = Quaternion.LookRotation(target - transform.position);
            transform.rotation = Quaternion.Euler(0, r.eulerAngles.y, 0);
        }

        /// <summary>
        /// Sets no rotation itself. It records the target and resets lookWeight and lookCount to 0
        /// so the look starts from zero weight.
        /// </summary>
        void LookAtTarget(int no2)
        {
            lookTarget = no2;
            lookWeight = 0;
            lookCount = 0;
        }

        /// <summary>
        /// Kiss between this character and no2. Both are frozen and stood up, then turned to face
        /// each other. Onlookers react, the pair is placed together, and the animation plays for
        /// 3.5 s. Emotion and reputation rise, and after 1.5 s more both return to idle and are
        /// unfrozen. It does nothing if this character has no Animator.
        /// </summary>
        IEnumerator kiss(int no2)
        {
            if (anim == null) yield break;

            stopTaklingEachOther();
            freeze = true;
            Main.Characters[no2].freeze = true;
            showTalkText(string.Empty);
            Main.Characters[no2].showTalkText(string.Empty);
            isCrouch = false;
            Main.Characters[no2].isCrouch = false;
            if (anim)
            {
                // SitDown must be cleared before the LookAtNow calls below, because they return
                // early for a seated human.
                anim.SetBool("SitDown", false);
            }
            if (Main.Characters[no2].anim)
            {
                Main.Characters[no2].anim.SetBool("SitDown", false);
            }
            LookAtNow(no2);
            Main.Characters[no2].LookAtNow(CharNo);

            // Each other character of type below 40 for whom lookable(CharNo, 10) is true reacts.
            // A type 0 onlooker either feels betrayed (it is this character's lover) or calls
            // others over, and a teacher moves to capture.
            for (int i = 0; i < Main.CharacterObjects.Count; i++)
            {
                if (i == CharNo || i == no2) continue;
                if (Main.Characters[i] == null) continue;
                if (Main.Characters[i].type >= 40) continue;

                if (Main.Characters[i].lookable(CharNo, 10))
                {
                    if (Main.Characters[i].type == 0)
                    {
                        Main.Characters[i].LookAtNow(CharNo);
                        if (Main.Characters[i].lover == CharNo)
                        {
                            main.SetMissionComplete(23);
                            // Random.Range(40, 100) gives 40..99, so the lover's rating falls by
                            // that amount through sendEval.
                            Main.Characters[i].sendEval(CharNo, -UnityEngine.Random.Range(40, 100));
                            if (Main.English) Main.Characters[i].showTalkText("drop dead!");
                            else Main.Characters[i].showTalkText("ふざけんな");
                            // The breakup happens only when the rating has dropped to 0 or below.
                            // The message is always shown on the player's character.
                            if (Main.Characters[i].reputation[CharNo] <= 0)
                            {
                                Main.Characters[i].lover = -1;

                                if (Main.English) Main.Characters[playerNo].showMessage(getName(i) + " does't love you any more");
                                else Main.Characters[playerNo].showMessage(getName(i) + "はあなたと別れました");
                            }
                        }
                        else
                        {
                            // reportNo and goalPos record whom and where; goalNo -1 keeps the
                            // point from being read as a character target. newGoal runs after
                            // these fields are set.
                            Main.Characters[i].state = (int)CharacterState.Call;
                            Main.Characters[i].goal = null;
                            Main.Characters[i].reportNo = CharNo;
                            Main.Characters[i].goalPos = transform.position;
                            Main.Characters[i].goalNo = -1;
                            Main.Characters[i].newGoal();
                            if (Main.English) Main.Characters[i].showTalkText("wow");
                            else Main.Characters[i].showTalkText("わお");
                        }
                    }

                    if (isTeacher(Main.Characters[i].type))
                    {
                        // Sets murderNo to this character and targets its object, so the teacher
                        // heads for this character itself rather than a point.
                        Main.Characters[i].state = (int)CharacterState.gotoCapture;
                        if (Main.English) Main.Characters[i].showTalkText("What are you up to?");
                        else Main.Characters[i].showTalkText("なにやってるの！？");
                        Main.Characters[i].murderNo = CharNo;
                        Main.Characters[i].goal = Main.CharacterObjects[CharNo];
                        Main.Characters[i].goalNo = CharNo;
                        Main.Characters[i].newGoal();
                    }
                }
            }

            // Because this character now faces the partner, stepping back along its forward places
            // it just in front of the partner. The gap depends on the sex pair (0.4, 0.46, 0.36 or
            // 0.4). The height term lifts it by twice the height difference: partner 1.0 and self
            // 0.95 gives +0.1.
            if (sex == 1 && Main.Characters[no2].sex == 0) transform.position = Main.CharacterObjects[no2].transform.position - transform.forward * 0.4f + (Main.Characters[no2].height - height) * Vector3.up * 2;
            if (sex == 1 && Main.Characters[no2].sex == 1) transform.position = Main.CharacterObjects[no2].transform.position - transform.forward * 0.46f + (Main.Characters[no2].height - height) * Vector3.up * 2;
            if (sex == 0 && Main.Characters[no2].sex == 0) transform.position = Main.CharacterObjects[no2].transform.position - transform.forward * 0.36f + (Main.Characters[no2].height - height) * Vector3.up * 2;
            if (sex == 0 && Main.Characters[no2].sex == 1) transform.position = Main.CharacterObjects[no2].transform.position - transform.forward * 0.4f + (Main.Characters[no2].height - height) * Vector3.up * 2;

            main.webApiInc("AllKissCount", 1);

            // A cross-fade of 0 switches to Kiss at once for both characters.
            anim.CrossFade("Kiss", 0);
            Main.Characters[no2].anim.CrossFade("Kiss", 0);

            main.SetMissionComplete(19);

            // Scaled by Main.speed4: a speed of 2 makes this wait 1.75 s.
            yield return new WaitForSeconds(3.5f / Main.speed4);
            showTalkText(string.Empty);
            Main.Characters[no2].showTalkText(string.Empty);

            // em is 10..29, and reputation gains em / 2 with integer division, so em 25 adds 12.
            // These adds go directly, not through setReputation, so its -100..300 clamp is not
            // applied here.
            int em = UnityEngine.Random.Range(10, 30);
            emotion += em;
            reputation[no2] += em / 2;
            pointText("+" + em + "emotion", new Color(1, 0.5f, 0.5f));

            em = UnityEngine.Random.Range(10, 30);
            Main.Characters[no2].emotion += em;
            Main.Characters[no2].reputation[CharNo] += em / 2;
            Main.Characters[no2].pointText("+" + em + "emotion", new Color(1, 0.5f, 0.5f));

            yield return new WaitForSeconds(1.5f / Main.speed4);

            anim.CrossFade("idle", 0);
            Main.Characters[no2].anim.CrossFade("idle", 0);
            showTalkText(string.Empty);
            Main.Characters[no2].showTalkText(string.Empty);
            freeze = false;
            Main.Characters[no2].freeze = false;
        }

        /// <summary>
        /// Desk for character no: type 2 gets the shop chair, 3 principalDesk and 4 nurse. Type 1
        /// gets the classroom Teacher object picked by offset from TeacherStartNo. Any other case,
        /// including a type 1 outside those offsets, uses studentChair[no].
        /// </summary>
        GameObject getMyDesk(int no)
        {

            if (Main.Characters[no].type == 2) return GameObject.Find("/School/shopChair");
            if (Main.Characters[no].type == 3) return principalDesk;
            if (Main.Characters[no].type == 4) return nurse;
            if (Main.Characters[no].type == 1)
            {
                if (no == Main.TeacherStartNo) return GameObject.Find("/School/ClassRoom/Teacher");
                if (no == Main.TeacherStartNo+1) return GameObject.Find("/School/ClassRoom (1)/Teacher");
                if (no == Main.TeacherStartNo + 2) return GameObject.Find("/School/ClassRoom (2)/Teacher");
                if (no == Main.TeacherStartNo + 3) return GameObject.Find("/School/ClassRoom (3)/Teacher");
                if (no == Main.TeacherStartNo + 4) return GameObject.Find("/School/ClassRoom (4)/Teacher");
                if (no == Main.TeacherStartNo + 5) return GameObject.Find("/School/ClassRoom (5)/Teacher");
            }
            return Main.studentChair[no];
        }
    }
}
