/*
 * Builds on-screen text about characters and clears what a character holds in shared game state
 * when it dies. UpdateStatusName and information turn fields of entries in Main.Characters into
 * localized labels. informationUpdate stores relationship extremes and totals in fields that
 * information reads later, so the panel shows the index picks from the most recent
 * informationUpdate run. kill and noBloodkill release this character's seat and toilet slots,
 * detach the player from rides and vehicles, stop this component's coroutines and start a death
 * coroutine, then set isDead so that later calls return at once. BaloonUpdate positions the speech
 * balloon, and talkNearest uses Talkable on the partner to decide when a conversation starts.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using Random = UnityEngine.Random;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Writes a name label for character no2 into that character's StatusText and
        /// StatusTextOutline. Main.English picks the language branch, and type2 picks the suffix.
        /// The number shown is no2 + 1, so index 4 displays as "#5". For example, a type 0
        /// character whose getMyClassNo gives 2 gets "name\n(Class2 #5)".
        /// </summary>
        public void UpdateStatusName(int no2)
        {
            string moji = string.Empty;
            int type2 = Main.Characters[no2].type;
            if (Main.English) {
                // The held-item check applies only when no2 is the player. When it matches, the
                // name is hidden whatever the type. The holdItem2 truthiness test comes first, so
                // name is never read from a missing item.
                if(no2 == playerNo && (Main.Characters[no2].holdItem2 && Main.Characters[no2].holdItem2.name == "Anbumask"))
                {
                    moji = "Unknown";
                }
                else if (type2 == 0)
                        moji = getName(no2) + "\n" + "(Class" + getMyClassNo(no2) + " #" + (no2 + 1) + ")";
                else if (type2 == 1)
                    moji = getName(no2) + "\n" + "(Class" + getMyClassNo(no2) + " teacher)";
                else if (type2 == 2)
                    moji = getName(no2) + "\n" + "(Clerk)";
                else if (type2 == 3)
                    moji = getName(no2) + "\n" + "(Principal)"; else if (type2 == 4) moji = getName(no2) + "\n" + "(Nurse)"; else if (type2 == 50)moji = "Zombie"; else if (type2 == 51) moji = getName(no2) + "\n" + "(Zombie)";	else if (type2 == 52)moji = getName(no2) + "\n" + "(Zombie)"; else if (type2 == 53) moji = getName(no2) + "\n" + "(Zombie)";
                else if (type2 == 45) moji = "Sakura";
				else if (type2 == 47) moji = "Naoko";
                else moji = getName(no2) + "\n" + "(crowd)";
            }

            else {
                // Makes the same checks in the same order as the English branch, but joins name
                // and suffix with no line break.
                if (no2 == playerNo && (Main.Characters[no2].holdItem2 && Main.Characters[no2].holdItem2.name == "Anbumask"))
                {
                    moji = "不明";
                }
                else if (type2 == 0)
                    moji = getName(no2) + "(" + getMyClassNo(no2) + "組#" + (no2 + 1) + ")";
                else if (type2 == 1)
                    moji = getName(no2) + "(" + getMyClassNo(no2) + "組担任)";
                else if (type2 == 2)
                    moji = getName(no2) + "(事務)";
                else if (type2 == 3)
                    moji = getName(no2) + "(校長)"; else if (type2 == 4) moji = getName(no2) + "(養護)"; else if (type2 == 50)moji = "ゾンビ"; else if (type2 == 51) moji = getName(no2) + "(ゾンビ)";	else if (type2 == 52)moji = getName(no2) + "(ゾンビ)"; else if (type2 == 53) moji = getName(no2) + "(ゾンビ)";
                else if (type2 == 45) moji = "Sakura";
				else if (type2 == 47) moji = "Naoko";
                else moji = getName(no2) + "(モブ)";
            }

            // The text is written only when the label object exists; otherwise the computed string
            // is dropped. Text and outline get the same string, so the two layers always match.
            if (Main.Characters[no2].StatusText)
            {
                Main.Characters[no2].StatusText.text = moji;
                Main.Characters[no2].StatusTextOutline.text = moji;
            }
        }
        /// <summary>
        /// Runs only when both the balloon root and the Fukidasi object are assigned. It hides the
        /// balloon when the camera is far away or the text is empty, and otherwise places it over
        /// the head.
        /// </summary>
        void BaloonUpdate() {
            if (Baloon == null)
                return;
            if (Fukidasi == null)
                return;

            // Beyond 15 units from the camera the balloon is hidden even if it has text, and no
            // placement is done.
            if (distCamera > 15f) {
                Fukidasi.SetActive(false);
                return;
            }
            // The image and the object are toggled together from whether the text is empty. The
            // active flag is checked first, so SetActive runs only when the state actually
            // changes.
            if (fukidasi.text != string.Empty)
            {
                FukidasiImage.enabled = true;
                if(!Fukidasi.active)
                    Fukidasi.SetActive(true);
            }
            else
            {
                FukidasiImage.enabled = false;
                if (Fukidasi.active)
                    Fukidasi.SetActive(false);
            }

            // A crouching character gets a fixed offset of 1 unit up and 0.3 forward. Standing
            // offsets add lossyScale.y, so larger characters get a higher balloon. For example, a
            // lossyScale.y of 1.6 with sex 0 gives 2.3 up and 0.2 forward.
            if (isCrouch)
            {
                Baloon.transform.position = transform.position + Vector3.up * 1f + transform.forward * 0.3f;
            }
            else
            {
                if (sex == 0)
                {
                    Baloon.transform.position = transform.position + Vector3.up * (transform.lossyScale.y + 0.7f) + transform.forward * 0.2f;
                }
                else
                {
                    Baloon.transform.position = transform.position + Vector3.up * (transform.lossyScale.y + 0.75f) + transform.forward * 0.22f;
                }
            }
            // The balloon's forward axis points along the line from the camera through the
            // balloon, so it turns to follow the camera every update.
            Baloon.transform.rotation = Quaternion.LookRotation(Baloon.transform.position - Camera.main.transform.position);
        }

        /// <summary>
        /// Starts the bloody death of this character. The isDead guard makes repeated calls do
        /// nothing. isDead is set only after the death coroutine has started, so a call to kill
        /// during this cleanup would pass the guard again.
        /// </summary>
        public void kill(Vector3 forward, float attackpower, float delay)
        {
            if (isDead)
                return;

            // Every slot holding this CharNo is cleared in FreeSeats and, at the same index, in
            // sittingSeat. This assumes sittingSeat is at least as long as FreeSeats.
            for (int i = 0; i < Main.FreeSeats.Length; i++)
            {
                if (Main.FreeSeats[i] == this.CharNo)
                {
                    Main.FreeSeats[i] = Main.sittingSeat[i] = -1;
                }

            }

            // A toilet reservation is released only when the character is not in actToilet and
            // stands 3 units or more from that toilet. Otherwise the slot stays marked with this
            // CharNo.
            if (Main.Toilet01 == this.CharNo && state != (int)CharacterState.actToilet && Vector3.Distance(transform.position, Main.Toilet01Pos.transform.position) >= 3f) {
                Main.Toilet01 = -1;
            }
            if (Main.Toilet02 == this.CharNo && state != (int)CharacterState.actToilet && Vector3.Distance(transform.position, Main.Toilet02Pos.transform.position) >= 3f) {
                Main.Toilet02 = -1;
            }

            // Only the player can be on skis, straddling someone or in a vehicle here, so this
            // cleanup is skipped for everyone else.
            if (CharNo == playerNo)
            {
                if (isSki)
                {
                    transform.parent = null;
                    isSki = false;
                    skiRb = null;
                }
                // isStraddle holds the index of the character being sat on, or -1 for none. That
                // character is unparented, released from waiting, and its SitDown animation is
                // cleared.
                if (isStraddle != -1)
                {
                    Main.Characters[isStraddle].transform.parent = null;
                    Main.Characters[isStraddle].wait = false;
                    if (Main.Characters[isStraddle].anim) Main.Characters[isStraddle].anim.SetBool("SitDown", false);
                    isStraddle = -1;
                }
                // Leaving the vehicle: the player is unparented and placed at the vehicle's
                // position, and MobileCC is disabled.
                if (isMobile)
                {
                    gameObject.transform.parent = null;
                    transform.position = Mobile.transform.position;
                    isMobile = false;
                    MobileCC.enabled = false;
                    // A lover still parented to the vehicle is put 1.5 units behind it, unfrozen,
                    // made to shout and turned toward the dying player. Unlike noBloodkill, this
                    // path does not check whether the lover is alive or what type the lover is.
                    if (lover >= 0)
                    {
                        if (Main.Characters[lover].transform.parent != null)
                        {
                            Main.Characters[lover].transform.parent = null;
                            Main.Characters[lover].transform.position = Mobile.transform.position - Mobile.transform.forward * 1.5f;
                            Main.Characters[lover].freeze = false;
                            if (Main.English)
                                Main.Characters[lover].showTalkText("Oh!\nno!!!");
                            else
                                Main.Characters[lover].showTalkText("うわーー!");
                            Main.Characters[lover].LookAtNow(CharNo);
                        }
                    }
                }
            }
            // Any conversation is ended first, before this component's coroutines are stopped.
            if (isCommunicate)
            {
                stopTaklingEachOther();
            }
            // StopAllCoroutines stops every coroutine on this component, including a running
            // shake. The death coroutine is started after it, so it is not cut off.
            StopAllCoroutines();
            StartCoroutine(stateBlood(forward, attackpower, delay));
            isDead = true;
            // Only these two types get ztimer set to 600 when they die.
            if (type == (int)CType.isGirl3 || type == (int)CType.isGirl3B)
            {
                ztimer = 600f;
            }
            // The heart component is stopped only if it exists, and isHeartMoving is cleared
            // inside the same check.
            if(heart != null)
            {
                heart.Stop();
                isHeartMoving = false;
            }
        }

        void spawnSakura()
        {
        }

        /// <summary>
        /// Public entry point that starts the shake coroutine, so other objects can trigger it
        /// without holding an IEnumerator.
        /// </summary>
        public void shake0() {
            StartCoroutine(shake());
        }
        /// <summary>
        /// After a 0.1 s wait, runs 10 passes about one second apart. Each pass looks for the torso
        /// Rigidbody until it is found. The first time it is found, a fire effect is attached to
        /// the torso and destroyed 15 s later. Each pass after finding it applies an upward impulse
        /// of 20 to 39, since the integer Random.Range(0, 20) returns 0 to 19.
        /// </summary>
        IEnumerator shake()
        {
            yield return new WaitForSeconds(0.1f);
            Rigidbody trb = null;
            float timer = 10;
            while (timer > 0) {

                if (trb == null)
                {
                    trb = playerTorso.GetComponent<Rigidbody>();
                    if (trb != null)
                    {
                        GameObject effectWin = Instantiate((GameObject)Resources.Load("Eff_Fire_Fix"), Vector3.zero, Quaternion.identity, playerTorso.transform);
                        effectWin.transform.localPosition = Vector3.zero;
                        Destroy(effectWin.gameObject, 15f);
                    }
                }

                yield return new WaitForSeconds(1f);
                if (trb != null)
                    trb.AddForce(Vector3.up * (20 + Random.Range(0, 20)), ForceMode.Impulse);
                timer--;
            }
            // After the loop, types 4 and below get their first two skin material slots set to
            // main.black. The materials array must have at least two entries for this to work.
            if (type <= 4 && skinRender != null)
            {
                Material[] materials = skinRender.materials;
                materials[0] = main.black;
                materials[1] = main.black;
                skinRender.sharedMaterials = materials;
            }
        }
        /// <summary>
        /// Mirrors kill but starts stateNoBlood instead of stateBlood. It also differs in three
        /// details: a lover is moved only if alive and of type below 50, ztimer is set only for
        /// isGirl3, and isHeartMoving is cleared even when heart is missing.
        /// </summary>
        public void noBloodkill(Vector3 forward, float attackpower, float delay)
        {
            if (isDead)
                return;

            for (int i = 0; i < Main.FreeSeats.Length; i++)
            {
                if (Main.FreeSeats[i] == this.CharNo)
                {
                    Main.FreeSeats[i] = Main.sittingSeat[i] = -1;
                }
            }


            if (Main.Toilet01 == this.CharNo && state != (int)CharacterState.actToilet && Vector3.Distance(transform.position, Main.Toilet01Pos.transform.position) >= 3f)
            {
                Main.Toilet01 = -1;
            }
            if (Main.Toilet02 == this.CharNo && state != (int)CharacterState.actToilet && Vector3.Distance(transform.position, Main.Toilet02Pos.transform.position) >= 3f)
            {
                Main.Toilet02 = -1;
            }

            if (CharNo == playerNo)
            {
                if (isSki)
                {
                    transform.parent = null;
                    isSki = false;
                    skiRb = null;
                }
                if (isStraddle != -1)
                {
                    Main.Characters[isStraddle].transform.parent = null;
                    Main.Characters[isStraddle].wait = false;
                    if (Main.Characters[isStraddle].anim) Main.Characters[isStraddle].anim.SetBool("SitDown", false);
                    isStraddle = -1;
                }
                if (isMobile)
                {
                    gameObject.transform.parent = null;
                    transform.position = Mobile.transform.position;
                    isMobile = false;
                    MobileCC.enabled = false;
                    if (lover >= 0 && Main.Characters[lover].isDead == false && Main.Characters[lover].type < 50)
                    {
                        if (Main.Characters[lover].transform.parent != null)
                        {
                            Main.Characters[lover].transform.parent = null;
                            Main.Characters[lover].transform.position = Mobile.transform.position - Mobile.transform.forward * 1.5f;
                            Main.Characters[lover].freeze = false;
                            if (Main.English)
                                Main.Characters[lover].showTalkText("Oh!\nno!!!");
                            else
                                Main.Characters[lover].showTalkText("うわーー!");
                            Main.Characters[lover].LookAtNow(CharNo);
                        }
                    }
                }
            }
            if (isCommunicate)
            {
                stopTaklingEachOther();
            }
            StopAllCoroutines();
            StartCoroutine(stateNoBlood(forward, attackpower, delay));
            isDead = true;
            if(type == (int)CType.isGirl3 )
            {
                ztimer = 600f;
            }
            if (heart)
                heart.Stop();
            isHeartMoving = false;
        }

        /// <summary>
        /// Scans all characters to find the highest and lowest reputation this character gives and
        /// receives, then stores the indexes, values and totals. Love and loved start at 10, so an
        /// index is recorded only for values above 10. Hate and hated start at 10000, so almost any
        /// counted peer sets them.
        /// </summary>
        void informationUpdate()
        {

            if (type >= 40) return;
            if (isDead) {
                return;
            }
            if (isExit) {
                return;
            }
            float wLoveMax = 10;
            int wLoveMaxNo = -1;
            float wHateMax = 10000;
            int wHateMaxNo = -1;
            float wLovedMax = 10;
            int wLovedMaxNo = -1;
            float wHatedMax = 10000;
            int wHatedMaxNo = -1;
            
            // Reads this character's own entry from the shared array rather than using this, and
            // checks that entry.
            Character nch = Main.Characters[CharNo];

            if (nch == null) return;

            if (nch.type >= 40) return;
            if (nch.isDead) {
                return;
            }
            // A reputation array shorter than 70 skips the whole update, so the old stored values
            // stay in place.
            if (nch.reputation.Length < 70) return;

            float targetTotalEval = 0f;
            int totalReputatiojCount = 0;
            // Loops over CharacterObjects.Count but indexes Main.Characters with the same i, so
            // the two lists are expected to line up by index. The loop does not skip i == CharNo,
            // so the character's view of itself is counted like any peer.
            for(int i=0; i< Main.CharacterObjects.Count; i++) {
                   if (Main.CharacterObjects[i] == null) {
                    continue;
                }

                Character ch2 = Main.Characters[i];
                if (ch2.type >= 40) continue;
                if (ch2.isDead) {
                    continue;
                }
                if (ch2.reputation.Length < 70) continue;

                //NPC側配列の裏にいる人は除外
                if (i >= nch.reputation.Length) continue;

                //プレイヤー側配列の裏にいる人は除外
                if (i >= ch2.reputation.Length) continue;

                // Counts only peers that passed every filter. This count is the divisor for
                // AVGEval.
                totalReputatiojCount++;
                float tmpRep = nch.reputation[i];
                if (tmpRep > wLoveMax) { wLoveMax = tmpRep; wLoveMaxNo = i; };
                if (tmpRep < wHateMax) { wHateMax = tmpRep; wHateMaxNo = i; };
              
                // tmpRepTarget is how peer i rates this character, the reverse direction of
                // tmpRep.
                float tmpRepTarget = ch2.reputation[CharNo];
                if (tmpRepTarget > wLovedMax) { wLovedMax = tmpRepTarget; wLovedMaxNo = i; };
                if (tmpRepTarget < wHatedMax) { wHatedMax = tmpRepTarget; wHatedMaxNo = i; };

                // TotalEval sums received ratings only. For example, received values of 20, -5 and
                // 35 give a total of 50, an average of about 16.7, LovedMax 35 and HatedMax -5.
                targetTotalEval += tmpRepTarget;


            }
            // Results are written to the fields only after the loop, so information never reads a
            // half-updated set.
            LoveMaxNo = wLoveMaxNo;
            HateMaxNo = wHateMaxNo;
            LovedMaxNo = wLovedMaxNo;
            HatedMaxNo = wHatedMaxNo;
            LoveMax   = wLoveMax;
            HateMax = wHateMax;
            LovedMax  = wLovedMax;
            HatedMax = wHatedMax;
            TotalEval = targetTotalEval;
            // When no peer was counted, the average is 0 instead of a division by zero.
            if (totalReputatiojCount <= 0)
                AVGEval = 0;
            else
                AVGEval = TotalEval / totalReputatiojCount;

        }
        /// <summary>
        /// Fills the detail panel Text with facts about character no2. It uses the indexes stored
        /// by that character's last informationUpdate but rereads the current reputation values.
        /// </summary>
        void information(int no2)
        {
            if (no2 < 0)
                return;
            // Types 50 and above and dead characters produce no output, and Text keeps its
            // previous content.
            if (Main.Characters[no2].type >= 50) {
                return;
            }
            if (Main.Characters[no2].isDead) {
                return;
            }
            int LoveMaxNo2 = Main.Characters[no2].LoveMaxNo;
            int HateMaxNo2 = Main.Characters[no2].HateMaxNo;
            int LovedMaxNo2 = Main.Characters[no2].LovedMaxNo;
            int HatedMaxNo2 = Main.Characters[no2].HatedMaxNo;
            // Each value stays 0 when no index was found. Because 0 is at most 10 and at least -5,
            // the matching lines then read as none.
            float LoveMax2 = 0;
            if (LoveMaxNo2 >= 0)
                LoveMax2 = Main.Characters[no2].reputation[LoveMaxNo2];
            float LovedMax2 = 0;
            // LovedMax2 and HatedMax2 read the rating the other character gives no2, not the one
            // no2 gives.
            if (LovedMaxNo2 >= 0)
                LovedMax2 = Main.Characters[LovedMaxNo2].reputation[no2];
            float HateMax2 = 0;
            if (HateMaxNo2 >= 0)
                HateMax2 = Main.Characters[no2].reputation[HateMaxNo2];
            float HatedMax2 = 0;
            if (HatedMaxNo2 >= 0)
                HatedMax2 = Main.Characters[HatedMaxNo2].reputation[no2];

            int lover2 = Main.Characters[no2].lover;
            string str = string.Empty;
            // Main.Spanish is tested before Main.English, so Spanish wins when both are set.
            // Japanese is used when neither is set.
            if(Main.Spanish)
            {
                str = getName(no2) + "'s information\n\n";
                // The type 0 line has no trailing newline, so the club text for students continues
                // on the same line.
                if (Main.Characters[no2].type == 0)
            	    str += "#" + (no2 + 1) + " Class " + getMyClassNo(no2) + string.Empty;
        	    if (Main.Characters[no2].type == 1)
            	    str += "Maestro class" + getMyClassNo(no2) + "\n" ;
        	    if (Main.Characters[no2].type == 2)
            	    str += "Clerk" + "\n";
        	    if (Main.Characters[no2].type == 3)
            	    str += "Principal" + "\n";
                if (Main.Characters[no2].type == 4)
                    str += "Nurse" + "\n";
                if (Main.Characters[no2].type == 0)
                {
			        if (Main.Characters[no2].clubNo == (int)Club.none) str += " Club:none";
			        if (Main.Characters[no2].clubNo == (int)Club.tennis) str += " Club:Tennis";
			        if (Main.Characters[no2].clubNo == (int)Club.swimming) str += " Club:Swimming";
			        if (Main.Characters[no2].clubNo == (int)Club.game) str += " Club:Game";
			        if (Main.Characters[no2].clubNo == (int)Club.karate) str += " Club:Karate";
			        if (Main.Characters[no2].clubNo == (int)Club.basket) str += " Club:Baske";
			        if (Main.Characters[no2].clubNo == (int)Club.fuuki + 0) str += " Presidente";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 1) str += " Secretaria";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 2) str += " Tesorero";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 10) str += " comite de seguridad";
			        // Adds the leader tag when no2 is the stored leader of one of these four
			        // clubs.
			        if (main.leaders[(int)Club.tennis] == no2) str += "(Leader)";
			        if (main.leaders[(int)Club.swimming] == no2) str += "(Leader)";
			        if (main.leaders[(int)Club.game] == no2) str += "(Leader)";
			        if (main.leaders[(int)Club.karate] == no2) str += "(Leader)";
			        str += "\n";
                }
		        str += "Inteligencia:" + Main.Characters[no2].inteli.ToString("0.0") + " ";
		        str += "Poder:" + (Main.Characters[no2].power).ToString("0.0") + " ";
		        str += "H.P:" + Main.Characters[no2].hp.ToString("0") + "/" + Main.Characters[no2].hpMax.ToString("0") + "\n";
		        str += "Hambre:" + Main.Characters[no2].hungry.ToString("0.0") + " ";
		        str += "Pipí:" + Main.Characters[no2].urine.ToString("0.0") + " ";
		        str += "O2:" + Main.Characters[no2].oxygen.ToString("0.0") + "\n ";
            // Money is divided by 100 and shown with one decimal, so 1250 shows as "$12.5". The
            // Japanese branch shows the raw value, as "1250円".
            str += "$" + (Main.Characters[no2].money/100f).ToString("0.0") + " ";
                if (no2 == playerNo)
            	    str += string.Empty + main.Missions.GP + "GP ";
			    str += "Emotion:" + Main.Characters[no2].emotion.ToString("0.0") + "\n";
                if (lover2 >= 0) str += "Lover:" + getName(lover2) + "(#" + (lover2 + 1) + ")\n";
			    // A liked entry is named only above 10, and a hated entry only below -5. A
			    // HateMax2 of -3, for example, shows none.
			    if (LoveMax2 <= 10) str += "el que mas gusta:none\n";
                else str += "el que mas gusta:" + getName(LoveMaxNo2) + "(#" + (LoveMaxNo2 + 1) + ")Eval:" + LoveMax2.ToString("0.0") + "\n";
			    if (HateMax2 >= -5) str += "el mas odia:none\n";
			     else str += "el mas odia:" + getName(HateMaxNo2) + "(#" + (HateMaxNo2 + 1) + ")Eval:" + HateMax2.ToString("0.0") + "\n";
			    if (LovedMax2 <= 10) str += "el que más gustado:none\n";
                else str += "el que más gustado:" + getName(LovedMaxNo2) + "(#" + (LovedMaxNo2 + 1) + ")Eval:" + LovedMax2.ToString("0.0") + "\n";
			    if (HatedMax2 >= -5) str += "el que más odiado:none\n";
                else str += "el que más odiado:" + getName(HatedMaxNo2) + "(#" + (HatedMaxNo2 + 1) + ")Eval:" + HatedMax2.ToString("0.0") + "\n";
                str += "Total Eval:" + Main.Characters[no2].TotalEval.ToString("0.0") + " Avg Eval" + Main.Characters[no2].AVGEval.ToString("0.0") + "\n";
                // For anyone but the player, shows how no2 rates this character (CharNo) and the
                // distance from getDistance.
                if (no2 != playerNo) {
                    str += "eval for you:" + Main.Characters[no2].reputation[CharNo].ToString("0.0") + " ";
                    str += "Distancia:" + getDistance(no2).ToString("0.0") + "\n";
                }
                // The state enum name is shown for other characters, and for the player only while
                // Main.Auto is on.
                if (no2 != playerNo || Main.Auto) {
                    str += "state:" + ((CharacterState)Main.Characters[no2].state).ToString();
                }
                // Kill counters appear only on the player's own panel.
                if (no2 == playerNo) {
                    str += "\nzombie killer count:" + main.Environment.zombieKillerCount.ToString();
                }
                if (no2 == playerNo) {
                    str += "\nassassinations:" + Main.humanKillerCount.ToString();
                }
            }
                    
            else
            if (Main.English)
            {
                str = getName(no2) + "'s information\n\n";
                if (Main.Characters[no2].type == 0)
                    str += "#" + (no2 + 1) + " Class " + getMyClassNo(no2) + string.Empty;
                if (Main.Characters[no2].type == 1)
                    str += "Teacher class" + getMyClassNo(no2) + "\n";
                if (Main.Characters[no2].type == 2)
                    str += "Clerk" + "\n";
                if (Main.Characters[no2].type == 3)
                    str += "Principal" + "\n";
                if (Main.Characters[no2].type == 4)
                    str += "Nurse" + "\n";
                if (Main.Characters[no2].type == 0)
                {
                    if (Main.Characters[no2].clubNo == (int)Club.none) str += " Club:none";
                    if (Main.Characters[no2].clubNo == (int)Club.tennis) str += " Club:Tennis";
                    if (Main.Characters[no2].clubNo == (int)Club.swimming) str += " Club:Swimming";
                    if (Main.Characters[no2].clubNo == (int)Club.game) str += " Club:Game";
                    if (Main.Characters[no2].clubNo == (int)Club.karate) str += " Club:Karate";
                    if (Main.Characters[no2].clubNo == (int)Club.basket) str += " Club:Baske";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 0) str += " President";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 1) str += " Secretary";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 2) str += " Treasurer";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 10) str += " Safety Committeee";
                    if (main.leaders[(int)Club.tennis] == no2) str += "(Leader)";
                    if (main.leaders[(int)Club.swimming] == no2) str += "(Leader)";
                    if (main.leaders[(int)Club.game] == no2) str += "(Leader)";
                    if (main.leaders[(int)Club.karate] == no2) str += "(Leader)";
                    str += "\n";
                }
                str += "Inteligence:" + Main.Characters[no2].inteli.ToString("0.0") + " ";
                str += "Power:" + (Main.Characters[no2].power).ToString("0.0") + " ";
                str += "H.P:" + Main.Characters[no2].hp.ToString("0") + "/" + Main.Characters[no2].hpMax.ToString("0") + "\n";
                str += "Hungry:" + Main.Characters[no2].hungry.ToString("0.0") + " ";
                str += "Pee:" + Main.Characters[no2].urine.ToString("0.0") + " ";
                str += "O2:" + Main.Characters[no2].oxygen.ToString("0.0") + "\n";
                str += "$" + (Main.Characters[no2].money / 100f).ToString("0.0") + " ";
                if (no2 == playerNo)
                    str += string.Empty + main.Missions.GP + "GP ";
                str += "Emotion:" + Main.Characters[no2].emotion.ToString("0.0") + "\n";
                if (lover2 >= 0) str += "Lover:" + getName(lover2) + "(#" + (lover2 + 1) + ")\n";
                if (LoveMax2 <= 10) str += "The most like:none\n";
                else str += "The most like:" + getName(LoveMaxNo2) + "(#" + (LoveMaxNo2 + 1) + ")Eval:" + LoveMax2.ToString("0.0") + "\n";
                if (HateMax2 >= -5) str += "The most hate:none\n";
                else str += "The most hate:" + getName(HateMaxNo2) + "(#" + (HateMaxNo2 + 1) + ")Eval:" + HateMax2.ToString("0.0") + "\n";
                if (LovedMax2 <= 10) str += "The most being liked:none\n";
                else str += "The most being liked:" + getName(LovedMaxNo2) + "(#" + (LovedMaxNo2 + 1) + ")Eval:" + LovedMax2.ToString("0.0") + "\n";
                if (HatedMax2 >= -5) str += "The most being hated:none\n";
                else str += "The most being hated:" + getName(HatedMaxNo2) + "(#" + (HatedMaxNo2 + 1) + ")Eval:" + HatedMax2.ToString("0.0") + "\n";
                str += "Total Eval:" + Main.Characters[no2].TotalEval.ToString("0.0") + " Avg Eval" + Main.Characters[no2].AVGEval.ToString("0.0") + "\n";
                if (no2 != playerNo)
                {
                    str += "eval for you:" + Main.Characters[no2].reputation[CharNo].ToString("0.0") + " ";
                    str += "Distance:" + getDistance(no2).ToString("0.0") + "\n";
                }
                if (no2 != playerNo || Main.Auto)
                {
                    str += "state:" + ((CharacterState)Main.Characters[no2].state).ToString();
                }
                if (no2 == playerNo)
                {
                    str += "\nzombie killer count:" + main.Environment.zombieKillerCount.ToString();
                }
                if (no2 == playerNo)
                {
                    str += "\nassassinations:" + Main.humanKillerCount.ToString();
                }
            }
            else

            {
                str = getName(no2) + "の情報\n\n";
                if (Main.Characters[no2].type == 0)
                    str += "学籍番号#" + (no2 + 1) + " クラス:" + getMyClassNo(no2) + "組";
                if (Main.Characters[no2].type == 1)
                    str += "教師 担任:" + getMyClassNo(no2) + "組\n";
                if (Main.Characters[no2].type == 2)
                    str += "事務員" + "\n";
                if (Main.Characters[no2].type == 3)
                    str += "校長" + "\n";
                if (Main.Characters[no2].type == 4)
                    str += "養護教諭" + "\n";
                if (Main.Characters[no2].type == 0)
                {
                    if (Main.Characters[no2].clubNo == (int)Club.none) str += " 部活：なし";
                    if (Main.Characters[no2].clubNo == (int)Club.tennis) str += " 部活：テニス部";
                    if (Main.Characters[no2].clubNo == (int)Club.swimming) str += " 部活：水泳部";
                    if (Main.Characters[no2].clubNo == (int)Club.game) str += " 部活：ゲーム部";
                    if (Main.Characters[no2].clubNo == (int)Club.karate) str += " 部活：空手部";
                    if (Main.Characters[no2].clubNo == (int)Club.basket) str += " 部活：バスケ部";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 0) str += " 生徒会長";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 1) str += " 生徒会書記";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 2) str += " 生徒会会計";
                    if (Main.Characters[no2].clubNo == (int)Club.fuuki + 10) str += " 安全風紀委員";
                    if (main.leaders[(int)Club.tennis] == no2) str += "(部長)";
                    if (main.leaders[(int)Club.swimming] == no2) str += "(部長)";
                    if (main.leaders[(int)Club.game] == no2) str += "(部長)";
                    if (main.leaders[(int)Club.karate] == no2) str += "(部長)";
                    str += "\n";
                }
                str += "知性:" + Main.Characters[no2].inteli.ToString("0.0") + " ";
                str += "体力:" + (Main.Characters[no2].power).ToString("0.0") + " ";
                str += "H.P:" + Main.Characters[no2].hp.ToString("0") + "/" + Main.Characters[no2].hpMax.ToString("0") + "\n";
                str += "空腹:" + Main.Characters[no2].hungry.ToString("0.0") + " ";
                str += "トイレ:" + Main.Characters[no2].urine.ToString("0.0") + " ";
                str += "O2:" + Main.Characters[no2].oxygen.ToString("0.0") + "\n";
                str += string.Empty + Main.Characters[no2].money.ToString("0") + "円 ";
                if (no2 == playerNo)
                    str += string.Empty + main.Missions.GP + "GP ";
                str += "感情:" + Main.Characters[no2].emotion.ToString("0.0") + "\n";
                if (lover2 >= 0) str += "恋人:" + getName(lover2) + "(#" + (lover2 + 1) + ")\n";
                if (LoveMax2 <= 10) str += "好きな相手:特になし\n";
                else str += "好きな相手:" + getName(LoveMaxNo2) + "(#" + (LoveMaxNo2 + 1) + ")評価:" + LoveMax2.ToString("0.0") + "\n";
                if (HateMax2 >= -5) str += "嫌いな相手:特になし\n";
                else str += "嫌いな相手:" + getName(HateMaxNo2) + "(#" + (HateMaxNo2 + 1) + ")評価:" + HateMax2.ToString("0.0") + "\n";
                if (LovedMax2 <= 10) str += "好かれている人:特になし\n";
                else str += "好かれている人:" + getName(LovedMaxNo2) + "(#" + (LovedMaxNo2 + 1) + ")評価:" + LovedMax2.ToString("0.0") + "\n";
                if (HatedMax2 >= -5) str += "嫌われている人:特になし\n";
                else str += "一番嫌われている人:" + getName(HatedMaxNo2) + "(#" + (HatedMaxNo2 + 1) + ")評価:" + HatedMax2.ToString("0.0") + "\n";
                str += "総合評価:" + Main.Characters[no2].TotalEval.ToString("0.0") + " 平均評価" + Main.Characters[no2].AVGEval.ToString("0.0") + "\n";
                if (no2 != playerNo)
                {
                    str += "あなたへの評価:" + Main.Characters[no2].reputation[CharNo].ToString("0.0") + " ";
                    str += "距離:" + getDistance(no2).ToString("0.0") + "\n";
                }
                if (no2 != playerNo || Main.Auto)
                {
                    str += "state:" + ((CharacterState)Main.Characters[no2].state).ToString();
                }
                if (no2 == playerNo)
                {
                    str += "\n累計ゾンビ撃退数:" + main.Environment.zombieKillerCount.ToString();
                }
                if (no2 == playerNo)
                {
                    str += "\n暗殺成功数:" + Main.humanKillerCount.ToString();
                }
            }

            // The whole string replaces Text in a single assignment.
            Text.text = str;
        }
        /// <summary>
        /// Starts a conversation with the nearest lookable character when this one is free, timer2
        /// has run out, zombie mode is off, and the type is not 45 or 47.
        /// </summary>
        void talkNearest()
        {
            NavMeshHit hit = new NavMeshHit();

            if (!isCommunicate && timer2 <= 0 && !main.isZombie && type != 45 && type !=47 ){
                int nearestNo = lookableNearestNo;
                // When the cached nearest character's object is gone, GetNearest refreshes both
                // the cache and the local copy. A result of -1 means there is no candidate.
                if((lookableNearestNo >= 0) &&(Main.CharacterObjects[lookableNearestNo] == null)){
                    lookableNearestNo = nearestNo = GetNearest();
                }
                if(nearestNo != -1){
                    // The player is approached only while autoTalk is enabled.
                    if (nearestNo == playerNo) {
                        if (!main.Environment.autoTalk) {
                            return;
                        }
                    }
                    // Talkable runs on the partner with this CharNo, so the partner's own busy
                    // state, height and distance checks decide.
                    if (Main.Characters[nearestNo].Talkable(CharNo)){

                        // With the player as the partner in manual mode, both sides get startTalk2
                        // and this character is not moved. Type 2 never starts such a talk.
                        if(nearestNo == playerNo && !Main.Auto){

                            if (type == 2) return;

                            if(Main.English)
                                startTalk2(nearestNo, "Can we talk?");
                            else
                                startTalk2(nearestNo, "お話しよう");
                            Main.Characters[nearestNo].startTalk2(CharNo, string.Empty);
                        }
                        else{
                            // For the other cases, sitting and sleeping animations are cleared and
                            // the two characters turn toward each other before this one is moved.
                            anim.SetBool("Sleep", false);
                            anim.SetBool("SitDown", false);
                            anim.SetBool("SitDown2", false);
                            LookAtMe(nearestNo);
                            LookAtNow(nearestNo);

                            // The agent is enabled with position and rotation updates turned on.
                            // If the sitting branch below is skipped, it stays enabled.
                            if (!agent.enabled) {
                                agent.enabled = true;
                                agent.updatePosition = true;
                                agent.updateRotation = true;

                            }

                            // Unless sitting, tries to place this character in front of the
                            // partner. The distance starts at 0.7 and shrinks by 0.1 while above
                            // 0.1, with each sample searching a NavMesh radius equal to the
                            // current distance. The first hit is used; if none hits, the position
                            // is left as it was.
                            if (!isAnime("SitDown"))
                            {
                                for (float tmpD = 0.7f; tmpD > 0.1; tmpD -= 0.1f)
                                {
                                    Vector3 tmpP = Main.CharacterObjects[nearestNo].transform.position + Main.CharacterObjects[nearestNo].transform.forward * tmpD;
                                    if (NavMesh.SamplePosition(tmpP, out hit, tmpD, NavMesh.AllAreas))
                                    {
                                        transform.position = hit.position;
                                        break;
                                    }
                                }
                                // After the move, the agent is turned off.
                                if (agent.enabled)
                                    agent.enabled = false;
                            }
                            if(Main.English)
                                startTalk(nearestNo, "Can we talk?");
                            else
                                startTalk(nearestNo, "お話しよう");
                            // The partner is started with an empty line, so only this character's
                            // greeting is shown.
                            Main.Characters[nearestNo].startTalk2(CharNo, string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when every check passes and the 3D distance to no2 is between 0.2 and
        /// 1 inclusive. For example, 0.5 gives true, while 0.15 and 1.2 give false.
        /// </summary>
        public bool Talkable(int no2)
        {
            if (isMobile)
                return false;
            if (isDead)
                return false;
            if (isCommunicate)
                return false;
            if (freeze)
                return false;
            if (sleep)
                return false;
            if (type >= 50)
            {
                return false;
            }
            // A height difference above 0.1 rejects the talk, so characters on different levels
            // never talk.
            if (Mathf.Abs(transform.position.y - Main.CharacterObjects[no2].transform.position.y) > 0.1f)
                return false;
            if (state == -1)
                return false;
            // The character will not talk again at once with its last partner.
            if (lastCommunicateNo == no2)
                return false;
            if (timer2 > 0)
                return false;
            // Characters in any of these moving, shopping, toilet, meeting or already-talking
            // states are treated as busy.
            if (state == (int)CharacterState.escape || state == (int)CharacterState.escape2 || state == (int)CharacterState.gotoAccident ||
                state == (int)CharacterState.gotoCapture || state == (int)CharacterState.gotoClassRoom || state == (int)CharacterState.finStudy ||
                state == (int)CharacterState.finStudyAll || state == (int)CharacterState.gotoShop || state == (int)CharacterState.waitShop || state == (int)CharacterState.actToilet ||
                state == (int)CharacterState.talking || state == (int)CharacterState.allSchoolMeetings || state == (int)CharacterState.physicalMeasure)
                return false;
            if (isAnime("Sleep")) return false;
            // Vector3.Distance includes the vertical axis, but the height check above has already
            // limited that part to 0.1.
            float dis = Vector3.Distance(transform.position, Main.CharacterObjects[no2].transform.position);
            if (dis >= 0.2f && dis <= 1)
                return true;
            else
                return false;
        }
    }
}
