/*
 * Writes the labels of the canvas menus, applies display and physics settings from the stored game
 * state, and places classroom desks and chairs around seat transforms. setupEnglish briefly
 * activates the Move and SetupMenu panels so that GameObject.Find can reach their children, writes
 * fixed labels, then deactivates them again. setButton rereads Environment fields and Main members
 * such as axis, VrMode, BloodOk, catCount and ZombieSpawn each time it runs, so its labels,
 * shadows and resolution only change when it is called. setVRmode switches between one full-screen
 * camera and a side-by-side camera pair, ChangeElements runs setupHair after a delay, and
 * SetDeskChair and SetTeacherDesk instantiate Resources prefabs relative to a parent transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Yandere
{
    public partial class Main : MonoBehaviour          // メインクラス
    {
        /// <summary>
        /// Writes fixed label text into the Kakunin, TopMenu, SetupMenu and Move panels. Most
        /// strings go through transLang, and a few are assigned as literals. Each block is guarded
        /// only by its panel being found. The child "Text" objects inside a block are dereferenced
        /// without a check, so every listed button must exist under exactly that name or the call
        /// throws.
        /// </summary>
        void setupEnglish() {
            
            // 初期化*********
            SetActive(canvas,"Move",true);
            SetActive(canvas,"SetupMenu",true);
            

            // Kakuninから始める
            if(GameObject.Find("/Canvas/Kakunin/")){
                // The confirmation prompt text is assigned directly rather than through transLang,
                // so it stays the same whatever transLang returns.
                GameObject.Find("/Canvas/Kakunin/Text").GetComponent<Text>().text = "Are you sure?\ngo back to TopMenu?";                    
            }

            // TopMenuの設定 **********************
            if(GameObject.Find("/Canvas/TopMenu/")){
                // The TopMenu labels are paired as "<<" and ">>" buttons for stepping backwards
                // and forwards through costumes and hairstyles. The button numbers do not follow
                // the order of the labels, so a maintainer must match them by name in the scene.
                GameObject.Find("/Canvas/TopMenu/Button4/Text").GetComponent<Text>().text = transLang("<< Costume");                
                GameObject.Find("/Canvas/TopMenu/Button15/Text").GetComponent<Text>().text = transLang("Costume >>");                
                GameObject.Find("/Canvas/TopMenu/Button5/Text").GetComponent<Text>().text = transLang("Hair Color");                               
                GameObject.Find("/Canvas/TopMenu/Button6/Text").GetComponent<Text>().text = transLang("<< HairStyle");                                                
                GameObject.Find("/Canvas/TopMenu/Button7/Text").GetComponent<Text>().text = transLang("HairStyle >>");                                                                
                GameObject.Find("/Canvas/TopMenu/Button8/Text").GetComponent<Text>().text = transLang("EyeColor");                                                                                
                GameObject.Find("/Canvas/TopMenu/Button9/Text").GetComponent<Text>().text = transLang("Glasses");                                                                                                
                GameObject.Find("/Canvas/TopMenu/Button12/Text").GetComponent<Text>().text = transLang("(B)New Game\n(no zombie)");                                                                                                                
                // Unlike its neighbours, this label is assigned as a literal and is not passed
                // through transLang.
                GameObject.Find("/Canvas/TopMenu/Button19/Text").GetComponent<Text>().text = "Hat";
            }

            // SetupMenuの設定 ***************************
            if(GameObject.Find("/Canvas/SetupMenu/")){
                // SetupMenu is reachable here only because it was activated at the top of this
                // method.
                GameObject.Find("/Canvas/SetupMenu/Button1/Text").GetComponent<Text>().text = transLang("Save Game1");                
                GameObject.Find("/Canvas/SetupMenu/Button40/Text").GetComponent<Text>().text = transLang("Save Game2");                                
                GameObject.Find("/Canvas/SetupMenu/Button6/Text").GetComponent<Text>().text = transLang("Costume");
                GameObject.Find("/Canvas/SetupMenu/Button7/Text").GetComponent<Text>().text = transLang("HairColor");                                               
                GameObject.Find("/Canvas/SetupMenu/Button8/Text").GetComponent<Text>().text = transLang("<< HairStyle");                                                
                GameObject.Find("/Canvas/SetupMenu/Button9/Text").GetComponent<Text>().text = transLang("HairStyle >>");                                                                
                GameObject.Find("/Canvas/SetupMenu/Button10/Text").GetComponent<Text>().text = transLang("EyeColor");                                                                                
                GameObject.Find("/Canvas/SetupMenu/Button11/Text").GetComponent<Text>().text = transLang("Glasses");                                                                                                
                GameObject.Find("/Canvas/SetupMenu/Button18/Text").GetComponent<Text>().text = transLang("Return to Game");                                                                                                                
                // setButton later rewrites this same Button37 label as OK or NG from
                // Environment.BloodOK2, so the text shown is whichever of the two methods ran
                // last.
                GameObject.Find("/Canvas/SetupMenu/Button37/Text").GetComponent<Text>().text = transLang("Blood Cloths\nOn");                                                                                                                                
                GameObject.Find("/Canvas/SetupMenu/Button44/Text").GetComponent<Text>().text = transLang("All\nsurvive");                                                                                                                                    
                // These two texts and the one below are literals, not transLang results. Their
                // line breaks are part of the layout.
                GameObject.Find("/Canvas/SetupMenu/Button39/Text").GetComponent<Text>().text = "Talk waiting\nhalf time(30min)";                                                                                                                                                
                GameObject.Find("/Canvas/SetupMenu/Text (3)").GetComponent<Text>().text = "Talk waiting half time\nby watching ad video(30min)";
                GameObject.Find("/Canvas/SetupMenu/Text (5)").GetComponent<Text>().text = "Changing position or time\n moved to 'move menu'";
            }

            // moveメニューの設定 ***************************
            if(GameObject.Find("/Canvas/Move/")){
                // The Move panel groups its buttons into positions, times of day and weather, and
                // the three headers are the "Text", "Text (1)" and "Text (2)" objects set below.
                GameObject.Find("/Canvas/Move/Button18/Text").GetComponent<Text>().text = transLang("Return to Game");                 
                GameObject.Find("/Canvas/Move/Button2/Text").GetComponent<Text>().text = transLang("my Seat");                                
                GameObject.Find("/Canvas/Move/Button3/Text").GetComponent<Text>().text = transLang("Tennis Court");                
                GameObject.Find("/Canvas/Move/Button4/Text").GetComponent<Text>().text = transLang("Roof Top");                                
                GameObject.Find("/Canvas/Move/Button5/Text").GetComponent<Text>().text = transLang("Pool");                                                
                GameObject.Find("/Canvas/Move/Button33/Text").GetComponent<Text>().text = transLang("Karate");                                                
                GameObject.Find("/Canvas/Move/Button34/Text").GetComponent<Text>().text = transLang("Dressing\nRoom");                                                
                GameObject.Find("/Canvas/Move/Button35/Text").GetComponent<Text>().text = transLang("Teacher\nRoom");                                                
                GameObject.Find("/Canvas/Move/Button24/Text").GetComponent<Text>().text = transLang("Gate");                                                                
                GameObject.Find("/Canvas/Move/Button22/Text").GetComponent<Text>().text = transLang("Shop");                                                                
                GameObject.Find("/Canvas/Move/Button32/Text").GetComponent<Text>().text = transLang("Computer\nRoom");                                                                                
                GameObject.Find("/Canvas/Move/Button27/Text").GetComponent<Text>().text = transLang("my House");                                                                                
                GameObject.Find("/Canvas/Move/Button41/Text").GetComponent<Text>().text = transLang("Gym");                                                                                
                GameObject.Find("/Canvas/Move/Button47/Text").GetComponent<Text>().text = transLang("Cafe");                                                                                                                
                GameObject.Find("/Canvas/Move/Button48/Text").GetComponent<Text>().text = transLang("Infirmary");                                                                                                                                
                GameObject.Find("/Canvas/Move/Button56/Text").GetComponent<Text>().text = transLang("Incinerator");                                                                                                                                                
                GameObject.Find("/Canvas/Move/Button28/Text").GetComponent<Text>().text = transLang("Lunch Time");                                                                                                                                                                
                GameObject.Find("/Canvas/Move/Button29/Text").GetComponent<Text>().text = transLang("Club Time");                                                                                                                                                                                
                GameObject.Find("/Canvas/Move/Button30/Text").GetComponent<Text>().text = transLang("After School");                                                                                                                                                                                                
                GameObject.Find("/Canvas/Move/Button19/Text").GetComponent<Text>().text = transLang("NextDay");                                                                                                                                                                                                                
                // The unnamed Text objects are section headings rather than buttons, so they are
                // found directly under the panel instead of under a ButtonN child.
                GameObject.Find("/Canvas/Move/Text").GetComponent<Text>().text = transLang("Move Position");                                                                                                                                                                                                                                
                GameObject.Find("/Canvas/Move/Text (1)").GetComponent<Text>().text = transLang("Move Time");                                                                                                                                                                                                                                        
                GameObject.Find("/Canvas/Move/Text (2)").GetComponent<Text>().text = transLang("Whether");                                                                                                                                                                                                                                                
                GameObject.Find("/Canvas/Move/Button50/Text").GetComponent<Text>().text = transLang("Sea");                                                                                                                                                                                                                                                        
                GameObject.Find("/Canvas/Move/Button51/Text").GetComponent<Text>().text = transLang("Mountain");                                                                                                                                                                                                                                                                
                GameObject.Find("/Canvas/Move/Button52/Text").GetComponent<Text>().text = transLang("Sunny");                                                                                                                                                                                                                                                                        
                GameObject.Find("/Canvas/Move/Button53/Text").GetComponent<Text>().text = transLang("Thunder\nstorm");                                                                                                                                                                                                                                                                                
                GameObject.Find("/Canvas/Move/Button54/Text").GetComponent<Text>().text = transLang("Rainny");                                                                                                                                                                                                                                                                        
                GameObject.Find("/Canvas/Move/Button55/Text").GetComponent<Text>().text = transLang("Sun\nshower");                                                                                                                                                                                                                                                                                        
            }

            // 初期化後、閉じる ***********************
            SetActive(canvas,"SetupMenu",false);
            SetActive(canvas,"Move",false);

        }


        /// <summary>
        /// Holds the screen size from before any quality reduction, so High quality can restore it.
        /// Both values are zero until setButton first reaches the resolution block, which then
        /// captures Screen.width and Screen.height once for the rest of the run, because the fields
        /// are static.
        /// </summary>
        static int nativeWidth, nativeHeight;          // 画質を下げる前の解像度

        // ButtonのOn/Offなどのステスイタス確認
        void setButton() { 
            
            // Buttonのステータス確認
            
            if(GameObject.Find("/Canvas/Game")) {                                      
                // Refreshes every status label and display setting from the current state. The
                // Game panel's Button8 is reached through transform.Find, which also finds
                // inactive children, so it can be shown again after it was hidden. GameObject.Find
                // would return null for it once it was inactive.
                if(Environment.chatOnOff == true){ 
                    GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(true);
                } else {
                    GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(false);
                }       
            }


            // SetupMenu におけるVOL1とVOL2の表示

            if(GameObject.Find("/Canvas/SetupMenu")) {
                // The volume is compared exactly with 0, 1, 0.7 and 0.3. Any other value, for
                // example 0.5, matches no branch and leaves the previous label in place.
                if(Environment.vol1 == 0.0f){
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "BGM:Mute";
                } else if(Environment.vol1 == 1.0f){
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "BGM:100%";
                } else if(Environment.vol1 == 0.7f){
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "BGM:70%";                
                } else if(Environment.vol1 == 0.3f){
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "BGM:30%";                
                }

                // The sound effect volume uses the same four exact values as the BGM volume above.
                // An unmatched value again keeps the old text.
                if(Environment.vol2 == 0.0f){
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "Sound:Mute";
                } else if(Environment.vol2 == 1.0f){
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "Sound:100%";
                } else if(Environment.vol2 == 0.7f){
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "Sound:70%";                
                } else if(Environment.vol2 == 0.3f){
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "Sound:30%";                
                }
                
                // Maps axis to the right-pad axis pair: 0 gives 3,4 and 1 gives 3,5. Every other
                // value, including negatives, falls to 4,5.
                if(axis == 0){
                    GameObject.Find("/Canvas/SetupMenu/Button25/Text").GetComponent<Text>().text = "RightPad\nAxis 3,4";
                } else if(axis == 1){
                    GameObject.Find("/Canvas/SetupMenu/Button25/Text").GetComponent<Text>().text = "RightPad\nAxis 3,5";                
                }else {
                    GameObject.Find("/Canvas/SetupMenu/Button25/Text").GetComponent<Text>().text = "RightPad\nAxis 4,5";                
                } 

                // Any nonzero VrMode counts as On here, which matches setVRmode, where only 0
                // selects the single-camera layout.
                if(VrMode == 0){
                    GameObject.Find("/Canvas/SetupMenu/Button26/Text").GetComponent<Text>().text = "VR Off";
                }else{
                    GameObject.Find("/Canvas/SetupMenu/Button26/Text").GetComponent<Text>().text = "VR On";
                }

                // BloodOk is a member of Main, while the clothing flag below is read from
                // Environment.BloodOK2. The two are separate settings with separate buttons.
                if(BloodOk == true) {
                    GameObject.Find("/Canvas/SetupMenu/Button13/Text").GetComponent<Text>().text = transLang("BloodOK");
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button13/Text").GetComponent<Text>().text = transLang("BloodNG");
                }

                // This overwrites the "On" text that setupEnglish wrote into the same button.
                if(Environment.BloodOK2 == true) {
                    GameObject.Find("/Canvas/SetupMenu/Button37/Text").GetComponent<Text>().text = transLang("Blood Cloths\nOK");
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button37/Text").GetComponent<Text>().text = transLang("Blood Cloths\nNG");
                }

                // Cat is shown as On whenever catCount is positive. Zero or a negative count both
                // read Off.
                if(catCount > 0) {
                    GameObject.Find("/Canvas/SetupMenu/Button31/Text").GetComponent<Text>().text = transLang("Cat On");
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button31/Text").GetComponent<Text>().text = transLang("Cat Off");
                }                

                // Button51 here mirrors the same Environment.chatOnOff flag that shows or hides
                // Game/Button8 at the top of this method.
                if(Environment.chatOnOff == true) {
                    GameObject.Find("/Canvas/SetupMenu/Button51/Text").GetComponent<Text>().text = transLang("Chat On");
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button51/Text").GetComponent<Text>().text = transLang("Chat Off");
                }
                
                // Only spawn rates 0 through 4 have a label. Any other ZombieSpawn value leaves
                // the button text unchanged.
                if(ZombieSpawn == 1) {
                    GameObject.Find("/Canvas/SetupMenu/Button21/Text").GetComponent<Text>().text = "Zombie 1/h";
                } else if(ZombieSpawn == 2) {
                    GameObject.Find("/Canvas/SetupMenu/Button21/Text").GetComponent<Text>().text = "Zombie 2/h";
                } else if(ZombieSpawn == 3) {
                    GameObject.Find("/Canvas/SetupMenu/Button21/Text").GetComponent<Text>().text = "Zombie 3/h";
                } else if(ZombieSpawn == 4) {
                    GameObject.Find("/Canvas/SetupMenu/Button21/Text").GetComponent<Text>().text = "Zombie 4/h";
                } else if(ZombieSpawn == 0) {
                    GameObject.Find("/Canvas/SetupMenu/Button21/Text").GetComponent<Text>().text = "Zombie 0/h";
                }

                // ToString("0.0") always shows one decimal place, so a speed of 2 appears as "2.0"
                // and 1.5 as "1.5". The English flag only chooses the prefix text.
                if(English == true) {
                    GameObject.Find("/Canvas/SetupMenu/Button36/Text").GetComponent<Text>().text = "Camera Rotate\nSpeed = " + Environment.cameraSpeed.ToString("0.0");
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button36/Text").GetComponent<Text>().text = "カメラ回転\n速度 = " + Environment.cameraSpeed.ToString("0.0");
                }
                
                // The first-person label has no Japanese variant, so it reads the same in both
                // languages.
                if(Environment.Fps == true) {
                    GameObject.Find("/Canvas/SetupMenu/Button38/Text").GetComponent<Text>().text = "First Person\nView On";
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button38/Text").GetComponent<Text>().text = "First Person\nView Off";
                }
                
                // Combines two flags: autoTalk picks On or Off and English picks the language,
                // giving four possible texts.
                if(Environment.autoTalk == true) {
                    if(English == true) {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text").GetComponent<Text>().text = "AutoTalk On";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text").GetComponent<Text>().text = "話してくる";
                    }
                } else {
                    if(English == true) {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text").GetComponent<Text>().text = "AutoTalk Off";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text").GetComponent<Text>().text = "話してこない";
                    }
                }
                
                // Built the same way as the AutoTalk label, with four texts from the autoCam and
                // English flags.
                if(Environment.autoCam == true) {
                    if(English == true) {
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text").GetComponent<Text>().text = "AutoCam On";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text").GetComponent<Text>().text = "自動カメラOn";
                    }
                } else {
                    if(English == true) {
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text").GetComponent<Text>().text = "AutoCam Off";
                    } else {                                                
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text").GetComponent<Text>().text = "自動カメラOff";                                            
                    }
                }

                // Keeps the two shadow methods exclusive. With shadows on, the directional light
                // casts hard real-time shadows and the `shadow` mesh is hidden. With shadows off,
                // the light casts none and the mesh renderer is enabled instead.
                if(Environment.shadow == true){            // 影 on onのフラグ
                    shadow.GetComponent<MeshRenderer>().enabled = false;
                    GameObject.Find("/Canvas/SetupMenu/Button46/Text").GetComponent<Text>().text = "Shadow On";
                    GameObject.Find("/Directional light").GetComponent<Light>().shadows = LightShadows.Hard;
                } else {
                    shadow.GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("/Canvas/SetupMenu/Button46/Text").GetComponent<Text>().text = "Shadow Off";                
                    GameObject.Find("/Directional light").GetComponent<Light>().shadows = LightShadows.None;
                }
                
                // The label uses threshold tests, so any quality of 2 or more reads High, exactly
                // 1 reads Middle, and 0 or below reads Low.
                if(Environment.quality >= 2) {                                                
                    GameObject.Find("/Canvas/SetupMenu/Button43/Text").GetComponent<Text>().text = "High\nQuality";
                } else if(Environment.quality >= 1) {
                    GameObject.Find("/Canvas/SetupMenu/Button43/Text").GetComponent<Text>().text = "Middle\nQuality";
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button43/Text").GetComponent<Text>().text = "Low\nQuality";
                }
                
                // polMax is printed as a bare number in English. The Japanese text adds a counter
                // suffix after it.
                if(English == true) {                                                
                    GameObject.Find("/Canvas/SetupMenu/Button49/Text").GetComponent<Text>().text = "Police " + Environment.polMax;
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button49/Text").GetComponent<Text>().text = "警察 " + Environment.polMax + "人";
                }
                
                // ghostMax is formatted the same way as the police count above.
                if(English == true) {                                                
                    GameObject.Find("/Canvas/SetupMenu/Button50/Text").GetComponent<Text>().text = "Ghost " + Environment.ghostMax;
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button50/Text").GetComponent<Text>().text = "幽霊 " + Environment.ghostMax + "人";
                }
                
                // Four texts again, chosen from the outline flag and the language flag.
                if(Environment.outline == true){                                                                                
                    if(English == true) {                                                
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "Outline On";                                                                                                                                                
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "キャラ枠線 On";                                                                                                                                                
                    }
                } else {
                    if(English == true) {                                                                
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "Outline Off";                                                                                                                                                
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "キャラ枠線 Off";                                                                                                                                                
                    }
                }

                // Captures the native size only while nativeWidth is still zero. This happens
                // before any SetResolution call in this method, so the stored size is the one from
                // before any reduction.
                if(nativeWidth == 0) { nativeWidth = Screen.width; nativeHeight = Screen.height; }
                // High quality restores the captured native resolution in fullscreen and uses a
                // 0.03 s physics step, which is about 33 fixed updates per second against 25 at
                // the other levels.
                if(Environment.quality == 2){
                    Debug.Log("high");
                    Time.fixedDeltaTime = 0.03f;
                    Screen.SetResolution(nativeWidth,nativeHeight,true);                        
                } else if(Environment.quality == QualityLevel.Low){
                    Debug.Log("low");
                    Time.fixedDeltaTime = 0.04f;
    	            // Example: on a 1920×1080 screen the scale is 960/1920 = 0.5, giving 960×540.
    	            // On an 800-wide screen the scale would be 1.2, which is clamped to 1, so the
    	            // size is kept. After one reduction Screen.width is 960, so later calls
    	            // compute a scale of 1 and do not shrink it further.
    	            float scale = 960.0f / Screen.width;
                    if (scale > 1.0f)scale = 1.0f;
                    int w = (int)(Screen.width * scale);
                    int h = (int)(Screen.height * scale);
                    Screen.SetResolution(w,h,true);    		                
                } else {
                    // Middle quality uses the same 0.04 s step and the same 960-pixel width cap as
                    // Low. The two levels differ in this block only by the logged text.
                    Debug.Log("middle");
                    Time.fixedDeltaTime = 0.04f;
    	            float scale = 960.0f / Screen.width;
                    if (scale > 1.0f) scale = 1.0f;
                    int w = (int)(Screen.width * scale);
                    int h = (int)(Screen.height * scale);
                    Screen.SetResolution(w,h,true);
                }
            }
                
            // チャット
            
            if(GameObject.Find("/Canvas/Chat")) {                                                                
                // Room numbers map as 1 to Japan and 2–4 to Room.1–Room.3. Any other value,
                // including 0, is shown as World.
                if(English == true){
                    if(Environment.chatRoomNo == 1){
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "Japan";                               
                    } else if(Environment.chatRoomNo == 2) {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "Room.1";                                                       
                    }else if(Environment.chatRoomNo == 3) {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "Room.2";                                       
                    }else if(Environment.chatRoomNo == 4) {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "Room.3";                               
                    } else { 
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "World";                               
                    }                
                } else {
                    if(Environment.chatRoomNo == 1){
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "日本";                               
                    } else if(Environment.chatRoomNo == 2) {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "ルーム1";                                       
                    }else if(Environment.chatRoomNo == 3) {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "ルーム2";                               
                    }else if(Environment.chatRoomNo == 4) {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "ルーム3";                               
                    } else { 
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "全世界";                              
                     }   
                }
            }

            // The Ghost panel's first button gets a fixed caption, and its second button repeats
            // the chat room mapping used for the Chat panel.
            if(GameObject.Find("/Canvas/Ghost")) {                                                                                
                if(English == true){
                    GameObject.Find("/Canvas/Ghost/Button/Text").GetComponent<Text>().text = "Position Update";
                } else {
                    GameObject.Find("/Canvas/Ghost/Button/Text").GetComponent<Text>().text = "位置更新";                  
                }

                // Uses the same room-number-to-name mapping as the Chat panel's Button (2), so
                // changing one list means changing both to keep them consistent.
                if(English == true){
                    if(Environment.chatRoomNo == 1){
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "Japan";                               
                    } else if(Environment.chatRoomNo == 2) {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "Room.1";                                       
                    }else if(Environment.chatRoomNo == 3) {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "Room.2";                                       
                    }else if(Environment.chatRoomNo == 4) {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "Room.3";                               
                    } else { 
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "World";                               
                    }                
                } else {
                    if(Environment.chatRoomNo == 1){
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "日本";                               
                    } else if(Environment.chatRoomNo == 2) {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "ルーム1";                                       
                    }else if(Environment.chatRoomNo == 3) {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "ルーム2";                               
                    }else if(Environment.chatRoomNo == 4) {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "ルーム3";                               
                    } else { 
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "全世界";                              
                     }   
                }
            }

            if(GameObject.Find("/Canvas/TopMenu")) {                                                                                                            
                // Names come only from sex 0 with model 0 to 3. Any other combination, such as sex
                // 0 with model 4 or any nonzero sex, is labelled "Boy".
                if(Environment.sex == 0 && Environment.model == 0){
                    GameObject.Find("/Canvas/TopMenu/Button18/Text").GetComponent<Text>().text = "Girl1";                               
                } else if (Environment.sex == 0 && Environment.model == 1) {
                    GameObject.Find("/Canvas/TopMenu/Button18/Text").GetComponent<Text>().text = "Girl2";                               
                } else if (Environment.sex == 0 && Environment.model == 2) {
                    GameObject.Find("/Canvas/TopMenu/Button18/Text").GetComponent<Text>().text = "Naoko";                               
                } else if (Environment.sex == 0 && Environment.model == 3) {
                    GameObject.Find("/Canvas/TopMenu/Button18/Text").GetComponent<Text>().text = "Sakura";                               
                } else { 
                    GameObject.Find("/Canvas/TopMenu/Button18/Text").GetComponent<Text>().text = "Boy";                                   
                }      
            }
        }            

        /// <summary>
        /// Chooses the camera layout from VrMode, where 0 means a normal single view and any other
        /// value means a split stereo view. The Game panel's controls are found with transform.Find
        /// so that inactive ones can be reactivated.
        /// </summary>
        void setVRmode(){                                   // モード別カメラ切り替え        
                                                       
            // The normal view gives the main camera the whole screen, turns off the second camera
            // and the gyroscope, and reactivates the joypad and the three buttons. The VR branch
            // does not touch these controls, so they keep whatever state they already had.
            if(VrMode == 0){
                subCamera.SetActive(false);
                Camera.main.rect = new Rect(0,0,1,1);
                Input.gyro.enabled = false;
                GameObject.Find("/Canvas/Game").transform.Find("Joypad").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(true);
            } else {                
                // Splits the viewport into halves: the main camera draws the left half (x 0 to
                // 0.5) and subCamera the right half (x 0.5 to 1).
                Camera.main.rect = new Rect(0,0,0.5f,1.0f);        
                subCamera.SetActive(true);
                subCamera.GetComponent<Camera>().rect = new Rect(0.5f,0,0.5f,1.0f);                        
                // Shifts subCamera 0.3 units along its local x axis from its parent, so each half
                // renders from a slightly different position.
                subCamera.transform.localPosition = new Vector3(0.3f,0,0);   
                // Enables the gyroscope only in this mode, and the non-VR branch turns it off
                // again.
                Input.gyro.enabled = true;                  // ジャイロセンサー機能有効
            }
        }


        // Hairの変化が、数フレームの既に前のフレームが読み込まれるので調整
        IEnumerator ChangeElements(float delay)
        {
            // Runs as a coroutine, so it must be started with StartCoroutine. It waits delay
            // seconds before reading CurrentCharacter, which means the values passed to setupHair
            // are the ones current after the wait, not at the time of the call.
            yield return new WaitForSeconds(delay);
            // Passes all seven appearance fields of CurrentCharacter at once, so setupHair
            // rebuilds the whole look rather than only the hair.
            setupHair(CurrentCharacter.CharNo,CurrentCharacter.hairNo,CurrentCharacter.rev,CurrentCharacter.hairColor,CurrentCharacter.eyeColor,CurrentCharacter.megane,CurrentCharacter.cosNo);
            yield return new WaitForSeconds(0.4f);  
        }

        

        /// <summary>
        /// Builds a chair and desk at the seat transform pa and then nests pa under the chair. no2
        /// must be a valid index into Characters, because the new objects are stored there
        /// afterwards.
        /// </summary>
        void SetDeskChair(Transform pa,int no2)                         // 机と椅子設置　涙のための机追加
        {
            // Both prefabs are instantiated as children of pa, so the local positions and
            // rotations set below are relative to the seat.
            GameObject chair = Instantiate((GameObject)Resources.Load("Chair"), Vector3.zero, Quaternion.identity, pa);            
            GameObject desk2 = Instantiate((GameObject)Resources.Load("desk02"), Vector3.zero, Quaternion.identity, pa); 
            // Removes the "(Clone)" suffix that Instantiate adds, so the objects carry the prefab
            // names "Chair" and "desk02".
            chair.name = chair.name.Replace("(Clone)", string.Empty);            
            desk2.name = desk2.name.Replace("(Clone)", string.Empty);

            // The world rotation is copied from pa. The local offsets then place the chair 1.4
            // units and the desk 0.5 units back along pa's local z axis, with the desk raised by
            // 0.02.
            chair.transform.rotation = pa.rotation;
            chair.transform.localPosition = new Vector3(0f,  0f, -1.4f);
            // The scale of 5 is local to pa, so the world size also depends on pa's own scale
            // until the objects are detached below.
            chair.transform.localScale = new Vector3(5f, 5f, 5f);

            desk2.transform.rotation = pa.rotation;
            desk2.transform.localPosition = new Vector3(0f,  0.02f, -0.5f);
            desk2.transform.localScale = new Vector3(5f, 5f, 5f);

            // Setting parent to null keeps each object's world position, rotation and scale, so
            // the placement computed while they were children of pa stays the same.
            desk2.transform.parent = null;                  // 親離し
            chair.transform.parent = null;                  // 親離し
            // SetParent keeps pa's world position by default. After this call the seat hangs under
            // the chair, so moving the chair moves the seat as well, while the desk stays
            // independent.
            pa.transform.SetParent(chair.transform);                        // chairの子として席をおく      ←chara0が重くなるから、ここで孫化してみる      
        
            // Stores the chair and desk on the character at index no2 so later code can reach this
            // character's own furniture.
            Characters[no2].myChair = chair;                      // 合わせメンバーにセット
            Characters[no2].myDesk = desk2;            
        }        

        /// <summary>
        /// Places a single teacher's desk relative to pa. Unlike SetDeskChair, the desk stays a
        /// child of pa and no reference to it is stored.
        /// </summary>
        void SetTeacherDesk(Transform pa)                          //  先生用の机と椅子のセット
        {
            // The identity rotation given to Instantiate is replaced at once by pa's rotation on
            // the next statement.
            GameObject desk = Instantiate((GameObject)Resources.Load("desk01"), Vector3.zero, Quaternion.Euler(new Vector3(0,0,0)), pa);

            // Local offset of 0.32 units sideways and 2.22 units forward from pa, at a local scale
            // of 5.
            desk.transform.rotation = pa.rotation;
            desk.transform.localPosition = new Vector3(0.32f,  0f, 2.22f);
            desk.transform.localScale = new Vector3(5f, 5f, 5f);
            // Removes the "(Clone)" suffix so the desk is named after its "desk01" prefab.
            desk.name = desk.name.Replace("(Clone)", string.Empty);            
        }
        

                             
    }
}
