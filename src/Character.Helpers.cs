/*
 * Per-frame helpers for one character in a Unity scene: perception, movement on the NavMesh, seat
 * choice, on-screen text, switching to lessons by clock time, and animator IK. Characters are
 * addressed by index into the parallel lists Main.CharacterObjects and Main.Characters, where
 * CharNo is this character's own slot and playerNo is the slot of the controlled character. The
 * perception helpers (GetNearest0, lookable, getDot) feed LookNearestCharacter, which sets
 * lookTarget, lookWeight and lookCount; OnAnimatorIK then reads these to turn the head. The
 * NavMesh helpers switch the NavMeshAgent on before querying and off again on every return path
 * they take. calcPath turns goal, goalNo and goalBias into a path and its first waypoint NextPos.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using iRobi;
#pragma warning disable 618

namespace Yandere {
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Reacts to the character chosen as lookableNearestNo: it raises emotion while someone is
        /// near, may start following the player, and hands a new look target to OnAnimatorIK. When
        /// no one is chosen, emotion drops slowly instead.
        /// </summary>
        void LookNearestCharacter()
        {
            float dis;
            // The cached slot can point at a destroyed object, so it is refreshed through
            // GetNearest before use. A negative value other than -1 skips the refresh and also
            // fails the check below.
            int tmp_lookableNearestNo = lookableNearestNo;
            if (lookableNearestNo >= 0) {
                if (Main.CharacterObjects[lookableNearestNo] == null) {
                    lookableNearestNo = tmp_lookableNearestNo = GetNearest();
                }
            }
            if (tmp_lookableNearestNo != -1)
            {
                dis = Vector3.Distance(transform.position, Main.CharacterObjects[tmp_lookableNearestNo].transform.position);
                // The rate is per second. At 60 fps (deltaTime near 0.0167) each frame adds about
                // 0.000167, so it takes about 100 seconds within 10 units to raise emotion by 1.
                if (dis < 10)
                {
                    emotion += Time.deltaTime * 0.01f;
                }
                // This fires only when every condition holds: this character has type 0 and sex 1,
                // the seen character is the player with cosNo 4 and sex 0, the target is within 10
                // units, and this character is not already escaping, following or communicating.
                if ((type == 0) && (sex == 1) && (dis < 10) && (tmp_lookableNearestNo == playerNo) && (!isCommunicate) && (state != (int)CharacterState.escape) && (state != (int)CharacterState.escape2) && (state != (int)CharacterState.FollowMe) && Main.Characters[tmp_lookableNearestNo].cosNo == 4 && Main.Characters[tmp_lookableNearestNo].sex == 0)
                {
                    if (Main.English)
                    {
                        showTalkText("wow");
                    }
                    else
                    {
                        showTalkText("わお");
                    }
                    state = (int)CharacterState.FollowMe;
                    // Clearing goal while setting goalNo lets calcPath take goal from
                    // Main.CharacterObjects[goalNo], so the path follows the player's live
                    // position.
                    goal = null;
                    goalNo = tmp_lookableNearestNo;
                    newGoal();
                }
                // This runs only once per new target, within 8 units. A greeting appears only if
                // the balloon is currently empty and the character is on its way to school.
                if (dis <8 && lookTarget != tmp_lookableNearestNo)
                {
                    if (fukidasi && fukidasi.text == string.Empty)
                    {
                        if (state == (int)CharacterState.gotoSchool)
                        {
                            if (Main.English)
                            {
                                showTalkText("Good morning");
                            }
                            else
                            {
                                showTalkText("おはー");
                            }
                        }
                    }
                    lookTarget = tmp_lookableNearestNo;
                    // Resetting weight and count makes OnAnimatorIK fade the head turn in from
                    // zero and allows up to four fresh glances at the new target.
                    lookWeight = 0;
                    lookCount = 0;
                }
            }
            else
            {
                emotion -= Time.deltaTime * 0.01f;
            }
        }

        /// <summary>
        /// Pushes this character out of overlap with its neighbours and then snaps it onto the
        /// NavMesh. The push is the average of one vector per neighbour inside radius r, each
        /// pointing away from that neighbour with a length equal to the overlap (r - d).
        /// </summary>
        void personalSpace()
        {
            if (Main.CharacterObjects == null)
            {
                return;
            }
            float r = 1.1f;
            if (state == (int)CharacterState.gotoCapture)
            {
                // The radius is wider while moving in to capture.
                r = 1.2f;
            }
            Vector3 resultVec = Vector3.zero;
            int n = 0;
            for (int i = 0; i < Main.CharacterObjects.Count; i++)
            {
                if (i == CharNo || Main.CharacterObjects[i] == null)
                {
                    continue;
                }
                float d = Vector3.Distance(transform.position, Main.CharacterObjects[i].transform.position);
                // An exact overlap has no direction to push along, so the character is pushed
                // straight backwards by the full radius.
                if (d == 0)
                {
                    n++;
                    resultVec += -transform.forward * (r - d);
                }
                else if (d <= r)
                {
                    n++;
                    // Example: one neighbour 0.6 units due east with r = 1.1 gives a push of 0.5
                    // west. With a second neighbour 0.9 units due north, the pushes are 0.5 west
                    // and 0.2 south, and after averaging the result is 0.25 west plus 0.1 south.
                    resultVec += (transform.position - Main.CharacterObjects[i].transform.position).normalized * (r - d);
                }
            }
            if (n == 0)
            {
                return;
            }
            // Averaging keeps the push small in a crowd, because opposing neighbours cancel each
            // other out instead of adding up.
            resultVec /= n;
            NavMeshHit navHit = new NavMeshHit();
            if (agent)
            {
                if (agent.enabled == false)
                {
                    agent.enabled = true;
                    agent.updatePosition = true;
                    agent.updateRotation = true;
                }
                // The search radius grows by 0.2 each step starting from 0, so the nearest NavMesh
                // point is taken. If nothing is found within about 2 units, the character stays
                // where it was.
                for (float dis = 0; dis <= 2.0f; dis += 0.2f)
                {
                    if (NavMesh.SamplePosition(transform.position + resultVec, out navHit, dis, NavMesh.AllAreas))
                    {
                        // The agent is turned off right after the position is moved directly, so
                        // the agent does not take over that position.
                        transform.position = navHit.position;
                        agent.enabled = false;
                        return;
                    }
                }
                agent.enabled = false;
            }
        }

        /// <summary>
        /// Picks a random NavMesh point around pos0 at least dis/2 away, with up to 20 attempts. It
        /// returns pos0 unchanged if every attempt fails. The agent must be assigned here, and it
        /// is left disabled.
        /// </summary>
        Vector3 getEscapePos(Vector3 pos0, float dis)
        {
            Vector3 vec = pos0;
            if (agent.enabled == false)
            {
                agent.enabled = true;
                agent.updatePosition = true;
                agent.updateRotation = true;
            }
            NavMeshHit navHit = new NavMeshHit();
            for (int i = 0; i < 20; i++)
            {
                vec = pos0;
                // Candidates come from a square of half-width dis on world axes, with only ±0.3 of
                // height jitter so they stay near the same floor.
                vec += Vector3.forward * UnityEngine.Random.Range(-dis, dis);
                vec += Vector3.right * UnityEngine.Random.Range(-dis, dis);
                vec += Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f);
                // Example with dis = 10: an offset of (3, 0, 2) has length about 3.6, which is
                // under 5, so it is rejected. An offset of (6, 0, -4) has length about 7.2 and is
                // tried.
                if (Vector3.Distance(pos0, vec) < dis * 0.5f)
                {
                    continue;
                }
                // Area mask 1 limits the match to the first NavMesh area, searched within 3 units
                // of the candidate.
                if (NavMesh.SamplePosition(vec, out navHit, 3.0f, 1))
                {
                    vec = navHit.position;
                    agent.enabled = false;
                    return vec;
                }
            }
            agent.enabled = false;
            return pos0;
        }

        /// <summary>
        /// Works like the overload above, but around the current position, with height jitter as
        /// large as dis. The fallback is the current position.
        /// </summary>
        Vector3 getEscapePos(float dis)
        {
            Vector3 vec = Vector3.zero;
            NavMeshHit navHit = new NavMeshHit();
            Vector3 pos0 = transform.position;
            if (agent.enabled == false)
            {
                agent.enabled = true;
                agent.updatePosition = true;
                agent.updateRotation = true;
            }
            for (int i = 0; i < 20; i++)
            {
                vec = transform.position;
                vec += Vector3.forward * UnityEngine.Random.Range(-dis, dis);
                vec += Vector3.right * UnityEngine.Random.Range(-dis, dis);
                // Because height is randomised by the full ±dis, part of the distance that passes
                // the dis/2 test can be vertical. The NavMesh snap then pulls the point back onto
                // a floor.
                vec += Vector3.up * UnityEngine.Random.Range(-dis, dis);
                if (Vector3.Distance(pos0, vec) < dis * 0.5f)
                {
                    continue;
                }
                if (NavMesh.SamplePosition(vec, out navHit, 3.0f, 1))
                {
                    vec = navHit.position;
                    agent.enabled = false;
                    return vec;
                }
            }
            agent.enabled = false;
            return transform.position;
        }

        /// <summary>
        /// Random wander target for the next move. The offsets use the character's own forward and
        /// right axes instead of world axes; otherwise it follows getEscapePos(float).
        /// </summary>
        Vector3 getZombieNextPos(float dis)
        {
            if (agent.enabled == false)
            {
                agent.enabled = true;
                agent.updatePosition = true;
                agent.updateRotation = true;
            }
            Vector3 ret = Vector3.zero;
            NavMeshHit navHit = new NavMeshHit();
            Vector3 pos0 = transform.position;
            for (int i = 0; i < 20; i++)
            {
                ret = transform.position;
                ret += transform.forward * UnityEngine.Random.Range(-dis, dis);
                ret += transform.right * UnityEngine.Random.Range(-dis, dis);
                ret += Vector3.up * UnityEngine.Random.Range(-dis, dis);
                if (Vector3.Distance(pos0, ret) < dis * 0.5f)
                {
                    continue;
                }
                if (NavMesh.SamplePosition(ret, out navHit, 3.0f, 1))
                {
                    ret = navHit.position;
                    agent.enabled = false;
                    return ret;
                }
            }
            agent.enabled = false;
            return transform.position;
        }

        void SplashBlood(Transform tr)
        {
            // The "Blood" resource is loaded and spawned at tr's position and rotation only when
            // Main.BloodOk allows it.
            if (Main.BloodOk)
            {
                Instantiate(Resources.Load("Blood"), tr.position, tr.rotation);
            }
        }

        /// <summary>
        /// Straight-line distance between this character's object and slot no2. Both slots must be
        /// non-null.
        /// </summary>
        float getDistance(int no2)
        {
            return Vector3.Distance(Main.CharacterObjects[CharNo].transform.position, Main.CharacterObjects[no2].transform.position);
        }

        /// <summary>
        /// This value is not normalised: it equals the distance to no2 times the cosine of the
        /// angle from this character's forward. The thresholds used by callers are therefore in
        /// world units. At 5 units, a target 90° to the side gives 0, and one directly behind gives
        /// -5.
        /// </summary>
        float getDot(int no2)
        {
            return Vector3.Dot(Main.CharacterObjects[CharNo].transform.forward, Main.CharacterObjects[no2].transform.position - Main.CharacterObjects[CharNo].transform.position);
        }

        /// <summary>
        /// The same unnormalised front test, seen from character no2 towards character no3.
        /// </summary>
        float getDot(int no2, int no3)
        {
            return Vector3.Dot(Main.CharacterObjects[no2].transform.forward, Main.CharacterObjects[no3].transform.position - Main.CharacterObjects[no2].transform.position);
        }

        float getHP(int no2)
        {
            return Main.Characters[no2].hp;
        }

        /// <summary>
        /// True when character no2 is closer than maxDis, not clearly behind this one, and nothing
        /// on layer mask 1 lies between the two heads. Slots out of range, empty slots and missing
        /// heads all return false before any vector maths.
        /// </summary>
        bool lookable(int no2, float maxDis)
        {
            if (no2 < 0 || no2 >= Main.Characters.Count)
            {
                return false;
            }
            if (Main.Characters[no2] == null)
            {
                return false;
            }
            //20190624追加 見回り対象消す時Nullになる
            if(Main.Characters[no2].playerHead == null)
            {
                return false;
            }
            //20191102 追加 playerHeadがnull時に落ちる場合がある
            if (playerHead == null)
            {
                return false;
            }

            if (no2 < 0)
            {
                return false;
            }
            float dis = getDistance(no2);
            float dot = getDot(no2);

            // Because the dot is in world units, -0.15 allows targets beside the character or just
            // behind the shoulder line, no matter how far away they are.
            if (dis < maxDis && dot > -0.15f)
            {
                RaycastHit hit;
                // The line runs head to head, so low obstacles that block only the bodies do not
                // hide a target.
                if (!Physics.Linecast(playerHead.transform.position, Main.Characters[no2].playerHead.transform.position, out hit, 1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets main.isZombie when any other living character of type 50 or higher is within 20
        /// units horizontally and 3 units vertically. The flag is cleared first, so it reflects
        /// only this check.
        /// </summary>
        void ZombieModeCheck()
        {
            main.isZombie = false;
            for (int i = 0; i < Main.CharacterObjects.Count; i++)
            {
                if (CharNo == i || Main.CharacterObjects[i] == null)
                {
                    continue;
                }
                Character cc = Main.Characters[i];
                if (cc.isDead)
                {
                    continue;
                }
                else if (cc.type < 50)
                {
                    continue;
                }
                Vector3 pos = Main.CharacterObjects[i].transform.position;
                // Height is measured apart, so a character on another floor directly overhead does
                // not count even when its horizontal distance is small.
                float dy = Mathf.Abs(pos.y - transform.position.y);
                pos.y = transform.position.y;
                float dis = Vector3.Distance(transform.position, pos);
                if (dy < 3 && dis < 20)
                {
                    main.isZombie = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Kind codes for GetNearest0: 0 any living, 1 dead, 2 living teacher, 3 living with type
        /// below 50, 4 living with type 50 or more, 5 living with isMobile, 6 dead with type below
        /// 50, 7 anyone.
        /// </summary>
        int GetNearest()
        {
            return GetNearest0(0);
        }
        int GetNearestDead()
        {
            return GetNearest0(1);
        }
        int GetNearestTeacher()
        {
            return GetNearest0(2);
        }
        int GetNearestHumanDead()
        {
            return GetNearest0(6);
        }
        int GetNearestHuman()
        {
            return GetNearest0(3);
        }
        int GetNearestZombie()
        {
            return GetNearest0(4);
        }
        int GetNearestMobile()
        {
            return GetNearest0(5);
        }
        int GetNearestAll()
        {
            return GetNearest0(7);
        }

        /// <summary>
        /// Returns the slot of the nearest visible character that matches kind, or -1 if none
        /// matches. For a non-player character with kinds 3, 4 and 2, the cached lookableNearestNo
        /// is returned first if its type fits, without checking distance or visibility.
        /// </summary>
        int GetNearest0(int kind)
        {
            if (CharNo != playerNo)
            {
                if (kind == 3 && lookableNearestNo != -1)
                {
                    //これだけだと死体や携帯を見続ける場合がある
                    //20190110 生きている人間を見ている決定部で失敗した場合リターンしないように追加
                    if (Main.Characters[lookableNearestNo] != null && Main.Characters[lookableNearestNo].type < 50)
                    {
                        return lookableNearestNo;
                    }
                }
                if (kind == 4 && lookableNearestNo != -1)
                {
                    if (Main.Characters[lookableNearestNo] != null)
                    {
                        if (Main.Characters[lookableNearestNo].type >= 50)
                        {
                            return lookableNearestNo;
                        }
                    }
                }
                if (kind == 2 && lookableNearestNo != -1)
                {
                    if (Main.Characters[lookableNearestNo] != null)
                    {
                        // This shortcut accepts only types 1–3. Teachers of type 4 or 45, which
                        // isTeacher also accepts, are found only by the full scan below.
                        int t = Main.Characters[lookableNearestNo].type;
                        if (t >= 1 && t <= 3)
                        {
                            return lookableNearestNo;
                        }
                    }
                }
            }

            // The value 999 is the starting best distance, so characters beyond it are never
            // chosen.
            float d_near = 999;
            int ret = -1;
            for (int i = 0; i < Main.CharacterObjects.Count; i++)
            {
                if (CharNo == i || Main.CharacterObjects[i] == null)
                {
                    continue;
                }
                Character cc = Main.Characters[i];
                //transform.position を見てしまうので飛ばす
                if (cc.isExit)
                {
                    continue;
                }
                if (cc.playerHead == null)
                {
                    continue;
                }

                if (kind != 1 && kind != 6 && kind != 7 && cc.isDead)
                {
                    continue;
                }
                if (kind == 1 && !cc.isDead)
                {
                    continue;
                }
                if (kind == 2 && !isTeacher(cc.type))
                {
                    continue;
                }
                if (kind == 3 && cc.type >= 50)
                {
                    continue;
                }
                if (kind == 4 && cc.type < 50)
                {
                    continue;
                }
                if (kind == 5 && !cc.isMobile)
                {
                    continue;
                }
                if (kind == 6 && !cc.isDead)
                {
                    continue;
                }
                if (kind == 6 && cc.type >= 50)
                {
                    continue;
                }
                float d = getDistance(i);
                if (!cc.isGoal)
                {
                    // Characters that are not at their goal look 5% closer, so moving characters
                    // win ties. Example: a moving character at 10.4 scores 9.88 and beats a seated
                    // one at 10.
                    d *= 0.95f;
                }
                float dt = getDot(i);

                // Since getDot is in units, more than 0.2 units behind is rejected beyond 3 units,
                // and more than 0.4 units behind is rejected when closer.
                if (d > 3 && dt < -0.2f)
                {
                    continue;
                }
                if (d < 3 && dt < -0.4f)
                {
                    continue;
                }

                // Within 1.5 units no line of sight is needed. Farther away, this character's head
                // must exist and the line to the other head must be clear on layer mask 1. Note
                // that hit is a class member, also written by the aiming raycasts.
                if (d < d_near && d < 1.5f)
                {
                    d_near = d;
                    ret = i;
                }
                else if (d < d_near && playerHead && !Physics.Linecast(playerHead.transform.position, cc.playerHead.transform.position, out hit, 1))
                {
                    d_near = d;
                    ret = i;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds path from the current position to the goal and sets index, length and NextPos for
        /// the mover. The agent is switched on and then off again around the NavMesh calls.
        /// </summary>
        void calcPath()
        {
            if (agent)
            {
                if (agent.enabled == false)
                {
                    agent.enabled = true;
                    agent.updatePosition = true;
                    agent.updateRotation = true;
                }
            }
            // Without an explicit goal object, the character at goalNo becomes the goal, so paths
            // follow a moving character.
            if (goalNo >= 0 && goal == null && Main.CharacterObjects[goalNo] != null)
            {
                goal = Main.CharacterObjects[goalNo];
                goalPos = goal.transform.position;
            }
            if (goal != null)
            {
                goalPos = goal.transform.position;
            }
            // goalBias shifts the destination after the live goal position has been read.
            goalPos += goalBias;
            NavMeshHit navHit = new NavMeshHit();
            // The destination is snapped onto the NavMesh with search radii of 0.1, 0.4, … up to
            // 1.9. If none match, the raw position is passed to CalculatePath.
            for (float dis = 0.1f; dis < 2; dis += 0.3f)
            {
                if (NavMesh.SamplePosition(goalPos, out navHit, dis, NavMesh.AllAreas))
                {
                    goalPos = navHit.position;
                    break;
                }
            }
            NavMesh.CalculatePath(transform.position, goalPos, NavMesh.AllAreas, path);
            updateBiasPath(0.5f);
            // Corner 0 of a calculated path is the start point, so walking begins at corner 1.
            index = 1;
            length = path.corners.Length;
            if (agent.enabled)
            {
                agent.enabled = false;
            }
            NextPos = Vector3.zero;
            // A failed or single-point path leaves NextPos at Vector3.zero, which callers see as
            // having no next point.
            if (path.corners.Length >= 2)
            {
                NextPos = path.corners[1];
            }
        }

        void updateBiasPath(float dis)
        {
        }

        public bool isAnime(string name)
        {
            // This reads the stored _stateInfo instead of querying the Animator, so the result is
            // only as current as the last time that field was refreshed.
            return _stateInfo.IsName(name);
        }
        bool isAnimeTransit(string name)
        {
            return _transitionInfo.IsName(name);
        }

        /// <summary>
        /// Reserves a random free seat the character likes and sets it as goal. If none is found,
        /// the goal falls back to the character's own desk.
        /// </summary>
        void getSeat()
        {
            int seatNo = 10;
            if (state == (int)CharacterState.gotoShop) seatNo = 30; //図書館窓側

            goal = null;
            // There are FreeSeats.Length × 10 random tries. The integer Random.Range excludes its
            // upper bound, so r lies in 0..seatNo inclusive.
            for (int i = 0; i < Main.FreeSeats.Length * 10; i++)
            {
                int r = UnityEngine.Random.Range(0, seatNo + 1);
                if (Main.FreeSeats[r] == -1 && isLikeSeat(r) >= 0)
                {
                    // The chair object is looked up by its scene path, so the chair names must
                    // keep the "Chair (n)" numbering that matches the seat index.
                    goal = GameObject.Find("/School/FreeSeat/Chair (" + r + ")");
                    // FreeSeats marks the seat as taken by this character, and sittingSeat = -1
                    // means reserved but not yet sat in. updateSeat later writes CharNo there.
                    Main.FreeSeats[r] = CharNo;
                    Main.sittingSeat[r] = -1;
                    return;
                }
            }
            goal = getMyDesk(CharNo);
        }

        bool isSitingEnjoySeat()
        {
            // True only for a seat this character is actually sitting in (sittingSeat, not just
            // reserved) that isLikeSeatNow rates above 0.
            for (int i = 0; i < Main.FreeSeats.Length; i++)
            {
                if (Main.sittingSeat[i] == CharNo && isLikeSeatNow(i) > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Turns every reservation held by this character into occupancy. Each call adds 10 emotion
        /// again for each liked seat while this holds.
        /// </summary>
        void updateSeat()
        {
            for (int i = 0; i < Main.FreeSeats.Length; i++)
            {
                if (Main.FreeSeats[i] == CharNo)
                {
                    Main.sittingSeat[i] = CharNo;
                    if (isLikeSeatNow(i) > 0)
                    {
                        emotion += 10;
                    }
                }
            }
        }

        void showActionText(string text)
        {
            // Comparing against the raw text from the last call skips re-translating and
            // re-assigning the UI text when the text has not changed. The three functions below
            // keep their own last value in the same way.
            if (text != preAction)
            {
                ActionText.text = main.transLang(text);
                preAction = text;
            }
        }
        void showActionText1(string text)
        {
            if (text != preAction1)
            {
                ActionText1.text = main.transLang(text);
                preAction1 = text;
            }
        }
        void showActionText2(string text)
        {
            if (text != preAction2)
            {
                ActionText2.text = main.transLang(text);
                preAction2 = text;
            }
        }
        void showActionStatic(string text)
        {
            if (text != preActionStatic)
            {
                ActionStatic.text = main.transLang(text);
                preActionStatic = text;
            }
        }

        /// <summary>
        /// Shows, or with an empty string hides, this character's speech balloon. Non-empty text is
        /// translated, displayed, logged to the timeline when talkingNo is set, and given a display
        /// timer.
        /// </summary>
        public void showTalkText(string text)
        {
            if (fukidasi == null)
            {
                return;
            }
            if (text == preTalkText)
            {
                return;
            }
            // Empty text hides both the balloon image and its object, and skips translation and
            // the timeline.
            if (text == string.Empty)
            {
                fukidasi.text = text;
                preTalkText = text;
                FukidasiImage.enabled = false;
                Fukidasi.SetActive(false);
                return;
            }
            text = main.transLang(text);
            fukidasi.text = text;
            FukidasiImage.enabled = true;
            Fukidasi.SetActive(true);
            preTalkText = text;
            if (talkingNo >= 0)
            {
                main.addTimeline(CharNo, talkingNo, text);
            }
            // The player's balloon gets a much shorter timer (8) than other characters' (60).
            ballonTalkTimer = 60;
            if (CharNo == playerNo)
            {
                ballonTalkTimer = 8;
            }
        }

        /// <summary>
        /// Sets the shared game message. Empty text clears it without touching mesTimer. Any other
        /// text is translated and resets mesTimer to 11.
        /// </summary>
        public void showMessage(string text)
        {
            if (main == null)
            {
                return;
            }
            if (text == string.Empty)
            {
                gameMessage.text = string.Empty;
                return;
            }
            gameMessage.text = main.transLang(text);
            if (text != string.Empty)
            {
                mesTimer = 11;
            }
        }

        bool isTeacher(int type0)
        {
            // Teacher types are 1 through 4 and 45.
            if (type0 >= 1 && type0 <= 4)
            {
                return true;
            }
            if (type0 == 45)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the clock is in a lesson window, sends free-time characters below type 40 to their
        /// class place and asks for a new route.
        /// </summary>
        void stateCheckUpdate()
        {
            int lessonTime = -1;
            // main.datetime counts seconds from midnight. Lessons are the first 30 minutes of
            // hours 8, 9, 10, 11, 13 and 14. Example: 34200 is 9:30, which equals 9*3600 + 1800
            // and so is already outside the 9 o'clock window.
            if (main.datetime >= 8 * 3600 && main.datetime < 8 * 3600 + 30 * 60)
            {
                lessonTime = 1;
            }
            if (main.datetime >= 9 * 3600 && main.datetime < 9 * 3600 + 30 * 60)
            {
                lessonTime = 1;
            }
            if (main.datetime >= 10 * 3600 && main.datetime < 10 * 3600 + 30 * 60)
            {
                lessonTime = 1;
            }
            if (main.datetime >= 11 * 3600 && main.datetime < 11 * 3600 + 30 * 60)
            {
                lessonTime = 1;
            }
            if (main.datetime >= 13 * 3600 && main.datetime < 13 * 3600 + 30 * 60)
            {
                lessonTime = 1;
            }
            if (main.datetime >= 14 * 3600 && main.datetime < 14 * 3600 + 30 * 60)
            {
                lessonTime = 1;
            }

            if (state == (int)CharacterState.freetime && lessonTime == 1)
            {
                if (type < 40)
                {
                    state = (int)CharacterState.gotoClassRoom;
                    if (type == 2)
                    {
                        goal = GameObject.Find("/School/shopChair");
                    }
                    else if (type == 4)
                    {
                        goal = GameObject.Find("/WayPoint/nurse");
                    }
                    else
                    {
                        // Slots below Main.TeacherStartNo use their own desks. From TeacherStartNo
                        // upward, offsets 0–5 map to Chair to Chair (5) and offset 7 maps to Chair
                        // (6). Other offsets match no branch and keep the previous goal.
                        if (CharNo < Main.TeacherStartNo) //not teacher
                        {
                            goal = getMyDesk(CharNo);
                        }
                        else
                        {
                            if (CharNo == Main.TeacherStartNo)
                            {
                                goal = GameObject.Find("/School/TeacherRoom/Chair");
                            }
                            if (CharNo == Main.TeacherStartNo + 1)
                            {
                                goal = GameObject.Find("/School/TeacherRoom/Chair (1)");
                            }
                            if (CharNo == Main.TeacherStartNo + 2)
                            {
                                goal = GameObject.Find("/School/TeacherRoom/Chair (2)");
                            }
                            if (CharNo == Main.TeacherStartNo + 3)
                            {
                                goal = GameObject.Find("/School/TeacherRoom/Chair (3)");
                            }
                            if (CharNo == Main.TeacherStartNo + 4)
                            {
                                goal = GameObject.Find("/School/TeacherRoom/Chair (4)");
                            }
                            if (CharNo == Main.TeacherStartNo + 5)
                            {
                                goal = GameObject.Find("/School/TeacherRoom/Chair (5)");
                            }
                            if (CharNo == Main.TeacherStartNo + 7)
                            {
                                goal = GameObject.Find("/School/TeacherRoom/Chair (6)");
                            }
                        }
                    }
                    // goalNo = -1 stops calcPath from replacing this goal object with a character
                    // from the list.
                    goalNo = -1;
                    newGoal();
                }
            }
        }

        /// <summary>
        /// Unity's IK pass. Body placement is set first, then hand grips, hand-holding, aiming and
        /// head look-at. Later bodyPosition writes override earlier ones in the same pass.
        /// </summary>
        void OnAnimatorIK()
        {
            if (skinRender && skinRender.enabled == false)
            {
                return;
            }
            if (isRagDoll)
            {
                return;
            }
            //PlayerSelect
            if (!main.loadComplete)
            {
                return;
            }
            if (!anim)
            {
                return;
            }
            if (isDead || isExit)
            {
                return;
            }
            if (isGoal && isAnime("SitDown2"))
            {
                // A seated character in the SitDown2 pose looks 4 units straight ahead.
                anim.SetLookAtWeight(1.0f, 0.4f, 0.3f, 0.3f, 1);
                anim.SetLookAtPosition(transform.position + transform.forward * 4);
            }
            if (isGoal && sex == 1)
            {
                if (isAnime("SitDown") || isAnime("SitDown2"))
                {
                    if (CharNo == playerNo && !Main.Auto)
                    {
                        // The player under manual control gets a slightly lower, further-forward
                        // hip than other seated characters (0.62 against 0.71 up).
                        anim.bodyPosition = transform.position - transform.forward * 0.155f + Vector3.up * 0.62f;
                    }
                    else
                    {
                        anim.bodyPosition = transform.position - transform.forward * 0.165f + Vector3.up * 0.71f;
                    }
                }
            }
            // The body is lowered in water, and even lower when crouching. For the player, the
            // shared shadow is also moved 1.8 below.
            if (!isSki)
            {
                if (inWater && !isCrouch)
                {
                    Debug.Log("inWater down!");
                    if (mecanim)
                    {
                        anim.bodyPosition = mecanim.transform.position + Vector3.down * 0.8f;
                    }
                    else
                    {
                        anim.bodyPosition = transform.position + Vector3.down * 0.8f;
                    }
                }
                if (inWater && isCrouch)
                {
                    if (mecanim)
                    {
                        anim.bodyPosition = mecanim.transform.position + Vector3.down * 1.35f;
                    }
                    else
                    {
                        anim.bodyPosition = transform.position + Vector3.down * 1.35f;
                    }
                }
                if (inWater && CharNo == playerNo)
                {
                    main.shadow.transform.position = transform.position + Vector3.down * 1.8f;
                }
            }
            if (CharNo == playerNo)
            {
                if (transform.position.y <= -1.2f)
                {
                    anim.bodyPosition = transform.position + Vector3.up * 0.6f;
                }
            }
            if (isStraddle != -1 && CharNo == playerNo)
            {
                anim.bodyPosition = transform.position + Vector3.up * 0.8f;

            }
            // Once the game is over, only body placement is done, with no grips, aiming or
            // look-at.
            if (Main.isGameOver)
            {
                return;
            }
            if (isJump)
            {
                // Subtracting Vector3.down raises the body by 0.9 while jumping.
                anim.bodyPosition = transform.position - Vector3.down * 0.9f;
            }
            if (kasa != null)
            {
                SetIk3(AvatarIKGoal.LeftHand, kasa.transform.position + Vector3.down * 0.72f - transform.forward * 0.2f);
            }
            // Holding the cart puts both hands on the grips and returns, so hand-holding, aiming
            // and look-at are skipped this pass.
            if (holdItem != null && holdItem.name == "cart" && BikeRightGrip != null)
            {
                // The current IK position is subtracted here and added back inside SetIk2, so the
                // net goal is exactly the grip position.
                Vector3 diff = anim.GetIKPosition(AvatarIKGoal.RightHand);
                Vector3 diff1 = anim.GetIKPosition(AvatarIKGoal.LeftHand);
                SetIk2(AvatarIKGoal.RightHand, BikeRightGrip.transform.position - diff, BikeRightGrip.transform.rotation);
                SetIk2(AvatarIKGoal.LeftHand, BikeLeftGrip.transform.position - diff1, BikeLeftGrip.transform.rotation);
                return;
            }
            else if (isMobile && CharNo == playerNo)
            {
                // On a mobile, the player's hands and feet go to the grips and foot points, the
                // body goes to the gravity object, and the head looks at BikeLookAt.
                Vector3 diff = anim.GetIKPosition(AvatarIKGoal.RightHand);
                Vector3 diff1 = anim.GetIKPosition(AvatarIKGoal.LeftHand);

                SetIk2(AvatarIKGoal.RightHand, BikeRightGrip.transform.position - diff, BikeRightGrip.transform.rotation);
                SetIk2(AvatarIKGoal.LeftHand, BikeLeftGrip.transform.position - diff1, BikeLeftGrip.transform.rotation);
                {
                    Vector3 diff0 = anim.GetIKPosition(AvatarIKGoal.RightFoot);
                    Vector3 diff10 = anim.GetIKPosition(AvatarIKGoal.LeftFoot);
                    SetIk(AvatarIKGoal.RightFoot, BikeRightFoot.transform.position - diff0, Quaternion.identity);
                    SetIk(AvatarIKGoal.LeftFoot, BikeLeftFoot.transform.position - diff10, Quaternion.identity);
                }
                anim.bodyPosition = gravity.transform.position;
                anim.SetLookAtWeight(1.0f, 1.0f, 0, 0, 1);
                anim.SetLookAtPosition(BikeLookAt.transform.position);
            }



            // The hand positions are stored so that a partner can read them for hand-holding. The
            // value read is whichever one that character stored last.
            RightHandPos = anim.GetIKPosition(AvatarIKGoal.RightHand);
            LeftHandPos = anim.GetIKPosition(AvatarIKGoal.LeftHand);
            if (CharNo == playerNo && isHandShake && lover >= 0 && !isMobile)
            {
                if (isStraddle == -1 && !isSki)
                {
                    Vector3 vec = Main.CharacterObjects[lover].transform.position - transform.position;
                    float dot = Vector3.Dot(transform.right, vec.normalized);
                    float dot2 = Vector3.Dot(transform.forward, Main.CharacterObjects[lover].transform.forward);
                    // dot tells which side the partner is on, and dot2 tells whether both face the
                    // same way. Side by side facing the same way, a partner on the right gets this
                    // right hand joined to their left; when facing opposite ways, it is right to
                    // right.
                    if (dot2 > 0)
                    {
                        if (dot > 0)
                        {
                            SetIk3(AvatarIKGoal.RightHand, Main.Characters[lover].LeftHandPos);
                        }
                        else
                        {
                            SetIk3(AvatarIKGoal.LeftHand, Main.Characters[lover].RightHandPos);
                        }
                    }
                    else
                    {
                        if (dot > 0)
                        {
                            SetIk3(AvatarIKGoal.RightHand, Main.Characters[lover].RightHandPos);
                        }
                        else
                        {
                            SetIk3(AvatarIKGoal.LeftHand, Main.Characters[lover].LeftHandPos);
                        }
                    }
                }
            }
            if ((CharNo == playerNo) && (type < 50) &&  isAimWeapon() && !isCrouch && !isJump && !isDead && gunfire != null)
            {
                if (model == 2 || model == 3)
                {
                    if (isPistol())
                    {
                    }
                }

                Vector3 fp = gunfire.position;
                Vector3 fp1 = Camera.main.transform.forward;

                // The aiming raycasts hit only the "Ignore Raycast" and "Default" layers, unless
                // changed below.
                int layerMask = LayerMask.GetMask("Ignore Raycast", "Default");

                bool mobileAimed = false;
                if (isMobile && mobileNo == 4)
                {
                    // Aiming with mobile 4 uses the barrel direction (gunfire.forward) instead of
                    // the camera. It is allowed when not on iOS, or on iOS once playCount reaches
                    // 10.
                    if (!Main.iOS || main.Environment.playCount >= 10)
                    {
                        if (Physics.Raycast(fp, gunfire.forward, out hit, 150, layerMask))
                        {
                            gunTarget.position = hit.point;
                            Main.isGunUse = true;
                            crosshair.enabled = true;
                            crosshair2.enabled = false;
                            crosshair.rectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, gunTarget.position);
                        }
                        else
                        {
                            gunTarget.position = fp + gunfire.forward * 40;
                            crosshair.enabled = false;
                            crosshair2.enabled = true;
                            crosshair2.rectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, gunTarget.position);
                        }
                        gunLine(gunfire.position, gunTarget.position);
                        mobileAimed = true;
                    }
                }
                if (!mobileAimed)
                {
                    float dot = Vector3.Dot(transform.forward, Camera.main.transform.forward);
                    // The character faces away from the camera (forward·camera forward < 0.1), so
                    // both crosshairs are hidden. With ammo and standing, the line is drawn 20
                    // units along the barrel.
                    if (dot < 0.1f)
                    {
                        crosshair.enabled = false;
                        crosshair2.enabled = false;
                        if (reload > 0 && !isCrouch)
                        {
                            gunLine(fp, fp + gunfire.forward * 20);
                        }
                    }
                    else
                    {
                        if (isItemHave == 119) //kasa
                        {
                            // A layer mask of -1 lets this item's ray hit every layer.
                            layerMask = -1;
                        }
                        // The ray starts at the muzzle but follows the camera's forward, so the
                        // point hit is what the crosshair shows. A miss places the target 20 units
                        // out and shows crosshair2 instead.
                        if (Physics.Raycast(fp, fp1, out hit, 150, layerMask))
                        {
                            gunTarget.position = hit.point;
                            Main.isGunUse = true;
                            crosshair.enabled = true;
                            crosshair2.enabled = false;
                            crosshair.rectTransform.position = RectTransformUtility.WorldToScreenPoint(mainCamera, gunTarget.position);
                        }
                        else
                        {
                            gunTarget.position = fp + fp1 * 20;
                            crosshair.enabled = false;
                            crosshair2.enabled = true;
                            crosshair2.rectTransform.position = RectTransformUtility.WorldToScreenPoint(mainCamera, gunTarget.position);
                        }
                        if (reload > 0 && !isCrouch)
                        {
                            gunLine(gunfire.position, gunTarget.position);
                        }
                        else
                        {
                            gunLine(Vector3.zero, Vector3.zero);
                        }
                        anim.SetLookAtWeight(1.0f, 0.4f, 0.3f, 0.3f, 1);
                        anim.SetLookAtPosition(gunTarget.position);
                    }
                }
            }
            // A target whose object or head has gone is dropped before any head look-at is
            // applied.
            if (lookTarget != -1 && (Main.CharacterObjects[lookTarget] == null || Main.Characters[lookTarget].playerHead == null))
            {
                lookTarget = -1;
            }
            if (lookTarget != -1)
            {
                // The player under manual control never turns the head towards characters.
                if (CharNo == playerNo && !Main.Auto)
                {
                    return;
                }
                // Targets 2 or more units above or below are ignored for this pass but kept as
                // lookTarget.
                if (Main.CharacterObjects[lookTarget].transform.position.y >= transform.position.y + 2)
                {
                    return;
                }
                else if (Main.CharacterObjects[lookTarget].transform.position.y <= transform.position.y - 2)
                {
                    return;
                }
                float d = Vector3.Distance(Main.CharacterObjects[lookTarget].transform.position, transform.position);
                float dot = Vector3.Dot(transform.forward, Main.CharacterObjects[lookTarget].transform.position - transform.position);
                // Looking is limited to targets in front, between 1 and 4 units away, and to four
                // glances. lookWeight rises by 1 per second, and each rise through 1.0 counts as
                // one glance.
                if(dot > 0 && d > 1 && d < 4 && lookCount < 4)
                {
                    if (lookWeight < 1.0f && lookWeight + Time.deltaTime >= 1.0f)
                    {
                        lookCount++;
                    }
                    lookWeight += Time.deltaTime;
                    if(lookWeight >= 1.0f)
                    {
                        lookWeight = 1;
                    }
                    anim.SetLookAtWeight(lookWeight, 0.2f, 0.5f, 0.6f, 1);
                    // The look point is 0.2 above the target's head, lowered by 0.6 for a target
                    // standing in water and by 1.4 for one crouching in water.
                    Vector3 lookPosition = Main.Characters[lookTarget].playerHead.transform.position + Vector3.up * 0.2f;
                    if (Main.Characters[lookTarget].inWater && !Main.Characters[lookTarget].isCrouch)
                    {
                        lookPosition = lookPosition + Vector3.down * 0.6f;
                    }
                    if (Main.Characters[lookTarget].inWater && Main.Characters[lookTarget].isCrouch)
                    {
                        lookPosition = lookPosition + Vector3.down * 1.4f;
                    }
                    anim.SetLookAtPosition(lookPosition);
                }
                else
                {
                    // Out of range, the glance resets to zero weight, and the target is forgotten
                    // beyond 10 units so LookNearestCharacter can set a new one.
                    lookWeight = 0;
                    if(d > 10)
                    {
                        lookTarget = -1;
                    }
                    anim.SetLookAtWeight(0, 0.2f, 0.8f, 0.9f, 1);
                }
            }
        }

        /// <summary>
        /// 足にかかる負荷
        /// </summary>
        void SetIk(AvatarIKGoal goal, Vector3 pos, Quaternion rot)
        {
            // pos is an offset added to the goal's current IK position, and the goal gets full
            // position weight.
            anim.SetIKPosition(goal, anim.GetIKPosition(goal) + pos);
            anim.SetIKPositionWeight(goal, 1);
        }

        /// <summary>
        /// 手に持ったものにかかる負荷
        /// </summary>
        void SetIk2(AvatarIKGoal goal, Vector3 pos, Quaternion rot)
        {
            // Here pos is also an offset, while rot sets the rotation absolutely. Both position
            // and rotation get full weight.
            anim.SetIKRotation(goal, rot);
            anim.SetIKPosition(goal, anim.GetIKPosition(goal) + pos);
            anim.SetIKPositionWeight(goal, 1);
            anim.SetIKRotationWeight(goal, 1);
        }
        /// <summary>
        /// 手，足には負荷をかけない設定
        /// </summary>
        void SetIk3(AvatarIKGoal goal, Vector3 pos)
        {
            // Here pos is an absolute world position.
            anim.SetIKPosition(goal, pos);
            anim.SetIKPositionWeight(goal, 1);
        }
    }
}
