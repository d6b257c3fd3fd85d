/*
 * Dispatches the game scene's UI button presses through one method, onButtonClick(menu, eventNo).
 * The menu number selects a panel group: 10 for Chat, 11 for Ghost, 3 for the Kakunin confirm box,
 * 8 for lock items, 6, 7 and 9 for contact rows, 5 for the phone, 0 for the in-game buttons, 1 for
 * TopMenu, 2 for SetupMenu and 12 for Move. The eventNo number selects the button within that
 * group. Handlers for Chat, Ghost, Kakunin and lock items return early, before the click sound
 * plays and before CurrentCharacter is refreshed from Characters[playerNo]. State passes between
 * calls through pause, KakuninMode and KakuninVAR, and through the Environment settings that
 * envSave writes out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngineInternal;
using UnityEngine.SceneManagement;
using System;
using System.Xml.Serialization;
using UnityEngine.Advertisements;

namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        /// <summary>
        /// Checks menu and eventNo against each block in turn. Later blocks do not use else, so one
        /// call can run more than one block; menu 9 relies on this by rewriting its arguments into
        /// menu 5, event 2. Contact rows built below also call back into this method with menus 6,
        /// 7 and 9.
        /// </summary>
        void onButtonClick(int menu, int eventNo)
        {
            // Ignores every button until loading has finished, so no handler below can touch
            // characters or UI that may not exist yet.
            if (!loadComplete) return;

            // Sends only when the text differs from the last message sent. Pressing send twice
            // with the same text therefore posts once, because preChatText is updated right after
            // the send.
            if (menu == 10 && eventNo == 1 && preChatText != ChatTextField.text)
            {
                webChat(ChatNameField.text, ChatTextField.text);
                preChatText = ChatTextField.text;
                // After the message goes out, the current position is also pushed at once under
                // the typed name, the same call the Ghost panel's button makes.
                webPosSendNow(ChatNameField.text);
            }

            if (menu == 10 && eventNo == 2)
            {
                // Closing chat keeps the typed name as the shared chat user name and saves it, so
                // reopening Chat or Ghost refills the name field from Environment.chatUserName.
                Environment.chatUserName = ChatNameField.text;
                envSave();
                chatOff();
                SetActive(canvas, "Chat", false);
                return;
            }

            if (menu == 10 && eventNo == 3)
            {
                // Steps through rooms 0 to 4 and wraps: room 4 becomes 5, which is reset to 0.
                // setButton then refreshes the labels, and ChatUpdateNow is started at once to
                // pull the new room's messages.
                Environment.chatRoomNo++;
                if (Environment.chatRoomNo >= 5) Environment.chatRoomNo = 0;
                setButton();
                StartCoroutine(ChatUpdateNow());
                return;
            }

            if (menu == 11 && eventNo == 1)
            {
                webPosSendNow(GhostNameField.text);
                return;
            }

            if (menu == 11 && eventNo == 2)
            {
                // Same room cycle as the chat panel (0 to 4, wrapping). No chat refresh is started
                // here, because the Ghost panel does not show messages.
                Environment.chatRoomNo++;
                if (Environment.chatRoomNo >= 5) Environment.chatRoomNo = 0;
                setButton();
                return;
            }

            if (menu == 11 && eventNo == 3)
            {
                // Shares the chat's name field in Environment, so a name typed in either panel
                // carries over to the other.
                Environment.chatUserName = GhostNameField.text;
                envSave();
                chatOff();
                SetActive(canvas, "Ghost", false);
                return;
            }

            if (menu == 3)
            {
                // Confirms the Kakunin dialog. What happens depends on KakuninMode, which the code
                // that opened the dialog set: 1 comes from the TopMenu prompt in menu 0, and 2
                // comes from the ad prompt in menu 8.
                if (eventNo == 1)
                {
                    if (KakuninMode == 1)
                    {
                        envSave();
                        // Saves settings first, because reloading the active scene discards
                        // everything held in memory. This is how "back to TopMenu" is carried out.
                        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                        return;
                    }
                    else if (KakuninMode == 2)
                    {
                        // KakuninVAR still holds the eventNo of the locked item button that opened
                        // the prompt. It is passed to the ad call, and the mode is then cleared so
                        // a stale confirm cannot repeat the action.
                        AdsController.ShowRewardedAd(KakuninVAR);
                        KakuninMode = 0;
                        SetActive(canvas, "Kakunin", false);
                        return;
                    }
                }
                // Any other answer, and a confirm whose mode was neither 1 nor 2, closes the
                // dialog, clears the mode and resumes the game.
                if (eventNo == 2)
                {
                    KakuninMode = 0;
                    SetActive(canvas, "Kakunin", false);
                    pause = false;
                }
                else
                {
                    KakuninMode = 0;
                    SetActive(canvas, "Kakunin", false);
                    pause = false;
                }
                return;
            }

            // Lock item buttons start at eventNo 2, so lockItem is read with an offset of 2: for
            // example, eventNo 2 reads lockItem[0] and eventNo 5 reads lockItem[3]. A value of 1
            // applies the item, 0 offers an ad, and any other value does nothing.
            if (menu == 8 && eventNo >= 2)
            {
				Debug.Log("unlock:b=" + eventNo + " lockItem=" + Environment.lockItem[eventNo - 2]);
                if (Environment.lockItem[eventNo - 2] == 1)
                {
                    playSound(SoundEffect23);
                    setLockItems(eventNo);
                }
                else if (Environment.lockItem[eventNo - 2] == 0)
                {
                    playSound(SoundEffect23);
                    SetActive(canvas, "Kakunin", true);
                    // Puts the ad offer into the shared Kakunin box. Confirming it later reaches
                    // the KakuninMode 2 branch above with this eventNo.
                    if (English) GameObject.Find("/Canvas/Kakunin/Text").GetComponent<UnityEngine.UI.Text>().text = "You can get the item\nif you watch a ad video";
                    else GameObject.Find("/Canvas/Kakunin/Text").GetComponent<UnityEngine.UI.Text>().text = "動画を見るとアイテムがもらえます\n見ますか？";
                    KakuninMode = 2; KakuninVAR = eventNo;
                }
                return;
            }

            // Plays the click sound for every remaining button except the two TopMenu rotate
            // buttons, 13 and 14. Those play the sound themselves, and only when the model they
            // rotate exists.
            if (!(menu == 1 && (eventNo == 13 || eventNo == 14))) playSound(SoundEffect23);

            // Refreshes CurrentCharacter on every call that gets this far. The handlers above
            // return earlier, so they never depend on the player object existing.
            CurrentCharacter = Characters[playerNo]; if (CurrentCharacter == null) return;

            // Call request from a contact row (eventNo is the character index). It applies only to
            // characters that are neither dead nor exited and whose type is below 40.
            if (menu == 6 && eventNo >= 0 && !Characters[eventNo].isDead && !Characters[eventNo].isExit && Characters[eventNo].type < 40)
            {
                // Only an idle character (state 0) accepts. It logs both sides of the exchange to
                // the timeline and then switches to state 21 with a goal position.
                if (Characters[eventNo].state == 0)
                {
                    if (English) addTimeline(2, eventNo, "Come here");
                    else addTimeline(2, eventNo, "来て");

                    if (English) addTimeline(eventNo, 2, "I'm comming");
                    else addTimeline(eventNo, 2, "今から行く");

                    Characters[eventNo].reportNo = playerNo;
                    Characters[eventNo].state = 21;
                    Characters[eventNo].goal = null;
                    // Copies the player's current position into goalPos instead of a target object
                    // (goal is null, goalNo -1). The character therefore heads to where the player
                    // stood when called, not where the player moves to afterwards.
                    Characters[eventNo].goalPos = CharacterObjects[playerNo].transform.position;
                    Characters[eventNo].goalNo = -1; Characters[eventNo].newGoal();
                    allWindowFalse();
                    pause = false;
                    if (English) Characters[2].showMessage(getName(eventNo) + "\"I'm comming\"");
                    else Characters[2].showMessage(getName(eventNo) + "「今から行きます」");
                }
                else
                {
                    if (English) addTimeline(2, eventNo, "Come here");
                    else addTimeline(2, eventNo, "来て");

                    if (English) addTimeline(eventNo, 2, "I'm sorry,I'm busy");
                    else addTimeline(eventNo, 2, "ごめん。いま無理");
                    allWindowFalse();
                    pause = false;
                    if (English) Characters[2].showMessage(getName(eventNo) + "\"I'm sorry,I'm busy\"");
                    else Characters[2].showMessage(getName(eventNo) + "「ごめん。いま無理」");
                }
                return;
            }

            // The timeline button of a contact row. It shows the log of messages exchanged with
            // that character index.
            if (menu == 7 && eventNo >= 0)
            {
                showTimeline(eventNo);
            }

            if (menu == 9 && eventNo >= 0)
            {
                // Deletes the contact by clearing its email flag and saving. The arguments are
                // then rewritten to menu 5, event 2, so the menu 5 block below rebuilds the list
                // in this same call. This block must stay above that one for the rebuild to
                // happen.
                Environment.email[eventNo] = 0;
                envSave();
                menu = 5; eventNo = 2;
            }

            if (menu == 5)
            {
                if (eventNo == 1)
                {
                    pause = false;
                    allWindowFalse();
                }
                // Rebuilds the phone contact list. Old rows are destroyed first so repeated
                // opening does not stack duplicates.
                if (eventNo == 2)
                {
                    foreach (Transform n in MobileView.transform) GameObject.Destroy(n.gameObject);
                    // The counter is decremented before it is checked, so at most 11 rows are
                    // built. The 11th contact takes count from 2 to 1 and is added; the 12th takes
                    // it to 0 and stops the loop.
                    int count = 12;

                    for (int i = 0; i < CharacterObjects.Count; i++)
                    {
                        // Skips empty slots and slot 2, the same slot that TopMenu event 18
                        // rebuilds as the player model. Only characters whose email flag is 1 get
                        // a row.
                        if (CharacterObjects[i] == null || i == 2) continue;
                        if (Environment.email[i] == 1)
                        {
                            count--;
                            if (count <= 0) break;
                            GameObject node = Instantiate(Resources.Load("Node2"), MobileView.transform) as GameObject;
                            UnityEngine.UI.Text text = node.GetComponentInChildren<UnityEngine.UI.Text>();
                            UnityEngine.UI.Button[] mbuttons = node.GetComponentsInChildren<UnityEngine.UI.Button>();
                            // Copies the loop index into a local for the three lambdas. A for-loop
                            // variable is a single variable shared by every lambda, so without the
                            // copy each button would act on the index the loop ended with.
                            int _no = i;
                            // The three buttons of a row send menus 6 (call), 7 (timeline) and 9
                            // (delete) back into this method, with the character index as eventNo.
                            mbuttons[0].onClick.AddListener(() => onButtonClick(6, _no));
                            mbuttons[1].onClick.AddListener(() => onButtonClick(7, _no));
                            mbuttons[2].onClick.AddListener(() => onButtonClick(9, _no));

                            text.text = getName(i);
                            // Only indices below 48 get a class and seat label, computed as i/8+1
                            // and i+1. For example, i = 19 gives "Class 3 #20". At most one club
                            // name is appended, since clubNo holds a single value.
                            if (i < 48)
                            {
                                text.text += " Class" + (i / 8 + 1) + " #" + (i + 1) + " ";
                                if (Characters[i].clubNo == (int)Club.tennis) text.text += "Tennis Club";
                                if (Characters[i].clubNo == (int)Club.swimming) text.text += "Swimming Club";
                                if (Characters[i].clubNo == (int)Club.game) text.text += "Game Club";
                                if (Characters[i].clubNo == (int)Club.karate) text.text += "Karate Club";
                                if (Characters[i].clubNo == (int)Club.basket) text.text += "BasketBall Club";
                            }
                            // Marks the character whose lover field points at the player index,
                            // whatever its index is.
                            if (Characters[i].lover == playerNo) text.text += " [Lover]";
                        }
                    }
                }

                // Shows the timeline stored under index 2, the same index this file uses for the
                // player's own character slot.
                if (eventNo == 3)
                {
                    showTimeline(2);
                }
            }

            if (menu == 4 && eventNo == 1)
            {
                pause = false;
                allWindowFalse();
            }

            if (menu == 0)
            {
                // Opens the Kakunin box with KakuninMode 1 and pauses the game. The actual scene
                // reload waits for the confirm branch of menu 3.
                if (eventNo == 2)
                {
                    allWindowFalse();
                    SetActive(canvas, "Kakunin", true);
                    pause = true;
                    KakuninMode = 1;
                    if (English) GameObject.Find("/Canvas/Kakunin/Text").GetComponent<UnityEngine.UI.Text>().text = "Are you sure?\ngo back to TopMenu?";
                    else GameObject.Find("/Canvas/Kakunin/Text").GetComponent<UnityEngine.UI.Text>().text = "本当にTopMenuに戻りますか？";
                    return;
                }

                else if (eventNo == 1)
                {
                    // Toggles the SetupMenu, using pause to tell open from closed. Closing copies
                    // the two name fields into Environment, refreshes the player's status name and
                    // saves.
                    if (pause)
                    {
                        Environment.userName = PlayerNameField.GetComponent<UnityEngine.UI.InputField>().text;
                        Environment.loverName = LoverNameField.GetComponent<UnityEngine.UI.InputField>().text;
                        Characters[2].UpdateStatusName();
                        envSave();
                        allWindowFalse();
                        pause = false;
                    }
                    else
                    {
                        pause = true;
                        allWindowFalse();
                        // Opening fills the name fields from Environment and shows the current
                        // speed. Unused assets are then unloaded and a garbage collection forced
                        // while the game is paused.
                        SetActive(canvas, "SetupMenu", true);
                        GameObject.Find("/Canvas/SetupMenu/Speed").GetComponent<UnityEngine.UI.Text>().text = "systemSpeed:" + speed4;
                        PlayerNameField.GetComponent<UnityEngine.UI.InputField>().text = Environment.userName;
                        LoverNameField.GetComponent<UnityEngine.UI.InputField>().text = Environment.loverName;
                        setButton();
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                    }
                }
                else if (eventNo == 10)
                {
                    // Toggles the Move panel in the same way, with pause as the open/closed flag.
                    // The menu 12 buttons below act on this panel.
                    if (pause)
                    {
                        allWindowFalse();
                        pause = false;
                    }
                    else
                    {
                        pause = true;
                        allWindowFalse();
                        SetActive(canvas, "Move", true);
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                    }
                }

                else if (eventNo == 3)
                {
                    // Clears socialText; nothing else is done for this button in this method.
                    socialText = string.Empty;
                }

                else if (eventNo == 4)
                {
                    // Toggles the Mission panel. setMissionLang runs after the panel is activated
                    // so it can write to its now active elements.
                    if (pause)
                    {
                        pause = false;
                        allWindowFalse();
                    }
                    else
                    {
                        pause = true;
                        allWindowFalse();
                        SetActive(canvas, "Mission", true);

                        setMissionLang();
                    }
                }
                else if (eventNo == 5)
                {
                    fullRestore();
                }
                else if (eventNo == 6)
                {
                    allWindowFalse();
                    // Picks one hint at random from the list for the platform and language.
                    // Spanish is tested before English because Spanish mode also sets English to
                    // true.
                    if (iOS)
                    {
                        if (Spanish)
                        {
                            Characters[2].showMessage(HelpSpa_iOS[UnityEngine.Random.Range(0, HelpSpa_iOS.Length)]);
                        }
                        else if (English)
                        {
                            Characters[2].showMessage(helpE_iOS[UnityEngine.Random.Range(0, helpE_iOS.Length)]);
                        }
                        else
                        {
                            Characters[2].showMessage(help_iOS[UnityEngine.Random.Range(0, help_iOS.Length)]);
                        }
                    }
                    else
                    {
                        if (Spanish)
                        {
                            Characters[2].showMessage(HelpSpa[UnityEngine.Random.Range(0, HelpSpa.Length)]);
                        }
                        else if (English)
                        {
                            Characters[2].showMessage(helpE[UnityEngine.Random.Range(0, helpE.Length)]);
                        }
                        else
                        {
                            Characters[2].showMessage(help[UnityEngine.Random.Range(0, help.Length)]);
                        }
                    }
                }
                else if (eventNo == 7)
                {
                    // Toggles the SmartPhone panel. The contact list inside it is built separately
                    // by menu 5, event 2.
                    if (pause)
                    {
                        pause = false;
                        allWindowFalse();
                    }
                    else
                    {
                        pause = true;
                        allWindowFalse();
                        SetActive(canvas, "SmartPhone", true);
                    }
                }
                else if (eventNo == 8)
                {
                    // Opens Chat, forcing the game to unpause first. Ghost objects are created for
                    // empty slots up to ghostMax, so slots already filled by an earlier open are
                    // reused.
                    if (pause) pause = false;
                    allWindowFalse();
                    // Indexes netGhost, netGhostName, netGhostNameOutline and netGhostIsItemHave
                    // up to ghostMax, which SetupMenu event 50 cycles between 3 and 10. All four
                    // arrays must be at least that long.
                    for (int i = 0; i < Environment.ghostMax; i++)
                    {
                        if (netGhost[i] == null)
                        {
                            netGhost[i] = Instantiate(Resources.Load("Yandere/netGhost"), Vector3.zero, Quaternion.identity) as GameObject;
                            // Unity appends "(Clone)" to instantiated names. Removing it keeps the
                            // object name equal to the resource name.
                            netGhost[i].name = netGhost[i].name.Replace("(Clone)", string.Empty);
                            netGhostName[i] = FindDeep2(netGhost[i], "StatusText").GetComponent<UnityEngine.TextMesh>();
                            netGhostNameOutline[i] = FindDeep2(netGhost[i], "StatusTextOutline").GetComponent<UnityEngine.TextMesh>();
                            netGhostIsItemHave[i] = 0;
                        }
                    }
                    // Starts the chat, ghost and command coroutines stored in fields, plus a
                    // one-off ChatUpdateNow for an immediate refresh. The name field is filled
                    // from the saved chat user name.
                    StartCoroutine(chatRoutine);
                    StartCoroutine(ghostRoutine);
                    StartCoroutine(cmdRoutine);
                    StartCoroutine(ChatUpdateNow());
                    SetActive(canvas, "Chat", true);
                    ChatNameField.text = Environment.chatUserName;
                    setButton();

                }
                else if (eventNo == 9)
                {
                    // Same ghost setup as Chat, but it starts only the ghost and command
                    // coroutines and opens the Ghost panel. No chat refresh runs here.
                    if (pause) pause = false;
                    allWindowFalse();
                    for (int i = 0; i < Environment.ghostMax; i++)
                    {
                        if (netGhost[i] == null)
                        {
                            netGhost[i] = Instantiate(Resources.Load("Yandere/netGhost"), Vector3.zero, Quaternion.identity) as GameObject;
                            netGhost[i].name = netGhost[i].name.Replace("(Clone)", string.Empty);
                            netGhostName[i] = FindDeep2(netGhost[i], "StatusText").GetComponent<UnityEngine.TextMesh>();
                            netGhostNameOutline[i] = FindDeep2(netGhost[i], "StatusTextOutline").GetComponent<UnityEngine.TextMesh>();
                            netGhostIsItemHave[i] = 0;
                        }
                    }
                    StartCoroutine(ghostRoutine);
                    StartCoroutine(cmdRoutine);
                    SetActive(canvas, "Ghost", true);
                    GhostNameField.text = Environment.chatUserName;
                    setButton();

                }
            }

            if (menu == 1)
            {
                // Starts a normal game from TopMenu with noZombie false. The player is moved to
                // the home waypoint, and slot 2 is turned to a fixed 100° yaw.
                if (eventNo == 1 && loadComplete)
                {
                    noZombie = false;
                    CharacterObjects[playerNo].transform.position = GameObject.Find("WayPoint/home").transform.position;
                    CharacterObjects[2].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
                    if (English)
                    {
                        // The HELP hint appears on the first three plays, and the greeting line
                        // only on the very first. A playCount of 4 or more shows nothing.
                        if (Environment.playCount == 1)
                        {
                            Characters[2].showMessage("A hint of how to play is displayed when you press HELP");
                            Characters[2].showTalkText("Hello");
                        }
                        else if (Environment.playCount <= 3)
                        {
                            Characters[2].showMessage("A hint of how to play is displayed when you press HELP");
                        }
                    }
                    else
                    {
                        if (Environment.playCount == 1)
                        {
                            Characters[2].showMessage("HELPを押すと遊び方のヒントが表示されます");
                            Characters[2].showTalkText("はじめまして");
                        }
                        else if (Environment.playCount <= 3)
                        {
                            Characters[2].showMessage("HELPを押すと遊び方のヒントが表示されます");
                        }
                    }
                    // Switches the canvas to screen-space overlay and swaps TopMenu for the Game
                    // panel before setVRmode runs. Settings are then saved.
                    canvas.GetComponent<UnityEngine.Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
                    SetActive(canvas, "TopMenu", false);
                    SetActive(canvas, "Game", true);
                    pause = false; isTopMenu = false;
                    setVRmode();
                    envSave();
                }
                // Starts a game with noZombie true. The setup matches event 1, after which every
                // character of type isGirl3 or isGirl3B is removed.
                if (eventNo == 12 && loadComplete)
                {
                    if (English)
                    {
                        if (Environment.playCount == 1)
                        {
                            Characters[2].showMessage("A hint of how to play is displayed when you press HELP");
                            Characters[2].showTalkText("Hello");
                        }
                        else if (Environment.playCount <= 3)
                        {
                            Characters[2].showMessage("A hint of how to play is displayed when you press HELP");
                        }
                    }
                    else
                    {
                        if (Environment.playCount == 1)
                        {
                            Characters[2].showMessage("HELPを押すと遊び方のヒントが表示されます");
                            Characters[2].showTalkText("はじめまして");
                        }
                        else if (Environment.playCount <= 3)
                        {
                            Characters[2].showMessage("HELPを押すと遊び方のヒントが表示されます");
                        }
                    }
                    noZombie = true;
                    CharacterObjects[playerNo].transform.position = GameObject.Find("WayPoint/home").transform.position;
                    CharacterObjects[2].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
                    canvas.GetComponent<UnityEngine.Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
                    SetActive(canvas, "TopMenu", false);
                    SetActive(canvas, "Game", true);
                    pause = false; isTopMenu = false;
                    setVRmode();
                    envSave();

                    for (int i = 0; i < CharacterObjects.Count; i++)
                    {
                        // && binds tighter than ||, so this reads (object exists and isGirl3) or
                        // (object exists and isGirl3B). A null object skips both tests.
                        if (CharacterObjects[i] && Characters[i].type == (int)CType.isGirl3 || CharacterObjects[i] && Characters[i].type == (int)CType.isGirl3B)
                        {
                            // Stops the character's coroutines before destroying it, then nulls
                            // both list entries. Later loops in this file skip null
                            // CharacterObjects entries, so the freed slots are passed over.
                            Characters[i].StopAllCoroutines();
                            Destroy(CharacterObjects[i]);
                            CharacterObjects[i] = null;
                            Characters[i] = null;
                        }
                    }
                }

                // Continues from save slot 1 through playLoad(1). If noZombie is then true,
                // isGirl3 characters are removed; unlike event 12, isGirl3B is not included.
                if (eventNo == 2 && loadComplete)
                {
                    CharacterObjects[playerNo].transform.position = GameObject.Find("WayPoint/home").transform.position;
                    CharacterObjects[2].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
                    canvas.GetComponent<UnityEngine.Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
                    SetActive(canvas, "TopMenu", false);
                    SetActive(canvas, "Game", true);
                    pause = false; isTopMenu = false;
                    setVRmode();
                    playLoad(1);
                    if (noZombie)
                    {
                        for (int i = 0; i < CharacterObjects.Count; i++)
                        {
                            if (CharacterObjects[i] && Characters[i].type == (int)CType.isGirl3)
                            {
                                Characters[i].StopAllCoroutines();
                                Destroy(CharacterObjects[i]);
                                CharacterObjects[i] = null;
                                Characters[i] = null;
                            }
                        }
                    }
                }
                // Same as event 2, but it loads save slot 2.
                if (eventNo == 16 && loadComplete)
                {
                    CharacterObjects[playerNo].transform.position = GameObject.Find("WayPoint/home").transform.position;
                    CharacterObjects[2].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
                    canvas.GetComponent<UnityEngine.Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
                    SetActive(canvas, "TopMenu", false);
                    SetActive(canvas, "Game", true);
                    pause = false; isTopMenu = false;
                    setVRmode();
                    playLoad(2);
                    if (noZombie)
                    {
                        for (int i = 0; i < CharacterObjects.Count; i++)
                        {
                            if (CharacterObjects[i] && Characters[i].type == (int)CType.isGirl3)
                            {
                                Characters[i].StopAllCoroutines();
                                Destroy(CharacterObjects[i]);
                                CharacterObjects[i] = null;
                                Characters[i] = null;
                            }
                        }
                    }
                }

                // Steps the costume back, wrapping by sex: sex 0 covers 0 to 13 and sex 1 covers 0
                // to 5. For example, sex 1 at cosNo 0 becomes -1 and wraps to 5. ChangeElements
                // then applies the change.
                if (eventNo == 4 && loadComplete)
                {
                    CurrentCharacter.cosNo--;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.cosNo < 0) CurrentCharacter.cosNo = 13;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.cosNo < 0) CurrentCharacter.cosNo = 5;
                    StartCoroutine(ChangeElements(0));

                    // Random.Range with integers excludes the upper bound, so greeting is 0 to 3
                    // and each of the four triggers has an equal chance.
                    int greeting = UnityEngine.Random.Range(0, 4);
                    if (greeting == 0) CurrentCharacter.anim.SetTrigger("Greet");
                    if (greeting == 1) CurrentCharacter.anim.SetTrigger("Greet2");
                    if (greeting == 2) CurrentCharacter.anim.SetTrigger("Greet4");
                    if (greeting == 3) CurrentCharacter.anim.SetTrigger("Joy");
                }
                // Steps the costume forward with the same per-sex ranges; going past the top wraps
                // to 0.
                if (eventNo == 15 && loadComplete)
                {
                    CurrentCharacter.cosNo++;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.cosNo > 13) CurrentCharacter.cosNo = 0;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.cosNo > 5) CurrentCharacter.cosNo = 0;
                    StartCoroutine(ChangeElements(0));

                    int greeting = UnityEngine.Random.Range(0, 4);
                    if (greeting == 0) CurrentCharacter.anim.SetTrigger("Greet");
                    if (greeting == 1) CurrentCharacter.anim.SetTrigger("Greet2");
                    if (greeting == 2) CurrentCharacter.anim.SetTrigger("Greet4");
                    if (greeting == 3) CurrentCharacter.anim.SetTrigger("Joy");
                }

                // Cycles the hair colour, wrapping to 0 above 9 for sex 0 and above 4 for sex 1.
                if (eventNo == 5)
                {
                    CurrentCharacter.hairColor++;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.hairColor > 9) CurrentCharacter.hairColor = 0;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.hairColor > 4) CurrentCharacter.hairColor = 0;
                    StartCoroutine(ChangeElements(0));
                }
                // For sex 0 the hairstyle runs from 1 to 16; decrementing 1 gives 0, which wraps
                // to 16.
                if (eventNo == 6)
                {
                    CurrentCharacter.hairNo--;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.hairNo <= 0) CurrentCharacter.hairNo = 16;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.hairNo <= 0) CurrentCharacter.hairNo = 0;
                    StartCoroutine(ChangeElements(0));
                }
                if (eventNo == 7)
                {
                    // For sex 0, incrementing 16 gives 17, which wraps back to 1, matching the
                    // range used by event 6.
                    CurrentCharacter.hairNo++;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.hairNo >= 17) CurrentCharacter.hairNo = 1;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.hairNo >= 0) CurrentCharacter.hairNo = 0;
                    StartCoroutine(ChangeElements(0));
                }
                // Cycles the eye colour, 0 to 6 for sex 0 and 0 to 4 for sex 1.
                if (eventNo == 8)
                {
                    CurrentCharacter.eyeColor += 1;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.eyeColor > 6) CurrentCharacter.eyeColor = 0;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.eyeColor > 4) CurrentCharacter.eyeColor = 0;
                    StartCoroutine(ChangeElements(0));
                }
                // Cycles the glasses setting through 0 to 3, the same for both sexes.
                if (eventNo == 9)
                {
                    CurrentCharacter.megane += 1;
                    if (CurrentCharacter.megane > 3) CurrentCharacter.megane = 0;
                    StartCoroutine(ChangeElements(0));
                }
                // Events 10, 11 and 17 each hand a fixed address to Application.OpenURL and change
                // nothing else in the game.
                if (eventNo == 10)
                {
                    Application.OpenURL("market://details?id=com.Almetix.SchoolGirlsSimulator");
                }
                if (eventNo == 11)
                {
                    Application.OpenURL("http://twitter.com/almetix");
                }
                if (eventNo == 17)
                {
                    Application.OpenURL("http://www.youtube.com/user/examplechannel/");
                }

                if (eventNo == 13 && CharacterObjects[2])
                {
                    CharacterObjects[2].transform.Rotate(Vector3.up * 25);
                    playSound(SoundEffect23);
                }
                if (eventNo == 14 && CharacterObjects[2])
                {
                    CharacterObjects[2].transform.Rotate(-Vector3.up * 25);
                    playSound(SoundEffect23);
                }
                if (eventNo == 19)
                {
                    // Cycles hatNo through 0 to 5, where 0 means no hat. Every known hat is found
                    // by name and destroyed first, so switching never leaves two hats on.
                    playSound(SoundEffect23);
                    Characters[2].hatNo++;
                    if (Characters[2].hatNo >= 6) Characters[2].hatNo = 0;

                    GameObject hat = FindDeep(CharacterObjects[2], "Soldier_helmet");
                    if (hat) Destroy(hat);
                    hat = FindDeep(CharacterObjects[2], "PoliceCap");
                    if (hat) Destroy(hat);
                    for (int i = 0; i < hats.Length; i++)
                    {
                        hat = FindDeep(CharacterObjects[2], hats[i]);
                        if (hat) Destroy(hat);
                    }
                    // hatNo 1 to 5 loads hats[hatNo - 1], so hats needs at least five entries. For
                    // example, hatNo 3 loads hats[2] from the "hats/" resource folder.
                    if (Characters[2].hatNo >= 1)
                    {
                        GameObject acce = Instantiate(Resources.Load("hats/" + hats[Characters[2].hatNo - 1])) as GameObject;
                        acce.name = acce.name.Replace("(Clone)", string.Empty);
                        Characters[2].AcceEquip(acce);
                    }
                }
                if (eventNo == 18)
                {
                    // Cycles the player body through (model, sex) pairs: (0,0) → (0,1) → (1,0) →
                    // (2,0) → (3,0) → (0,0). Any other pair resets to (0,0).
                    if (CurrentCharacter.model == 0 && CurrentCharacter.sex == 0) //ふつう
                    {
                        CurrentCharacter.model = 0;
                        CurrentCharacter.sex = 1;
                    }
                    else if (CurrentCharacter.model == 0 && CurrentCharacter.sex == 1)
                    {
                        CurrentCharacter.model = 1;
                        CurrentCharacter.sex = 0;
                    }
                    else if (CurrentCharacter.model == 1 && CurrentCharacter.sex == 0) //NAOKO
                    {
                        CurrentCharacter.model = 2;
                        CurrentCharacter.sex = 0;
                    }
                    else if (CurrentCharacter.model == 2 && CurrentCharacter.sex == 0) //Sakura
                    {
                        CurrentCharacter.model = 3;
                        CurrentCharacter.sex = 0;
                    }
                    else //ふつう
                    {
                        CurrentCharacter.model = 0;
                        CurrentCharacter.sex = 0;
                    }
                    // Stores the choice in Environment, so later saves and loads keep the new
                    // body.
                    Environment.sex = CurrentCharacter.sex;
                    Environment.model = CurrentCharacter.model;

                    // Records the old model's position and rotation before destroying it. The new
                    // instance is created at the origin and then placed exactly where the old one
                    // stood.
                    Vector3 p = CharacterObjects[2].transform.position;
                    Quaternion q = CharacterObjects[2].transform.rotation;
                    Destroy(CharacterObjects[2].gameObject);
                    // Picks the prefab from the new pair: (0,0) uses PlayerPrefab, (1,0)
                    // AltPlayerPrefab, (2,0) and (3,0) load resources, and any sex 1 pair uses
                    // MalePlayerPrefab.
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.model == 0)
                    {
                        CharacterObjects[2] = Instantiate(PlayerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    else if (CurrentCharacter.sex == 0 && CurrentCharacter.model == 1)
                    {
                        CharacterObjects[2] = Instantiate(AltPlayerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    else if (CurrentCharacter.sex == 0 && CurrentCharacter.model == 2)
                    {
                        CharacterObjects[2] = Instantiate(Resources.Load("Yandere/p_Naoko"), Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    else if (CurrentCharacter.sex == 0 && CurrentCharacter.model == 3)
                    {
                        CharacterObjects[2] = Instantiate(Resources.Load("Yandere/p_Sakura"), Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        CharacterObjects[2] = Instantiate(MalePlayerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    CharacterObjects[2].name = CharacterObjects[2].name.Replace("(Clone)", string.Empty);
                    CharacterObjects[2].transform.position = p;
                    CharacterObjects[2].transform.rotation = q;
                    // Re-reads the Character component from the new object, since the old one goes
                    // away with the destroyed object. It then sets the fixed slot number and name
                    // indices.
                    Characters[2] = CharacterObjects[2].GetComponent<Character>();
                    Characters[2].CharNo = 2; Characters[2].fname = 23; Characters[2].lname = 103;

                    // Money and hunger come from CurrentCharacter, the component fetched before
                    // the swap. Costume, hair, eyes, glasses and club are reloaded from
                    // Environment, and sex and model from the new choice.
                    Characters[playerNo].type = 0;
                    Characters[playerNo].money = CurrentCharacter.money;
                    Characters[playerNo].hungry = CurrentCharacter.hungry;
                    Characters[playerNo].urine = 0;
                    Characters[playerNo].cosNo = Environment.cosNo;
                    Characters[playerNo].sex = CurrentCharacter.sex;
                    Characters[playerNo].model = CurrentCharacter.model;
                    Characters[playerNo].rev = Environment.rev;
                    Characters[playerNo].hairNo = Environment.hairNo;
                    Characters[playerNo].eyeColor = Environment.eyeColor;
                    Characters[playerNo].hairColor = Environment.hairColor;
                    Characters[playerNo].megane = Environment.megane;
                    Characters[playerNo].clubNo = Environment.clubNo;
                    Characters[playerNo].height = 1f;
                    // Rebuilds the hair, eyes, glasses and costume on the new model from slot 2's
                    // fields. The status name, saved settings and button labels are then
                    // refreshed.
                    setupHair(2, Characters[2].hairNo, Characters[2].rev, Characters[2].hairColor, Characters[2].eyeColor, Characters[2].megane, Characters[2].cosNo);

                    Characters[playerNo].UpdateStatusName();
                    envSave();
                    setButton();
                }
            }

            if (menu == 2)
            {
                // Saves to slot 1 or 2 (event 1 or 40), then unpauses and closes SetupMenu.
                if (eventNo == 1) { playSave(1); pause = false; SetActive(canvas, "SetupMenu", false); }
                if (eventNo == 40) { playSave(2); pause = false; SetActive(canvas, "SetupMenu", false); }
                // Cycles polMax through 0 to 5; 5 becomes 6, which wraps to 0.
                if (eventNo == 49) { Environment.polMax++; if (Environment.polMax >= 6) Environment.polMax = 0; setButton(); envSave(); }
                // Cycles ghostMax through 3 to 10; 10 becomes 11, which wraps to 3. Chat and Ghost
                // use this count to size the ghost loop.
                if (eventNo == 50) { Environment.ghostMax++; if (Environment.ghostMax > 10) Environment.ghostMax = 3; setButton(); envSave(); }
                if (eventNo == 42) { if (Environment.autoTalk) Environment.autoTalk = false; else Environment.autoTalk = true; setButton(); envSave(); }
                if (eventNo == 43)
                {
                    // Cycles quality 0 → 1 → 2 → 0. Any value of 2 or more returns to 0.
                    if (Environment.quality >= 2) Environment.quality = 0;
                    else if (Environment.quality >= 1) Environment.quality = 2;
                    else Environment.quality = 1;
                    setButton(); envSave();
                }
                if (eventNo == 45) { Environment.autoCam = !Environment.autoCam; setButton(); envSave(); }
                if (eventNo == 46) { Environment.shadow = !Environment.shadow; setButton(); envSave(); }
                if (eventNo == 44)
                {
                    // Revives every dead or exited character whose type is below 50. Living
                    // characters and empty slots are left untouched.
                    for (int i = 0; i < CharacterObjects.Count; i++)
                    {
                        if (CharacterObjects[i] == null) continue;
                        if (Characters[i].type >= 50) continue;
                        if (Characters[i].isDead || Characters[i].isExit)
                        {
                            // Rebuilds the appearance, refills oxygen to 100 and hp to hpMax, and
                            // restores the ragdoll. The animator and navigation agent are then
                            // re-enabled, with position and rotation driven by the agent again.
                            setupHair(i, Characters[i].hairNo, Characters[i].rev, Characters[i].hairColor, Characters[i].eyeColor, Characters[i].megane, Characters[i].cosNo);
                            Characters[i].oxygen = 100f;
                            Characters[i].hp = Characters[i].hpMax;
                            Characters[i].isDead = false; Characters[i].isExit = false;
                            Characters[i].restoreRagDoll(i, true, true);
                            Characters[i].anim.enabled = true;
                            Characters[i].agent.enabled = true;
                            Characters[i].agent.updatePosition = true;
                            Characters[i].agent.updateRotation = true;

                            // Clears crouch and freeze and resets state to 0 before newGoal, so
                            // the revived character picks a fresh destination.
                            Characters[i].isCrouch = false;
                            Characters[i].freeze = false;
                            Characters[i].state = 0;
                            Characters[i].newGoal();
                        }
                    }
                }

                if (eventNo == 36)
                {
                    // Raises the camera speed in steps of 0.1. Once the sum reaches 1.6 it wraps
                    // back to 0.2.
                    Environment.cameraSpeed += 0.1f;
                    if (Environment.cameraSpeed >= 1.6f) Environment.cameraSpeed = 0.2f;
                    setButton(); envSave();
                }
                if (eventNo == 37) { if (Environment.BloodOK2) Environment.BloodOK2 = false; else Environment.BloodOK2 = true; setButton(); envSave(); }
                if (eventNo == 38) { Environment.Fps = !Environment.Fps; setButton(); envSave(); }

                // Offers the rewarded ad only while greenTimer is at most 600 (60*10). SetupMenu
                // is closed first.
                if (eventNo == 39 && Environment.greenTimer <= 60*10)
                {
                    SetActive(canvas, "SetupMenu", false);
                    AdsController.ShowRewardedAd(1);
                }

                // SetupMenu version of the costume step, with the same ranges as TopMenu: 0 to 13
                // for sex 0 and 0 to 5 for sex 1.
                if (eventNo == 6)
                {
                    CurrentCharacter.cosNo++;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.cosNo > 13) CurrentCharacter.cosNo = 0;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.cosNo > 5) CurrentCharacter.cosNo = 0;
                    StartCoroutine(ChangeElements(0));
                }
                if (eventNo == 7)
                {
                    // Here sex 0 hair colour wraps to 0 above 7, while TopMenu event 5 wraps above
                    // 9. Sex 1 wraps above 4 in both menus.
                    CurrentCharacter.hairColor++;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.hairColor > 7) CurrentCharacter.hairColor = 0;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.hairColor > 4) CurrentCharacter.hairColor = 0;
                    StartCoroutine(ChangeElements(0));
                }
                if (eventNo == 8)
                {
                    // For sex 1, a decrement below 1 jumps to 4: hairNo 1 becomes 0 and then 4,
                    // and 0 becomes -1 and then 4.
                    CurrentCharacter.hairNo--;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.hairNo < 1) CurrentCharacter.hairNo = 16;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.hairNo < 1) CurrentCharacter.hairNo = 4;

                    StartCoroutine(ChangeElements(0));
                }
                if (eventNo == 9)
                {
                    // Sex 0 wraps 17 back to 1. Sex 1 wraps past 4 to 0, so its cycle here is 0 to
                    // 4.
                    CurrentCharacter.hairNo++;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.hairNo >= 17) CurrentCharacter.hairNo = 1;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.hairNo > 4) CurrentCharacter.hairNo = 0;
                    StartCoroutine(ChangeElements(0));
                }
                if (eventNo == 10)
                {
                    CurrentCharacter.eyeColor += 1;
                    if (CurrentCharacter.sex == 0 && CurrentCharacter.eyeColor > 6) CurrentCharacter.eyeColor = 0;
                    if (CurrentCharacter.sex == 1 && CurrentCharacter.eyeColor > 4) CurrentCharacter.eyeColor = 0;
                    StartCoroutine(ChangeElements(0));
                }
                if (eventNo == 11)
                {
                    CurrentCharacter.megane += 1;
                    if (CurrentCharacter.megane > 3) CurrentCharacter.megane = 0;
                    StartCoroutine(ChangeElements(0));
                }
                if (eventNo == 31)
                {
                    // Toggles catCount: any positive value becomes 0 and 0 becomes 1. A negative
                    // value matches neither branch and stays as it is.
                    if (catCount > 0) catCount = 0;
                    else if (catCount == 0) catCount = 1;
                    setButton();
                    envSave();
                }
                if (eventNo == 12)
                {
                    // Switches the controlled character to manual. Its coroutines are stopped, the
                    // navigation agent is halted and disabled, and the CharacterController is
                    // enabled so input drives the movement.
                    if (Auto)
                    {
                        Auto = false;
                        GameObject.Find("/Canvas/SetupMenu/Button12/Text").GetComponent<UnityEngine.UI.Text>().text = "ManualMode";
                        CurrentCharacter.StopAllCoroutines();
                        if (CurrentCharacter.agent.enabled)
                        {
                            CurrentCharacter.agent.Stop();
                            CurrentCharacter.agent.enabled = false;
                        }
                        if (!CurrentCharacter.controller.enabled)
                        {
                            CurrentCharacter.controller.enabled = true;
                        }
                    }
                    else
                    {
                        // Switches to auto by disabling the CharacterController and re-enabling
                        // the agent with position updates on. The character's AI is then restarted
                        // according to its type.
                        Auto = true;
                        GameObject.Find("/Canvas/SetupMenu/Button12/Text").GetComponent<UnityEngine.UI.Text>().text = "AutoMode";
                        if (CurrentCharacter.controller.enabled) CurrentCharacter.controller.enabled = false;
                        if (!CurrentCharacter.agent.enabled)
                        {
                            CurrentCharacter.agent.enabled = true;
                            CurrentCharacter.agent.updatePosition = true;
                        }
                        // Type 0 restarts at state 0 with a new goal. Type 51 goes to state 22,
                        // with existing coroutines stopped first so the zombie loop runs only
                        // once. Other types get no restart.
                        if (CurrentCharacter.type == 0) { CurrentCharacter.state = 0; CurrentCharacter.newGoal(); }
                        else if (CurrentCharacter.type == 51)
                        {
                            CurrentCharacter.state = 22;
                            CurrentCharacter.StopAllCoroutines();
                            CurrentCharacter.StartCoroutine(CurrentCharacter.stateZombie());
                        }
                    }
                }
                if (eventNo == 13)
                {
                    if (BloodOk) BloodOk = false;
                    else BloodOk = true;
                    setButton();
                    envSave();
                }
                if (eventNo == 14)
                {
                    // Raises speed4 by 1. From 0.5 it reaches 1.5, which is pulled back to 1, and
                    // anything from 7 up is capped at 7. So pressing up from 0.5 gives 1, then 2,
                    // 3 … 7.
                    speed4++;
                    if (speed4 == 1.5f) speed4 = 1f;
                    if (speed4 >= 7) speed4 = 7f;
                    GameObject.Find("/Canvas/SetupMenu/Speed").GetComponent<UnityEngine.UI.Text>().text = "systemSpeed:" + speed4;
                }
                if (eventNo == 15)
                {
                    // Lowers speed4 by 1; any result below 1 becomes 0.5. For example, 2 becomes
                    // 1, then 0.5, and stays at 0.5.
                    speed4--;
                    if (speed4 < 1) speed4 = 0.5f;
                    GameObject.Find("/Canvas/SetupMenu/Speed").GetComponent<UnityEngine.UI.Text>().text = "systemSpeed:" + speed4;
                }
                if (eventNo == 17)
                {
                    // Cycles BGM volume 0 → 1 → 0.7 → 0.3 → 0. Exact float comparison works
                    // because only these literals are ever assigned here. Any other stored value
                    // matches no branch and stays, and then the label is not changed either.
                    if (Environment.vol1 == 0.0f) Environment.vol1 = 1f;
                    else if (Environment.vol1 == 1.0f) Environment.vol1 = 0.7f;
                    else if (Environment.vol1 == 0.7f) Environment.vol1 = 0.3f;
                    else if (Environment.vol1 == 0.3f) Environment.vol1 = 0.0f;
                    if (Environment.vol1 == 0.0f) GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<UnityEngine.UI.Text>().text = "BGM:Mute";
                    else if (Environment.vol1 == 1.0f) GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<UnityEngine.UI.Text>().text = "BGM:100%";
                    else if (Environment.vol1 == 0.7f) GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<UnityEngine.UI.Text>().text = "BGM:70%";
                    else if (Environment.vol1 == 0.3f) GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<UnityEngine.UI.Text>().text = "BGM:30%";
                    // Applies the new value to the music source at once; it is not saved in this
                    // handler.
                    audioSource.volume = Environment.vol1;
                }
                if (eventNo == 52)
                {
                    // Same cycle for the sound volume. It is applied only to the audio source of
                    // slot 2's character.
                    if (Environment.vol2 == 0.0f) Environment.vol2 = 1f;
                    else if (Environment.vol2 == 1.0f) Environment.vol2 = 0.7f;
                    else if (Environment.vol2 == 0.7f) Environment.vol2 = 0.3f;
                    else if (Environment.vol2 == 0.3f) Environment.vol2 = 0.0f;
                    if (Environment.vol2 == 0.0f) GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<UnityEngine.UI.Text>().text = "Sound:Mute";
                    else if (Environment.vol2 == 1.0f) GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<UnityEngine.UI.Text>().text = "Sound:100%";
                    else if (Environment.vol2 == 0.7f) GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<UnityEngine.UI.Text>().text = "Sound:70%";
                    else if (Environment.vol2 == 0.3f) GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<UnityEngine.UI.Text>().text = "Sound:30%";
                    Characters[2].audioSource.volume = Environment.vol2;
                }
                if (eventNo == 53)
                {
                    // Flips the outline setting, then refreshes the labels and applies it through
                    // setOutline.
                    Environment.outline = !Environment.outline;
                    setButton();
                    setOutline();
                }
                // Closes SetupMenu in the same way as the menu 0 toggle: the name fields are
                // copied into Environment, saved, and shown in the player's status name.
                if (eventNo == 18)
                {
                    SetActive(canvas, "SetupMenu", false);
                    pause = false;
                    Environment.userName = PlayerNameField.GetComponent<UnityEngine.UI.InputField>().text;
                    Environment.loverName = LoverNameField.GetComponent<UnityEngine.UI.InputField>().text;
                    envSave();
                    Characters[2].UpdateStatusName();
                }
                if (eventNo == 21)
                {
                    // Cycles ZombieSpawn through 0 to 4.
                    ZombieSpawn++;
                    if (ZombieSpawn > 4) ZombieSpawn = 0;
                    setButton();
                    envSave();
                }
                if (eventNo == 23)
                {
                    // Language cycles Spanish → English → Japanese → Spanish. Spanish mode sets
                    // English to true as well, so the Spanish test must come first; setupEnglish
                    // is used for both English and Spanish.
                    if (Spanish)
                    {
                        English = true;
                        Spanish = false;
                        GameObject.Find("/Canvas/SetupMenu/Button23/Text").GetComponent<UnityEngine.UI.Text>().text = "English";
                        setupEnglish();
                        SetActive(canvas, "SetupMenu", true);
                    }
                    else if (English)
                    {
                        English = false;
                        Spanish = false;
                        GameObject.Find("/Canvas/SetupMenu/Button23/Text").GetComponent<UnityEngine.UI.Text>().text = "Japanese";
                        setupJapanese();
                        SetActive(canvas, "SetupMenu", true);
                    }
                    else if(!English)
                    {
                        English = true;
                        Spanish = true;
                        GameObject.Find("/Canvas/SetupMenu/Button23/Text").GetComponent<UnityEngine.UI.Text>().text = "Spanish";
                        setupEnglish();
                        SetActive(canvas, "SetupMenu", true);
                    }

                    // After a language change, every existing character rebuilds its status name
                    // so the labels use the new language.
                    for (int i = 0; i < CharacterObjects.Count; i++)
                    {
                        if (CharacterObjects[i] == null) continue;
                        Characters[i].UpdateStatusName();
                    }
                }
                // Cycles axis through 0 to 2.
                if (eventNo == 25) //AXIS
                {
                    axis++;
                    if (axis > 2) axis = 0;
                    setButton();
                    envSave();
                }
                if (eventNo == 51) //CHAT
                {
                    // Toggles the in-game chat button. Hiding can use GameObject.Find because the
                    // button is active, but GameObject.Find does not return inactive objects, so
                    // showing it searches from the active Game panel with transform.Find.
                    if (Environment.chatOnOff)
                    {
                        Environment.chatOnOff = false;
                        GameObject.Find("/Canvas/Game/Button8").SetActive(false);
                    }
                    else
                    {
                        Environment.chatOnOff = true;
                        GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(true);
                    }
                    envSave();
                }
                if (eventNo == 26) //UI
                {

                    // Toggles VrMode between 0 and 1; any non-zero value goes back to 0. The
                    // joypad and three game buttons are hidden in mode 1 and shown again
                    // otherwise, found through transform.Find because they may be inactive.
                    if (VrMode == 0)
                    {
                        VrMode = 1;
                        GameObject.Find("/Canvas/Game").transform.Find("Joypad").gameObject.SetActive(false);
                        GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(false);
                        GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(false);
                        GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(false);
                        setButton();
                        setVRmode();
                    }
                    else
                    {
                        GameObject.Find("/Canvas/Game").transform.Find("Joypad").gameObject.SetActive(true);
                        GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(true);
                        GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(true);
                        GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(true);
                        VrMode = 0;
                        setButton();
                        setVRmode();
                    }
                }
            }

            if (menu == 12)
            {
                // Moves datetime forward or back by 3600. Going back never drops it below 0.
                if (eventNo == 16) datetime += 3600;
                if (eventNo == 49)
                {
                    datetime -= 3600;
                    if (datetime < 0) datetime = 0;
                }

                if (eventNo == 2)
                {
                    // Every warp clears the SitDown and Sleep animator flags before moving, so the
                    // character does not arrive still seated or asleep. Afterwards the game
                    // unpauses and the Move panel closes.
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    // The desk warp looks up the controlled character's own desk by CharNo, while
                    // the other warps use fixed scene objects found by path.
                    warp(CurrentCharacter, getMyDesk(CurrentCharacter.CharNo).transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 3)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/way").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 4)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/way2").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 5)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/pool").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 22)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/School/shop2").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 24)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/SpawnP").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 27)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/home").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 32)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/game").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 33)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/karate").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 34)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/dress").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 35)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/teachers").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 41)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/Gym1").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 47)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/Cafe").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 48)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("/WayPoint/nurse4").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }



                // Closes the Move panel and unpauses without moving the character.
                if (eventNo == 18)
                {
                    SetActive(canvas, "Move", false);
                    pause = false;
                }
                if (eventNo == 19)
                {
                    // Clears the player's murder record and then advances to the next day.
                    Characters[playerNo].clearMurderNo(playerNo);
                    NextDay();
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 28)
                {
                    // Events 28, 29 and 30 jump to lunch, club time and after school through their
                    // own methods, then close the panel.
                    lunchTime();
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 29)
                {
                    ClubTime();
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 30)
                {
                    AfterSchool();
                    pause = false;
                    SetActive(canvas, "Move", false);
                }

                // Warp targets here are found by name ("liftStart") or by a relative path.
                if (eventNo == 51)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("liftStart").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 50)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("WayPoint/Sea").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 56)
                {
                    CurrentCharacter.anim.SetBool("SitDown", false);
                    CurrentCharacter.anim.SetBool("Sleep", false);
                    warp(CurrentCharacter, GameObject.Find("WayPoint/Fire").transform.position);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }

                // Sets weather to 0 and removes any existing rain and lightning effects.
                if (eventNo == 52)
                {
                    whether = 0;
                    if (whether1) Destroy(whether1);
                    if (whether2) Destroy(whether2);
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 53)
                {
                    // Storm with lightning, setting weather to 1. The old effects are destroyed
                    // first so repeated presses do not stack them. The new ones are parented to
                    // slot 2's transform so they follow that character.
                    whether = 1;
                    if (whether1) Destroy(whether1);
                    if (whether2) Destroy(whether2);
                    whether1 = Instantiate(Resources.Load("Rain Storm Parent Mobile"), CharacterObjects[2].transform) as GameObject;
                    whether2 = Instantiate(Resources.Load("Lightning Parent Mobile"), CharacterObjects[2].transform) as GameObject;
                    // Finds the two rain particle systems anywhere under the storm object and
                    // starts them explicitly, rather than relying on them starting on their own.
                    RainInner = FindDeep2(whether1, "RainInner").GetComponent<ParticleSystem>();
                    RainOuter = FindDeep2(whether1, "RainOuter").GetComponent<ParticleSystem>();
                    RainInner.Play();
                    RainOuter.Play();
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 54)
                {
                    // Rain without lightning, again with weather set to 1. whether2 is only
                    // destroyed, not recreated.
                    whether = 1;
                    if (whether1) Destroy(whether1);
                    if (whether2) Destroy(whether2);
                    whether1 = Instantiate(Resources.Load("Rain Storm Parent Mobile"), CharacterObjects[2].transform) as GameObject;
                    RainInner = FindDeep2(whether1, "RainInner").GetComponent<ParticleSystem>();
                    RainOuter = FindDeep2(whether1, "RainOuter").GetComponent<ParticleSystem>();
                    RainInner.Play();
                    RainOuter.Play();
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
                if (eventNo == 55)
                {
                    // The same rain effect as event 54, but weather is set to 0 instead of 1.
                    whether = 0;
                    if (whether1) Destroy(whether1);
                    if (whether2) Destroy(whether2);
                    whether1 = Instantiate(Resources.Load("Rain Storm Parent Mobile"), CharacterObjects[2].transform) as GameObject;
                    RainInner = FindDeep2(whether1, "RainInner").GetComponent<ParticleSystem>();
                    RainOuter = FindDeep2(whether1, "RainOuter").GetComponent<ParticleSystem>();
                    RainInner.Play();
                    RainOuter.Play();
                    pause = false;
                    SetActive(canvas, "Move", false);
                }
            }


        }
    }
}
