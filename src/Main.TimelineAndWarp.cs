/*
 * Keeps a per-player list of up to twenty timeline entries, rebuilds the mobile view from it, and
 * moves characters while clearing their movement state. addTimeline writes into timeLine and
 * advances timeLineIndex; showTimeline reads the same two arrays back, newest first. warp places a
 * character and, under Auto, gives Characters[2] a new goal.
 */
using UnityEngine;
using iRobi;
using UnityEngine.UI;
using Yandere;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        public void fullRestore()
        {
            // Paint is restored only when both blood flags are on.
            if (!BloodOk) return;
            if (Environment.BloodOK2 == false) return;
            UVPaint.FullRestore(CharacterObjects[2].gameObject, new UVPaint_Options[0]);
        }

        void showTimeline(int no)
        {
            // Out-of-range player numbers leave the view untouched.
            if (no < 0) return;
            if (no >= maxPlayer) return;

            // タイムラインのクリア
            foreach (Transform child in MobileView.transform)
            {
                // Old nodes are destroyed first, so repeated calls never stack entries.
                Destroy(child.gameObject);
            }
            // タイムライン作成
            if (no==playerNo)
            {
                GameObject node = Instantiate((GameObject)Resources.Load(@"Node"), MobileView.transform);
                var label = node.GetComponentInChildren<Text>();
                label.text = getName(no) + " timeline";
            } else
            {
                GameObject node = Instantiate((GameObject)Resources.Load(@"Node2"), MobileView.transform);
                var label = node.GetComponentInChildren<Text>();
                label.text = getName(no) + " timeline";
                // The three buttons map to actions 6, 7 and 9 in their child order; the lambdas
                // pass the shown player's number.
                var buttons = node.GetComponentsInChildren<Button>();
                int a = no;
                buttons[0].onClick.AddListener(() => {
                    onButtonClick(6, a);
                });
                buttons[1].onClick.AddListener(() => {
                    onButtonClick(7, a);
                });
                buttons[2].onClick.AddListener(() => {
                    onButtonClick(9, a);
                });
            }

            // Runs from slot 19 down to 0 and skips slots above timeLineIndex, so the newest
            // entries appear first.
            for (int n = 19; n >= 0; n--)
            {
                if (n>timeLineIndex[no])continue;
                if (timeLine[no, n] == string.Empty) continue;
                if (timeLine[no, n] == null) continue;
                GameObject node = Instantiate((GameObject)Resources.Load(@"Node"), MobileView.transform);
                var label = node.GetComponentInChildren<Text>();
                label.text = timeLine[no, n];
            }
        }
        public void addTimeline(int no2, int no3, string text)
        {
            if (no2 < 0) return;
            if (no2 >= maxPlayer) return;
            if (no3 < 0) return;
            if (no3 >= maxPlayer) return;
            // Characters with type 50 or higher get no entries, whether they are the actor or the
            // target.
            if (Characters[no2].type >= 50) return;
            if (Characters[no3].type >= 50) return;

            // デイリータスクは対象外
            if (text == "Can we talk?" || text == "お話しよう") return;
            if (text == "buzz-buzz" || text == "ひそひそ") return;

            // datetime is in seconds; for example, 45300 gives hh 12 and mm (45300 - 43200) / 60 =
            // 35, which shows as "12:35".
            int hh = (int)datetime / 3600;
            int mm = ((int)datetime - hh * 60 * 60) / 60;

            // Once the index reaches 19, every slot moves down one, slot 0 is dropped, the new
            // text goes into slot 19, and the index stays at 19.
            if (timeLineIndex[no2] == 19)
            {
                for (int n = 1; n <= 19; n++) timeLine[no2, n - 1] = timeLine[no2, n];
                timeLine[no2, timeLineIndex[no2]] = text + " to:" + getName(no3) + " " + hh.ToString("00") + ":" + mm.ToString("00");
            } else
            {
                timeLine[no2, timeLineIndex[no2]] = text + " to:" + getName(no3) + " " + hh.ToString("00") + ":" + mm.ToString("00");
                timeLineIndex[no2]++;
            }
        }

        bool isAnime(string name)
        {
            // Only layer 0 of the current character is checked.
            return CurrentCharacter.anim.GetCurrentAnimatorStateInfo(0).IsName(name);
        }

        void warp(Character cc,Vector3 pos)
        {
            if (cc.mobileNo == 2) return;
            if(cc.isBus)
            {
                if (cc.busName == "bus")
                {
                    // Unparenting from the bus makes transform.root the character itself, so the
                    // move below does not carry the bus with it.
                    cc.transform.parent = null;
                }
            }
            if (cc.isJump) cc.isJump = false;
            if ((cc.anim!=null)) cc.anim.SetInteger("FlyMove", 0);
            cc.inPool = false;
            cc.isSwim = false;
            cc.inWater = false;
            if (cc.isMobile)
            {
                // Mobile characters are moved through their Mobile object, placed 0.8 units above
                // the target.
                cc.Mobile.transform.position = pos + Vector3.up * 0.8f;
            }
            else
            {
                cc.transform.root.position = pos;
            }
            if (Main.Auto == true)
            {
                Characters[2].state = 0;
                Characters[2].newGoal();
            }
        }
    }
}
