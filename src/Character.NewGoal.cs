/*
 * Implements a character's item and body throws, school-uniform choice, dead-body cleanup, goal
 * switching, a small saved-state stack and route/gun line drawing. The throw routines are
 * coroutines that clear the held or dragged slot, wait for the "Swing3" animation, then detach the
 * object and push its Rigidbody. newGoal0 writes state, goal and goalNo, then newGoal stops every
 * coroutine on this component and restarts eventSystem. pushTalk and popTalk save and restore
 * state through stateStack and stackPoint. LineRender and gunLine both reuse the same
 * lineRenderer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

namespace Yandere
{
    // キャラクタークラス
    public partial class Character : MonoBehaviour
    {
        //-----------------------------------------------------
        // アイテムを振り回す
        IEnumerator ItemRolling()
        {
            if (isItemHave < 0) { yield break; }                    // アイテム持ってない場合はコルーチン終了
            if (holdItem == null) { yield break; }                  // アイテム持ってない場合はコルーチン終了
            // The slot is cleared before the first yield, so for the whole animation other code
            // already sees empty hands; the item number is kept locally.
            int itemNo = isItemHave; isItemHave = -1;          // より一層持ってない感を演出・・・
            yield return null;
            anim.SetTrigger("Swing3");                              // アニメ
            yield return null;
            // The extra frame before the wait gives the Animator time to take the trigger; the 0.9
            // s wait is timed so the release matches the swing.
            yield return new WaitForSeconds(0.9f);                  // アニメが終わるまで待つ

            holdItem.transform.parent = null;
            holdItem.GetComponent<Rigidbody>().isKinematic = false;
            // VelocityChange ignores mass, so every item gets the same forward and slightly
            // downward speed whatever its weight.
            holdItem.GetComponent<Rigidbody>().AddForce(transform.forward * 25f + Vector3.down * 4f, ForceMode.VelocityChange);        // ちょっと前に投げる
            
            isItemHave = itemNo; isItemHave = -1;               // 持ってない感を演出・・・
            holdItem = null;
        }
    
        //-----------------------------------------------------
        // アイテムを投げる(落とす or 投げる) throwMode false:落とす true:投げる
        IEnumerator ItemDrop(bool throwMode)
        {
            if (isItemHave < 0) { yield break; }                    // アイテム持ってない場合はコルーチン終了
            if (holdItem == null) { yield break; }                  // アイテム持ってない場合はコルーチン終了
            if(isAimWeapon() && CharNo == playerNo){ AimWeaponOff(); }  // プレイヤーがエイム中なら銃を隠す

            // As in ItemRolling, the slot is emptied before any yield; holdItem still refers to
            // the object until the release below.
            int itemNo = isItemHave; isItemHave = -1;          // より一層持ってない感を演出・・・
            // Bombs and mines are matched by exact GameObject name and armed before release, so
            // they go live even when only dropped.
            if (holdItem.name == "TimeBomb" || holdItem.name == "BigTimeBomb")  
            { holdItem.GetComponent<TimeBomb>().trigger = true; }   // タイムボムならスイッチ
            if (holdItem.name == "Mine" || holdItem.name == "BigMine")  
            { holdItem.GetComponent<Mime>().trigger = true; }       // 地雷ならスイッチ
            yield return null;
            if (throwMode)
            {
                anim.SetTrigger("Swing3");                          // 投げたアニメ
                yield return null;
                yield return new WaitForSeconds(0.4f);              // アニメが終わるまで待つ
            }

            // In drop mode this runs one frame after the call: with no force and isKinematic off,
            // the item simply falls under gravity.
            holdItem.transform.parent = null;
            holdItem.GetComponent<Rigidbody>().isKinematic = false;
            if (throwMode)
            {
                holdItem.GetComponent<Rigidbody>().AddForce(transform.forward * 10f + Vector3.up * 3f, ForceMode.VelocityChange);       // ちょっと前に投げる
            }
            
            holdItem = null;
        }
        //-----------------------------------------------------
        // ドラッグ中の死体を投げる
        IEnumerator BodyThrow()
        {
            if (isDrag < 0) { yield break; }       // ドラッグしてない場合はコルーチン終了
            isCrouch = false;                       // 立つ
            this.anim.SetBool("Crouch", false);
            yield return null;
            anim.SetTrigger("Swing3");                              // 投げたアニメ
            yield return null;
            yield return new WaitForSeconds(0.4f);                  // アニメが終わるまで待つ
            // The drag is checked again because it can end during the 0.4 s wait, and the index is
            // needed for the steps below.
            if (isDrag < 0) { yield break; }                        // もうドラッグしてない場合はコルーチン終了

            dragDisConnect( isDrag);                // 切断
            // Hip and torso receive the same velocity change, so the ragdoll flies as one piece
            // instead of being torn apart.
            Main.Characters[isDrag].playerHipmaster.                      // 遠くに投げる
                 GetComponent<Rigidbody>().AddForce(transform.forward * 150f + Vector3.up * 60, ForceMode.VelocityChange);
            Main.Characters[isDrag].playerTorso.                          // 遠くに投げる
                 GetComponent<Rigidbody>().AddForce(transform.forward * 150f + Vector3.up * 60, ForceMode.VelocityChange);

            // ドラッグを離す
            isDrag = -1;
        }

        //-----------------------------------------------------
        // コスチューム変更
        private void setSchoolUniform()
        {
            // Later checks overwrite earlier ones. Example: CharNo 20 gives 10, 22 gives 13, 21
            // gives 1 then 14. The %20 cases are all odd, so they only replace the default 1.
            cosNo = 1;
            if (CharNo % 4 == 0) { cosNo = 10; }
            if (CharNo % 4 == 2) { cosNo = 13; }
            if (CharNo % 20 == 1) { cosNo = 14; }
            if (CharNo % 20 == 3) { cosNo = 16; }
            if (CharNo % 20 == 5) { cosNo = 19; }

        }
        //-----------------------------------------------------
        // 死体を片付けてexitする。
        private void makeDeadbodyToExit(int no2)
        {
            if (no2 < 0) { return; }
            if (!Main.Characters[no2].isDead) { return; }         // 生きてる場合は処理しない
            // The player's drag is released first so that no joint stays attached to a body that
            // is about to be destroyed or to exit.
            if (Main.Characters[playerNo].isDrag == no2) {        
                Main.Characters[playerNo].dragDisConnect(no2);    // プレイヤーがもしドラッグ中の場合は解除する
                Main.Characters[playerNo].isDrag = -1;
            }
            if (Main.Characters[no2].type == (int)CType.isGirl3 || Main.Characters[no2].type == (int)CType.isGirl3B)
            {                                               // バレちゃんは消える
                Main.Characters[no2].StopAllCoroutines();
                // Both array slots are set to null, so any other code that indexes Main.Characters
                // or Main.CharacterObjects with this number has to handle null.
                Destroy(Main.CharacterObjects[no2].gameObject);
                Main.CharacterObjects[no2] = null;
                Main.Characters[no2] = null;
                return;
            }
            Main.Characters[no2].isExit = true;                   // exitする。
        }
        //-----------------------------------------------------
        // 新しい行動を目標を指定してセットする
        public void newGoal0(int state0, GameObject goal0 = null)
        {
            if (isDead || isExit ) { return; }                                  // ステータスが死んでいる場合は何もしない
            if (playerNo == CharNo && Main.Auto == false) { return; }           // プレイヤーがAI操作していない場合は
            if (this.state == (int)CharacterState.isDead) { return; }           // 倒れている場合は動きを変えない
            if (this.state == (int)CharacterState.isNoHumanoid) { return; }     // 浮いたり死んだりしている場合は動きを変えない
            if (this.state == (int)CharacterState.ToiletEnd) { return; }        // トイレ終了の場合は終わるまで動かさない
            // goalNo is reset to -1 so that no index left over from the previous goal carries into
            // the new one.
            this.state = state0; this.goal = goal0; this.goalNo = -1;
           
            newGoal();      // 新しい行動に切り替える
        }
        //-----------------------------------------------------
        // 新しい行動を seek|follow|togetherを指定してセットするのは制限
        public void newGoal()
        {
            if (isDead || isExit) { return; }   // ステータスが死んでいる場合は何もしない
            if (playerNo == CharNo && Main.Auto == false) { return; }   // プレイヤーがAI操作していない場合は
            if (isCommunicate) { stopTaklingEachOther(); }              // 会話中なら会話終了する
            // This stops every coroutine on this component, including any item or body throw still
            // waiting, before eventSystem starts again from the new state.
            StopAllCoroutines();                                        // 動いているコルチンを全て停止する
            StartCoroutine(eventSystem());                              // 行動イベントを開始する
        }
        //-----------------------------------------------------
        // ステートのキャッシュビルト
        private void CacheUpdate()
        {
            transformForward = transform.forward;
            // Layer 0 info is read only while the Animator is enabled; otherwise the values from
            // the last refresh stay in the cache.
            if (anim && anim.enabled) { _transitionInfo = anim.GetAnimatorTransitionInfo(0); }
            if (anim && anim.enabled) { _stateInfo = anim.GetCurrentAnimatorStateInfo(0); }
        }
        //-----------------------------------------------------
        // playerの行動を変更する時に行動をpushする
        public void pushTalk()
        {
            if (CharNo == playerNo && Main.Auto == false) { return; }   // プレイヤーがAI操作していない場合は
            // When the stack is full, the top slot is overwritten instead of growing past the
            // array bounds.
            if (stackPoint >= stateStack.Length) { stackPoint = stateStack.Length - 1; }
            stateStack[stackPoint].state = state;
            stackPoint++;
        }
        //-----------------------------------------------------
        // playerの行動を変更する時に行動をpopする
        public void popTalk()
        {
            if (CharNo == playerNo && Main.Auto == false) { return; }   // プレイヤーがAI操作していない場合は
            // Popping an empty stack clamps the pointer at 0 and restores whatever is stored in
            // slot 0.
            stackPoint--;
            if (stackPoint < 0) { stackPoint = 0; }
            state = stateStack[stackPoint].state;
        }
        //-----------------------------------------------------
        // ルートを描画（対象キャラのことが多い）
        private void LineRender()
        {
            if (lineRenderer == null) { return; }
            if (path == null) { return; }
            if (path.corners == null) { return; }
            // Drawing needs index to lie in 1..corners.Length-1, which means the character is
            // partway along the path.
            if (index < 1) { return; }
            if (index >= path.corners.Length) { return; }
            lineRenderer.SetVertexCount(path.corners.Length);
            for (int i = 0; i < path.corners.Length; i++)
            {
                Vector3 pos = path.corners[i];
                // Corners already passed are collapsed onto the character's current position, so
                // the visible line starts at the character; each point is lifted by half the head
                // height.
                if (i < index) { pos = transform.position; }
                lineRenderer.SetPosition(i, pos + 0.5f * (playerHead.transform.position.y) * Vector3.up);
            }
        }
        //---------------------------------------------------
        // ガンライン
        private void gunLine(Vector3 pos1, Vector3 pos2)
        {
            // The shared renderer is cut to two points, which replaces any route line drawn by
            // LineRender until it runs again.
            lineRenderer.SetVertexCount(2);
            lineRenderer.SetPosition(0, pos1);
            lineRenderer.SetPosition(1, pos2);
        }
    }
}
