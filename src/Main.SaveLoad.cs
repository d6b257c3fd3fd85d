/*
 * Handles the player character's look, accessories, names, saving and loading, and the Japanese
 * menu labels, all through state shared on Main: Characters, CharacterObjects, Environment,
 * Player, Player2 and the SaveData store. setLockItems changes only character index 2. It removes
 * named child objects with FindDeep and attaches new Resources prefabs through AcceEquip, so later
 * lookups depend on those prefab names. playSave calls envSave before it copies the character
 * state and writes slot "p1" or "p2". playLoad reads that slot back into Player2, resets Player,
 * and then runs the copy helpers in the reverse direction. setupJapanese must turn the Move and
 * SetupMenu panels on before it looks up their labels, and it turns them off again at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

namespace Yandere
{
public partial class Main : MonoBehaviour
{
    /// <summary>
    /// Writes one outline width to every material in the eight arrays: 0.10 when
    /// Environment.outline is true, otherwise 0. SetFloat changes the Material object itself, so
    /// every renderer that uses the same Material instance changes with it.
    /// </summary>
    private void setOutline()
    {
        for (var ii = 0; ii < hairMaterials.Length; ii++)
        {
            if (Environment.outline == true)
            {
                hairMaterials[ii].SetFloat("_OutlineWidth", 0.10f);
            }else{
                hairMaterials[ii].SetFloat("_OutlineWidth", 0.00f);
            }
        }
        // costuneMaterials and maleCos are handled the same way as the hair materials above.
        for (var jj = 0; jj < costuneMaterials.Length; jj++)
        {
            if (Environment.outline == true)
            {
                costuneMaterials[jj].SetFloat("_OutlineWidth", 0.10f);
            }else{
                costuneMaterials[jj].SetFloat("_OutlineWidth", 0.00f);
            }
        }
        for (var ll = 0; ll < maleCos.Length; ll++)
        {
            if (Environment.outline == true)
            {
                maleCos[ll].SetFloat("_OutlineWidth", 0.10f);
            }else{
                maleCos[ll].SetFloat("_OutlineWidth", 0.00f);
            }
        }
        for (var kk = 0; kk < faceMaterials.Length; kk++)
        {
            if (Environment.outline == true)
            {
                faceMaterials[kk].SetFloat("_OutlineWidth", 0.10f);
            }
            else
            {
                faceMaterials[kk].SetFloat("_OutlineWidth", 0.00f);
            }
        }
        // The loop variable ll is reused here. Each for loop has its own scope, so this does not
        // clash with the maleCos loop.
        for (var ll = 0; ll < maleHairFace.Length; ll++)
        {
            if (Environment.outline == true)
            {
                maleHairFace[ll].SetFloat("_OutlineWidth", 0.10f);
            }else{
                maleHairFace[ll].SetFloat("_OutlineWidth", 0.00f);
            }
        }
        for (var ii = 0; ii < NakahairMaterials.Length; ii++)
        {
            if (Environment.outline == true)
            {
                NakahairMaterials[ii].SetFloat("_OutlineWidth", 0.10f);
            }else{
                NakahairMaterials[ii].SetFloat("_OutlineWidth", 0.00f);
            }
        }
        for (var ii = 0; ii < hair01.Length; ii++)
        {
            if (Environment.outline == true)
            {
                hair01[ii].SetFloat("_OutlineWidth", 0.10f);
            }else{
                hair01[ii].SetFloat("_OutlineWidth", 0.00f);
            }
        }
        for (var ii = 0; ii < hair02.Length; ii++)
        {
            if (Environment.outline == true)
            {
                hair02[ii].SetFloat("_OutlineWidth", 0.10f);
            }else{
                hair02[ii].SetFloat("_OutlineWidth", 0.00f);
            }
        }
    }
    /// <summary>
    /// Stops the second sound channel and closes chat first, then hides seven named canvas panels.
    /// Any panel not listed here stays as it is.
    /// </summary>
    private void allWindowFalse()
    {
        stopSound2();
        chatOff();
        SetActive(canvas, "SmartPhone", false); //SmartphoneのSetActiveがfalse
        SetActive(canvas, "SetupMenu", false);
        SetActive(canvas, "Move", false);
        SetActive(canvas, "Mission", false);
        SetActive(canvas, "Kakunin", false);
        SetActive(canvas, "Chat", false);
        SetActive(canvas, "Ghost", false);
    }
    /// <summary>
    /// stuff is an item code, and every branch acts on character index 2 only. Codes 2/3 and 16–21
    /// toggle an accessory and keep a matching flag on the character. Codes 23, 24 and 30 toggle by
    /// checking whether the object exists. The hair codes (4, 22, 25, 26, 28, 29) and costume codes
    /// (27, 5–15) set a value and rebuild through setupHair. Any other code does nothing.
    /// </summary>
    public void setLockItems(int stuff)
    {
        GameObject prefab;
        // ネコミミつける
        if (stuff == 2)
        {
            // Codes 2 and 3 share one nekoMimi flag. If either ear variant is worn, either code
            // removes both ears and does not swap them. For example, pressing 3 while Neko01 is on
            // leaves the character with no ears and nekoMimi 0, and a second press of 3 equips
            // Neko02.
            if (Characters[2].nekoMimi == 1)
            {
                GameObject hit1 = FindDeep(CharacterObjects[2], "Neko01");
                if(hit1){Destroy(hit1);}
                hit1 = FindDeep(CharacterObjects[2], "Neko02");
                if(hit1){Destroy(hit1);}
                Characters[2].nekoMimi = 0;
            }else{
                GameObject hit2 = FindDeep(CharacterObjects[2], "Neko02");
                if(hit2){Destroy(hit2);}
                Characters[2].nekoMimi = 1;
                prefab = (GameObject)Instantiate(Resources.Load("Neko01"));
                // Instantiate adds "(Clone)" to the name. Taking it off keeps the name equal to
                // the one FindDeep searches for when the item is removed later.
                prefab.name = prefab.name.Replace("(Clone)",string.Empty);
                Characters[2].AcceEquip(prefab);
            }
        // ネコミミつける（2）
        }else if (stuff == 3)
        {
            if (Characters[2].nekoMimi == 1)
            {
                GameObject hit1 = FindDeep(CharacterObjects[2], "Neko01");
                if(hit1){Destroy(hit1);}
                hit1 = FindDeep(CharacterObjects[2], "Neko02");
                if(hit1){Destroy(hit1);}
                Characters[2].nekoMimi = 0;
            }else{
                GameObject hit2 = FindDeep(CharacterObjects[2], "Neko01");
                if(hit2){Destroy(hit2);}
                Characters[2].nekoMimi = 1;
                prefab = (GameObject)Instantiate(Resources.Load("Neko02"));
                prefab.name = prefab.name.Replace("(Clone)",string.Empty);
                Characters[2].AcceEquip(prefab);
            }
        }else if (stuff == 4)
        {
            Characters[2].hairNo = 17;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        }else if (stuff == 22)
        {
            Characters[2].hairNo = 19;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        }
        // ヘルメットをつける
        if (stuff == 23)
        {
            GameObject hit3 = FindDeep(CharacterObjects[2], "PoliceCap");
            // The police cap is removed before the helmet check. This means a character wearing
            // the cap gets the helmet in one press, while a character already wearing the helmet
            // only has it removed.
            if(hit3){Destroy(hit3);}
            hit3 = FindDeep(CharacterObjects[2], "Soldier_helmet");
            if(hit3){Destroy(hit3);}
            else
            {
                // Before the helmet goes on, every name in hats is searched and destroyed, so only
                // one piece of headwear is left.
                for(int i = 0;i < hats.Length;i++)
                {
                    hit3 = FindDeep(CharacterObjects[2], hats[i]);
                    if(hit3){Destroy(hit3);}
                }
                prefab = (GameObject)Instantiate(Resources.Load("Soldier_helmet"));
                prefab.name = prefab.name.Replace("(Clone)",string.Empty);
                Characters[2].AcceEquip(prefab);
            }
        }
        // 警察帽アイテムをつける
        if (stuff == 30)
        {
            // This mirrors code 23 with the two items swapped. The cap is loaded from the
            // "hats/PoliceCap" resource path, but the equipped object is named "PoliceCap", which
            // is the name the search above uses.
            GameObject hit3 = FindDeep(CharacterObjects[2], "Soldier_helmet");
            if(hit3){Destroy(hit3);}
            hit3 = FindDeep(CharacterObjects[2], "PoliceCap");
            if(hit3){Destroy(hit3);}
            else
            {
                for(int i = 0;i < hats.Length;i++)
                {
                    hit3 = FindDeep(CharacterObjects[2], hats[i]);
                    if(hit3){Destroy(hit3);}
                }
                prefab = (GameObject)Instantiate(Resources.Load("hats/PoliceCap"));
                prefab.name = prefab.name.Replace("(Clone)",string.Empty);
                Characters[2].AcceEquip(prefab);
            }
        }
        // 頭にハチマキを巻く
        if (stuff == 24)
        { 
            // Code 24 is a plain toggle. If a Hairband child exists it is destroyed, otherwise a
            // new one is equipped.
            GameObject hit4 = FindDeep(CharacterObjects[2], "Hairband");
            if(hit4){Destroy(hit4);}
            else
            {
                prefab = (GameObject)Instantiate(Resources.Load("Hairband"));
                prefab.name = prefab.name.Replace("(Clone)",string.Empty);
                Characters[2].AcceEquip(prefab);
            }                      
        }
        // This if is separate from the chain below it, so the code-25 case is tested on its own.
        // Codes 26–29 and the ranges after them form one else-if chain.
        if (stuff == 25)
        {
            Characters[2].hairNo = 22;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        }
        if (stuff == 26)
        {
            Characters[2].hairNo = 23;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        }else if (stuff == 27)
        {
            // Code 27 changes the costume number to 25 instead of the hair. It still goes through
            // setupHair, which receives cosNo.
            Characters[2].cosNo = 25;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        }else if (stuff == 28)
        {
            Characters[2].hairNo = 24;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        }else if (stuff == 29)
        {
            Characters[2].hairNo = 25;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        // アイテム制服をつける
        }else if (stuff>=5 && stuff<= 15 )
        {
            // Costume codes map to cosNo = stuff + 9. For example, code 5 gives costume 14 and
            // code 15 gives costume 24.
            Characters[2].cosNo = stuff + 9;
            setupHair(2,Characters[2].hairNo,Characters[2].rev,Characters[2].hairColor,Characters[2].eyeColor,Characters[2].megane,Characters[2].cosNo);
        // ヘッドホン
        }else if (stuff == 16)
        {
            // Any equipped headphone is destroyed first. The headphone field holds the code of the
            // worn model, with 0 meaning none. Pressing the same code again leaves it at 0, and a
            // different code equips the new model in place of the old one.
            GameObject hit3 = FindDeep(CharacterObjects[2], "Headphone");
            if(hit3){Destroy(hit3);}
            if (Characters[2].headphone == stuff)
            {
                Characters[2].headphone = 0;
            }
            else if (Characters[2].headphone != stuff)
            {
                Characters[2].headphone = stuff;
                prefab = (GameObject)Instantiate(Resources.Load("Headphone"));
                prefab.name = prefab.name.Replace("(Clone)",string.Empty);
                Characters[2].AcceEquip(prefab);
            }
        // ヘッドホン2-6
        }else if (stuff>=17 && stuff<= 21 )
        {
            GameObject hit3 = FindDeep(CharacterObjects[2], "Headphone");
            if(hit3){Destroy(hit3);}
            if (Characters[2].headphone == stuff)
            {
                Characters[2].headphone = 0;
            }
            else if (Characters[2].headphone != stuff)
            { 
                Characters[2].headphone = stuff;
                // Codes 17–21 load resources Headphone2 to Headphone6. For example, code 18 loads
                // "Headphone3", and the clone name "Headphone3(Clone)" loses "3(Clone)", leaving
                // "Headphone". That way the single FindDeep("Headphone") lookup can find every
                // variant.
                prefab = (GameObject)Instantiate(Resources.Load("Headphone" + (stuff - 15).ToString()));
                prefab.name = prefab.name.Replace((stuff - 15).ToString() + "(Clone)",string.Empty);
                Characters[2].AcceEquip(prefab);
            }
        }
    }
    public void playLoad(int no)
    {
        string fname = string.Empty;
        // Slot 1 maps to "p1" and any other number maps to "p2". playSave uses the same mapping,
        // so the two must stay in step.
        if (no == 1){fname = "p1";}else{fname = "p2";}
        Player2 = SaveData.GetClass<PlayerData>(fname, new PlayerData()); // データがなければnewを挿入
        // Player is reset only after the stored data has been read into Player2. It is then
        // refilled by userCopy and copyUser2chcc.
        Player = new PlayerData(); //p1初期化
        userCopy();
        state = (int)State.NIGHT;
        // 25200 seconds is 7 × 3600, which is the 7:00 clock. The schedule timer is reset along
        // with it.
        datetime = 25200;//7:00
        timeSchedule = 0f;
        copyUser2chcc();
        if(English){Characters[2].showMessage("Load Game: Time goes back to morning \n but Eval and Money are restored");}
        else{Characters[2].showMessage("ロードゲームでは時間は朝に戻ります\n信頼度や所持金は保存されています。");}
    }
    /// <summary>
    /// The player's own index uses Environment.userName whenever it is not empty. Every other case
    /// is built from the name tables.
    /// </summary>
    private string getName(int no2)
    {
        if (no2 == playerNo)
        {
            if (Environment.userName != string.Empty)
            {
                return Environment.userName;
            }
        }
        if (English)
        {
            return getLname(no2) + " " + getFname(no2);
        }
        // Adding string.Empty puts no separator between the names, so Japanese names are first
        // name followed by last name with nothing between them. English uses last name, a space,
        // then first name.
        return getFname(no2) + string.Empty + getLname(no2);
    }
    private string getFname(int no2)
    {
        if (English)
        {
            // The character's fname value is an index into the name table for the current
            // language, so it must fall inside both fnamesE and fnames.
            return fnamesE[Characters[no2].fname];
        }
        return fnames[Characters[no2].fname];
    }
    private string getLname(int no2)
    {
        if (English)
        {
            // Characters 7, 14, 22, 30 and 45 return fixed strings in either language, and the
            // lname table is not read for them.
            if(no2 == 7){return "Sora";}
            if(no2 == 14){return "Asato";}
            if(no2 == 22){return "Kyota";}
            if(no2 == 30){return "Keiya";}
            if(no2 == 45){return "Rin";}   
        }else{
            if(no2 == 7){return "そら";}
            if(no2 == 14){return "あさと";}
            if(no2 == 22){return "きょうた";}
            if(no2 == 30){return "けいや";}
            if(no2 == 45){return "りん";}
        }
        if (English)
        {
            return lnamesE[Characters[no2].lname];
        }
        return lnames[Characters[no2].lname];
    }
    public void playSave(int no)
    {
        // envSave runs first and does its own SaveData.Save. The slot data is then written and
        // saved a second time, so the environment is stored even if the slot write does not
        // happen.
        envSave();
        // The character state is copied into Player before SetClass, so that the slot stores the
        // current values.
        copyChcc2user();
        string fname = string.Empty;
        if (no == 1){fname = "p1";}else{fname = "p2";}
        SaveData.SetClass<PlayerData>(fname, Player);
        SaveData.Save();
        if(English){Characters[2].showMessage("SAVE GAME");}else{Characters[2].showMessage("ゲームセーブ");}
    }
    public void envSave()
    {
        // Copies the global settings and the player character's appearance, club and sex into
        // Environment, which is stored under the "env1" key.
        Environment.uuid = uuid;
        Environment.axis = axis;
        Environment.BloodOK = BloodOk;
        Environment.ZombieSpawn = ZombieSpawn;
        Environment.isCat = catCount;
        Environment.clubNo = Characters[playerNo].clubNo;
        Environment.sex = Characters[playerNo].sex;
        Environment.hairNo = Characters[playerNo].hairNo;
        Environment.rev = Characters[playerNo].rev;
        Environment.hairColor = Characters[playerNo].hairColor;
        Environment.megane = Characters[playerNo].megane;
        Environment.eyeColor = Characters[playerNo].eyeColor;
        Environment.cosNo = Characters[playerNo].cosNo;
        // The stored kill count only goes up. For example, a stored 12 with a current count of 8
        // stays 12, and a current count of 15 replaces it.
        if (Environment.zombieKillerCount < Characters[playerNo].zombieKillCount){Environment.zombieKillerCount = Characters[playerNo].zombieKillCount;}
        SaveData.SetClass<envData>("env1", Environment);
        SaveData.Save();
    }
    public void missionSave()
    {
        // Writes Missions under the "mis1" key and saves right away.
        SaveData.SetClass<missionData>("mis1", Missions);
        SaveData.Save();
    }
    private void setupJapanese()
    {
        // GameObject.Find returns only active objects, so these two panels are switched on before
        // their labels are looked up and switched off again at the end.
        SetActive(canvas,"Move",true);
        SetActive(canvas,"SetupMenu",true);
        // Kakunin and TopMenu are not switched on here, so their labels are changed only when they
        // are already active. Each block checks that its parent exists, but a missing child under
        // an existing parent would throw when GetComponent is called on null.
        if (GameObject.Find("/Canvas/Kakunin/"))
        {
            GameObject.Find("/Canvas/Kakunin/Text").GetComponent<Text>().text = "本当にTopMenuに戻りますか？";          
        }
        if (GameObject.Find("/Canvas/TopMenu/"))
        {
            GameObject.Find("/Canvas/TopMenu/Button4/Text").GetComponent<Text>().text = "<< 服装";          
            GameObject.Find("/Canvas/TopMenu/Button15/Text").GetComponent<Text>().text = "服装 >>";  
            GameObject.Find("/Canvas/TopMenu/Button5/Text").GetComponent<Text>().text = "髪色";  
            GameObject.Find("/Canvas/TopMenu/Button6/Text").GetComponent<Text>().text = "<< 髪型";  
            GameObject.Find("/Canvas/TopMenu/Button7/Text").GetComponent<Text>().text = "髪型 >>";  
            GameObject.Find("/Canvas/TopMenu/Button8/Text").GetComponent<Text>().text = "瞳色";  
            GameObject.Find("/Canvas/TopMenu/Button9/Text").GetComponent<Text>().text = "メガネ";  
            GameObject.Find("/Canvas/TopMenu/Button12/Text").GetComponent<Text>().text = "(B)New Game\n(ゾンビなし)";  
            GameObject.Find("/Canvas/TopMenu/Button19/Text").GetComponent<Text>().text = "帽子";  
        }
        // The SetupMenu labels cover the two save slots, the appearance controls, the return
        // button, revive-all and the video-ad wait reduction.
        if (GameObject.Find("/Canvas/SetupMenu/"))
        {
            GameObject.Find("/Canvas/SetupMenu/Button1/Text").GetComponent<Text>().text = "セーブゲーム1";          
            GameObject.Find("/Canvas/SetupMenu/Button40/Text").GetComponent<Text>().text = "セーブゲーム2";          
            GameObject.Find("/Canvas/SetupMenu/Button6/Text").GetComponent<Text>().text = "服装";  
            GameObject.Find("/Canvas/SetupMenu/Button7/Text").GetComponent<Text>().text = "髪色";  
            GameObject.Find("/Canvas/SetupMenu/Button8/Text").GetComponent<Text>().text = "<< 髪型";  
            GameObject.Find("/Canvas/SetupMenu/Button9/Text").GetComponent<Text>().text = "髪型 >>";  
            GameObject.Find("/Canvas/SetupMenu/Button10/Text").GetComponent<Text>().text = "瞳色";  
            GameObject.Find("/Canvas/SetupMenu/Button11/Text").GetComponent<Text>().text = "メガネ";  
            GameObject.Find("/Canvas/SetupMenu/Button18/Text").GetComponent<Text>().text = "ゲームに戻る";  
            GameObject.Find("/Canvas/SetupMenu/Button44/Text").GetComponent<Text>().text = "全員復活";  
            GameObject.Find("/Canvas/SetupMenu/Button39/Text").GetComponent<Text>().text = "待ち時間減少(30分)";
            GameObject.Find("/Canvas/SetupMenu/Text (3)").GetComponent<Text>().text = "動画広告視聴で\n会話待ち時間が半分(30分)";
            GameObject.Find("/Canvas/SetupMenu/Text (5)").GetComponent<Text>().text = "場所の移動と時間の変更は\n'moveメニュー'に移動しました";
        }
        // The Move labels cover the place buttons, the time jumps, the weather buttons and the
        // three section headings.
        if (GameObject.Find("/Canvas/Move/"))
        {
            GameObject.Find("/Canvas/Move/Button18/Text").GetComponent<Text>().text = "ゲームに戻る";  
            GameObject.Find("/Canvas/Move/Button2/Text").GetComponent<Text>().text = "自分の席";  
            GameObject.Find("/Canvas/Move/Button3/Text").GetComponent<Text>().text = "テニスコート";  
            GameObject.Find("/Canvas/Move/Button4/Text").GetComponent<Text>().text = "屋上";  
            GameObject.Find("/Canvas/Move/Button5/Text").GetComponent<Text>().text = "プール";  
            GameObject.Find("/Canvas/Move/Button33/Text").GetComponent<Text>().text = "空手道場";  
            GameObject.Find("/Canvas/Move/Button34/Text").GetComponent<Text>().text = "更衣室";  
            GameObject.Find("/Canvas/Move/Button35/Text").GetComponent<Text>().text = "職員室";  
            GameObject.Find("/Canvas/Move/Button24/Text").GetComponent<Text>().text = "正門";  
            GameObject.Find("/Canvas/Move/Button22/Text").GetComponent<Text>().text = "売店";   
            GameObject.Find("/Canvas/Move/Button32/Text").GetComponent<Text>().text = "視聴覚室";   
            GameObject.Find("/Canvas/Move/Button27/Text").GetComponent<Text>().text = "自宅";  
            GameObject.Find("/Canvas/Move/Button41/Text").GetComponent<Text>().text = "体育館";  
            GameObject.Find("/Canvas/Move/Button47/Text").GetComponent<Text>().text = "カフェ";  
            GameObject.Find("/Canvas/Move/Button48/Text").GetComponent<Text>().text = "保健室";  
            GameObject.Find("/Canvas/Move/Button56/Text").GetComponent<Text>().text = "焼却炉";  
            GameObject.Find("/Canvas/Move/Button28/Text").GetComponent<Text>().text = "昼休み";  
            GameObject.Find("/Canvas/Move/Button29/Text").GetComponent<Text>().text = "部活時間";  
            GameObject.Find("/Canvas/Move/Button30/Text").GetComponent<Text>().text = "放課後";  
            GameObject.Find("/Canvas/Move/Button19/Text").GetComponent<Text>().text = "翌日";  
            GameObject.Find("/Canvas/Move/Button50/Text").GetComponent<Text>().text = "砂浜";  
            GameObject.Find("/Canvas/Move/Button51/Text").GetComponent<Text>().text = "山";  
            GameObject.Find("/Canvas/Move/Button52/Text").GetComponent<Text>().text = "晴れ";  
            GameObject.Find("/Canvas/Move/Button53/Text").GetComponent<Text>().text = "雷雨";  
            GameObject.Find("/Canvas/Move/Button54/Text").GetComponent<Text>().text = "雨";  
            GameObject.Find("/Canvas/Move/Button55/Text").GetComponent<Text>().text = "お天気雨";    
            GameObject.Find("/Canvas/Move/Text").GetComponent<Text>().text = "場所移動";  
            GameObject.Find("/Canvas/Move/Text (1)").GetComponent<Text>().text = "時間変更";  
            GameObject.Find("/Canvas/Move/Text (2)").GetComponent<Text>().text = "天気";             
        }
        SetActive(canvas,"SetupMenu",false);
        SetActive(canvas,"Move",false);
    }
}
}
