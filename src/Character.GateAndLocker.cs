/*
 * These coroutines move one character through the school day: arriving at the shoe locker and then
 * the classroom, changing clothes at a changing-room locker before and after club, and walking
 * back out through the shoe locker. Each one picks a target from `type`, `CharNo`, `sex`,
 * `taikuNo` or `clubNo`, sets `goal` or `goalPos`, then calls `calcPath` and yields until `isGoal`
 * (arrived) or `isGoal2` (stuck on a shared path) is set. Door props are opened by editing their
 * local transform and are put back after a wait. Every exit ends by assigning `state` (except
 * where `stateLocker` matches no branch) and setting `newGoalTanomu=true`. Waits are divided by
 * `Main.speed4`, so a faster game speed shortens them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using iRobi;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Yandere{
    public partial class Character:MonoBehaviour {

        /// <summary>
        /// Morning arrival: the character walks to its outdoor shoe-locker door, opens it, swaps to
        /// indoor shoes (`shoes=1`) and hands over to the `gotoSchool` state.
        /// </summary>
        IEnumerator stateGotoGate(){//通学路を学校入り口へ。
            // Characters with type 40 or above skip the locker walk entirely and are sent straight
            // to free time.
            if(type>=40){
                newGoalTanomu=true;
                state=(int)CharacterState.freetime;
                yield break;
            }
            // A non-player student whose `myBag` is null only complains. The walk still goes ahead
            // without a bag.
            if((type==0)&&(myBag==null)&&(CharNo!=playerNo)){
                if(Main.English){showTalkText("My bag \nis gone!");}else{showTalkText("カバンが無い！");}

            }
            // If the student's bag exists but is not held, any hand of the player character
            // holding that same bag object is emptied first. The bag is then strapped to this
            // student's torso in slot 2, with item id 14.
            if((type==0)&&(holdItem2==null)&&(myBag!=null)&&(CharNo!=playerNo)){
                if(Main.Characters[playerNo].holdItem==myBag){Main.Characters[playerNo].holdItem=null;Main.Characters[playerNo].isItemHave=-1;}
                if(Main.Characters[playerNo].holdItem2==myBag){Main.Characters[playerNo].holdItem2=null;Main.Characters[playerNo].isItemHave2=-1;}
                itemEquipTorso(myBag);
                isItemHave2=14;
                holdItem2=myBag;
            }

            GameObject ob=null;
            // Shoe-locker doors are shared out by character number, always giving a value from 1
            // to 8. For example, CharNo 10 gives 10%8+1 = 3, and CharNo 16 gives 1.
            int doorNo=CharNo%8+1;
            goal=null;
            // Type 2 targets the shop chair and finds no locker door, so `ob` stays null. Neither
            // door block below runs for this type.
            if(type==2){goalPos=GameObject.Find("/School/shopChair").transform.position;}//売り子さん
            else if((type==1)||(type==3)||(type==4)){
                // Types 1, 3 and 4 all use the shared locker bank numbered 8.
                ob=GameObject.Find("/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker (8)/door"+doorNo);
                goalPos=ob.transform.position+ob.transform.forward*0.5f;
            }
            else{
                // Any other type, including students, uses the locker bank of its own class. The
                // bank index is the class number minus one.
                ob=GameObject.Find("/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker ("+(getMyClassNo(CharNo)-1)+")/door"+doorNo);
                goalPos=ob.transform.position+ob.transform.forward*0.5f;
            }
            // The stand point is half a unit along the door's forward axis, so the character stops
            // in front of the door rather than inside it.
            calcPath();
            anim.SetBool("SitDown",false);
            anim.SetBool("SitDown2",false);
            isGoal=isGoal2=false;
            // This wait ends on either flag, so a character stuck on its path (`isGoal2`) still
            // carries on and opens the door from where it stopped.
            while(!isGoal&&!isGoal2){yield return null;}
            personalSpace();
            // Opens the door by turning it -90° about Y and moving it sideways. The offset depends
            // on which of the four door columns it is, so doors 1 and 5, 2 and 6, and so on share
            // one offset.
            if(type==0){
                LookAtNow(ob);
                ob.transform.localRotation=Quaternion.Euler(new Vector3 (0,-90,0f));
                if((doorNo==1)||(doorNo==5)){ob.transform.localPosition=new Vector3 (0.500f*1,0*1,-0.100f*1);}
                if((doorNo==2)||(doorNo==6)){ob.transform.localPosition=new Vector3 (0.203f*1,0*1,0.196f*1);}
                if((doorNo==3)||(doorNo==7)){ob.transform.localPosition=new Vector3 (-0.130f*1,0*1,0.480f*1);}
                if((doorNo==4)||(doorNo==8)){ob.transform.localPosition=new Vector3 (-0.414f*1,0*1,0.800f*1);}
                // The door stays open for 10/speed4+0.5 seconds. At speed4=1 that is 10.5 s; at
                // speed4=2 it is 5.5 s.
                yield return new WaitForSeconds(10f/Main.speed4+0.5f);
                // Resetting to zero position and identity rotation closes the door again. This
                // only works if the closed door's local transform is the identity.
                ob.transform.localPosition=Vector3.zero;
                ob.transform.localRotation=Quaternion.identity;
                if(Main.English){showTalkText("I changed \nmy shoes");}else{showTalkText("上履きにチェンジ");}//靴を履き替える。
                shoes=1;
            }
            // This block is the same as the student block except for the z offset on doors 3 and 7
            // (0.470 here, 0.480 above).
            if((type==1)||(type==3)||(type==4)){
                LookAtNow(ob);
                ob.transform.localRotation=Quaternion.Euler(new Vector3 (0,-90,0f));
                if((doorNo==1)||(doorNo==5)){ob.transform.localPosition=new Vector3 (0.500f,0,-0.100f);}
                if((doorNo==2)||(doorNo==6)){ob.transform.localPosition=new Vector3 (0.203f,0,0.196f);}
                if((doorNo==3)||(doorNo==7)){ob.transform.localPosition=new Vector3 (-0.130f,0,0.470f);}
                if((doorNo==4)||(doorNo==8)){ob.transform.localPosition=new Vector3 (-0.414f,0,0.800f);}
                yield return new WaitForSeconds(10f/Main.speed4+0.5f);
                ob.transform.localPosition=Vector3.zero;
                ob.transform.localRotation=Quaternion.identity;
                if(Main.English){showTalkText("I changed \nmy shoes");}else{showTalkText("上履きにチェンジ");}//靴を履き替える。
                shoes=1;
            }
            // Hands over to the in-school walk. `stateGotoSchool` then reads this state and the
            // `newGoalTanomu` request.
            state=(int)CharacterState.gotoSchool;
            newGoalTanomu=true;
        }

        /// <summary>
        /// Going home: a student first goes back to its desk and picks up its bag, then leaves
        /// through the shoe locker, switching to outdoor shoes (`shoes=0`) before `afterSchool`.
        /// </summary>
        IEnumerator stateGotoGate2(){//通学路を進む。
            if(type>=40){
                newGoalTanomu=true;
                state=(int)CharacterState.freetime;
                yield break;
            }

            GameObject ob=null;
            int doorNo=CharNo%8+1;

            goal=null;
            // A random 2–8 second pause, scaled by speed4, spreads out departures so characters
            // don't all leave in the same frame.
            yield return new WaitForSeconds(UnityEngine.Random.Range(2f,8f)/Main.speed4);

            if(type==0){
                // Retries the desk path until the character actually arrives. A stuck result
                // (`isGoal2` only) just starts a new `calcPath` on the next pass.
                for(;;){
                    goal=getMyDesk(CharNo);
                    calcPath();
                    isGoal=isGoal2=false;
                    while(!isGoal&&!isGoal2){yield return null;}
                    if(isGoal){break;}
                }
                // A missing bag starts a scene: the student freezes in the APPREHENDED pose,
                // `wait` holds it in place, and a tears mark appears.
                if((myBag==null)&&(CharNo!=playerNo)){
                    if(Main.English){showTalkText("My bag \nis gone!");}else{showTalkText("カバンが無い！");}
                    yield return new WaitForSeconds(2f);
                    anim.SetBool("APPREHENDED",true);
                    wait=true;
                    yield return new WaitForSeconds(2f);
                    StartCoroutine(EmotionMarkMoving("Namida",-1));

                    // Every other non-null character below type 50 that can see this student
                    // within range 10 is sent into `Call` state. It is given `reportNo=CharNo` and
                    // this student's current position as `goalPos`.
                    for(int j=0;j<Main.CharacterObjects.Count;j++){
                        if(j==CharNo){continue;}
                        if(Main.Characters[j]==null){continue;}
                        if(Main.Characters[j].type>=50){continue;}//空き教室の人は見ない。
                        if(Main.Characters[j].lookable(CharNo,10)){
                            Main.Characters[j].state=(int)CharacterState.Call;//目撃を先生に報告する。
                            Main.Characters[j].goal=null;
                            Main.Characters[j].reportNo=CharNo;
                            Main.Characters[j].goalPos=transform.position;
                            Main.Characters[j].goalNo=-1;
                            Main.Characters[j].newGoal();
                            if(Main.English){Main.Characters[j].showTalkText("That's \ntoo bad.");}else{Main.Characters[j].showTalkText("まじで？");}//ひでえ
                        }
                    }
                    // The scene lasts 3+12/speed4 seconds, which is 15 s at speed4=1. After that
                    // the pose and `wait` are released and emotion drops by 50.
                    yield return new WaitForSeconds(3f+12f/Main.speed4);
                    wait=false;
                    anim.SetBool("APPREHENDED",false);
                    emotion-=50;
                    pointText("-50emotion",Color.blue);
                }
                // Same bag recovery as in `stateGotoGate`, run after the desk visit so a bag left
                // on the desk gets picked up.
                if((holdItem2==null)&&(myBag!=null)&&(CharNo!=playerNo)){
                    if(Main.Characters[playerNo].holdItem==myBag){Main.Characters[playerNo].holdItem=null;Main.Characters[playerNo].isItemHave=-1;}
                    if(Main.Characters[playerNo].holdItem2==myBag){Main.Characters[playerNo].holdItem2=null;Main.Characters[playerNo].isItemHave2=-1;}
                    itemEquipTorso(myBag);
                    isItemHave2=14;
                    holdItem2=myBag;
                }
                // `GetNearest` returns -1 when there is nobody to greet, and then the goodbye is
                // skipped. Otherwise the loop yields until the Greet2 animation is no longer
                // playing.
                int no2=GetNearest();
                if(no2!=-1){
                    LookAtNow(no2);
                    if(Main.English){showTalkText("Good bye");}else{showTalkText("さようなら");}
                    anim.SetTrigger("Greet2");
                    while(isAnime("Greet2")){
                        yield return null;
                    }
                    yield return new WaitForSeconds(UnityEngine.Random.Range(2f,4f)/Main.speed4);
                }

            }
            // From here the locker selection and walk match `stateGotoGate`. This part runs for
            // every type below 40, not only students.
            goal=null;
            if(type==2){goalPos=GameObject.Find("/School/shopChair").transform.position;}//売り子さん
            else if((type==1)||(type==3)||(type==4)){
                ob=GameObject.Find("/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker (8)/door"+doorNo);
                goalPos=ob.transform.position+ob.transform.forward*0.5f;
            }
            else{
                ob=GameObject.Find("/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker ("+(getMyClassNo(CharNo)-1)+")/door"+doorNo);
                goalPos=ob.transform.position+ob.transform.forward*0.5f;
            }
            calcPath();
            anim.SetBool("SitDown",false);
            anim.SetBool("SitDown2",false);
            isGoal=isGoal2=false;
            while(!isGoal&&!isGoal2){yield return null;}
            // Only one escape attempt is made. Whatever flag ends the second walk, the locker
            // sequence below still runs.
            if(isGoal2){//同じpathにいてお互いに動けない状態。
                goal=null;
                goalPos=getEscapePos(4f);//4m以内にある視界に無い場所にする。
                calcPath();
                isGoal=isGoal2=false;
                while(!isGoal&&!isGoal2){yield return null;}
            }

            personalSpace();
            // Same door-opening sequence as the morning arrival, but it ends with `shoes=0`
            // (outdoor shoes).
            if(type==0){
                LookAtNow(ob);
                ob.transform.localRotation=Quaternion.Euler(new Vector3 (0,-90,0f));
                if((doorNo==1)||(doorNo==5)){ob.transform.localPosition=new Vector3 (0.500f*1,0*1,-0.100f*1);}
                if((doorNo==2)||(doorNo==6)){ob.transform.localPosition=new Vector3 (0.203f*1,0*1,0.196f*1);}
                if((doorNo==3)||(doorNo==7)){ob.transform.localPosition=new Vector3 (-0.130f*1,0*1,0.480f*1);}
                if((doorNo==4)||(doorNo==8)){ob.transform.localPosition=new Vector3 (-0.414f*1,0*1,0.800f*1);}
                yield return new WaitForSeconds(10f/Main.speed4+0.5f);
                ob.transform.localPosition=Vector3.zero;
                ob.transform.localRotation=Quaternion.identity;
                if(Main.English){showTalkText("Shoes change");}else{showTalkText("上履きをチェンジ");}//靴を外履きにチェンジ
                shoes=0;
            }
            if((type==1)||(type==3)||(type==4)){
                LookAtNow(ob);
                ob.transform.localRotation=Quaternion.Euler(new Vector3 (0,-90,0f));
                if((doorNo==1)||(doorNo==5)){ob.transform.localPosition=new Vector3 (0.500f,0,-0.100f);}
                if((doorNo==2)||(doorNo==6)){ob.transform.localPosition=new Vector3 (0.203f,0,0.196f);}
                if((doorNo==3)||(doorNo==7)){ob.transform.localPosition=new Vector3 (-0.130f,0,0.47f);}
                if((doorNo==4)||(doorNo==8)){ob.transform.localPosition=new Vector3 (-0.414f,0,0.800f);}
                yield return new WaitForSeconds(10f/Main.speed4+0.5f);
                ob.transform.localPosition=Vector3.zero;
                ob.transform.localRotation=Quaternion.identity;
                if(Main.English){showTalkText("Shoes change");}else{showTalkText("上履きをチェンジ");}//靴を外履きにチェンジ
                shoes=0;
            }

            // `afterSchool` is set here even for types 1–4, which skip the desk and bag steps.
            state=(int)CharacterState.afterSchool;
            newGoalTanomu=true;
        }

        /// <summary>
        /// Club or PE entry: a student walks to its changing locker, opens it and changes into the
        /// outfit for the sport. It then sets the state that sends it to that sport.
        /// </summary>
        IEnumerator stateLocker(){//部活入室
            // Only students (type 0) change clothes. Every other type is sent to free time.
            if(type>0){
                newGoalTanomu=true;
                state=(int)CharacterState.freetime;
            yield break;
            }
            // A non-zero `taikuNo` is a PE lesson and takes priority over `clubNo`. The outfit
            // checks below follow the same rule, using `clubNo` only when `taikuNo` is 0. Values
            // 1, 2, 4 and 5 are tennis, swimming, karate and basketball; other values get no
            // speech line.
            if(taikuNo!=0){
                if(Main.English){
                    if(taikuNo==1){showTalkText("Tennis class\nI'll goto my locker");}if(taikuNo==2){showTalkText("Swimming class\nI'll goto my locker");}
                    if(taikuNo==4){showTalkText("karate class\nI'll goto my locker");}if(taikuNo==5){showTalkText("baske class\nI'll goto my locker");}
                }
                else{
                    if(taikuNo==1){showTalkText("テニスの授業です\nロッカーに行きます");}if(taikuNo==2){showTalkText("水泳の授業です\nロッカーに行きます");}
                    if(taikuNo==4){showTalkText("空手の授業です\nロッカーに行きます");}if(taikuNo==5){showTalkText("バスケの授業です\nロッカーに行きます");}
                }
            }
            else{
                if(Main.English){
                    if(clubNo==(int)Club.tennis){showTalkText("Tennis club\nI'll goto my locker");}if(clubNo==(int)Club.swimming){showTalkText("Swimming club\nI'll goto my locker");}
                    if(clubNo==(int)Club.karate){showTalkText("karate club\nI'll goto my locker");}if(clubNo==(int)Club.basket){showTalkText("baske club\nI'll goto my locker");}
                }
                else{
                    if(clubNo==(int)Club.tennis){showTalkText("テニス部です\nロッカーに行きます");}if(clubNo==(int)Club.swimming){showTalkText("水泳部です\nロッカーに行きます");}
                    if(clubNo==(int)Club.karate){showTalkText("空手部です\nロッカーに行きます");}if(clubNo==(int)Club.basket){showTalkText("バスケ部です\nロッカーに行きます");}
                }
            }
            goal=null;
            {
                GameObject ob;
                // With `sex` 0, the locker is numbered CharNo+1. With `sex` 1 there is a fixed
                // table: CharNo 2, 7, 14, 22, 30 and 45 map to lockers 1 to 6, and every other
                // character shares locker 7.
                if(sex==0){
                    ob=GameObject.Find("/SCHOOL_ALL/lockers/locker" + (CharNo+1));
                }
                else{
                    if(CharNo==2){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 1);}
                    else if(CharNo==7){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 2);}
                    else if(CharNo==14){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 3);}
                    else if(CharNo==22){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 4);}
                    else if(CharNo==30){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 5);}
                    else if(CharNo==45){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 6);}
                    else {ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 7);}
                }
                goalPos=ob.transform.position+ob.transform.forward*0.5f;
                calcPath();
                anim.SetBool("SitDown",false);
                anim.SetBool("SitDown2",false);
                isGoal=isGoal2=false;
                // This waits only for `isGoal`, so a character stuck with `isGoal2` keeps waiting
                // here until it arrives.
                while(!isGoal){yield return null;}
                LookAtNow(ob);
            }
            //ロッカーを開ける
            GameObject door=GameObject.Find("/SCHOOL_ALL/lockers/locker" + (CharNo+1)+"/door");
            // The door is first looked up under the sex-0 locker path. For `sex` 1 it is replaced
            // using the same CharNo table as above, so the door matches the locker walked to.
            if(sex==1){
                if(CharNo==2){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 1+"/door");}
                else if(CharNo==7){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 2+"/door");}
                else if(CharNo==14){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 3+"/door");}
                else if(CharNo==22){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 4+"/door");}
                else if(CharNo==30){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 5+"/door");}
                else if(CharNo==45){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 6+"/door");}
                else {door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 7+"/door");}
            }
            // The locker door is swung 90° and offset to look open. It stays open for 5/speed4+1
            // seconds, which is 6 s at speed4=1.
            door.transform.localRotation=Quaternion.Euler(new Vector3 (0,90,0f));
            door.transform.localPosition=new Vector3 (0.015f,0,0.523f);
            yield return new WaitForSeconds(5f/Main.speed4+1f);
            // For `sex` 1 the change is a single step: costume 1 for swimming, or 2 for tennis and
            // basketball. Karate has no `sex` 1 branch, so `cosNo` and `state` stay as they were.
            if(((taikuNo==2)||((taikuNo==0)&&(clubNo==(int)Club.swimming)))){
                if(sex==1){
                    cosNo=1;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//部活ならは水着にする。
                    if(Main.English){showTalkText("I changed to swimsuit");}else{showTalkText("水着にチェンジ");}//水着にチェンジ
                    state= (int)CharacterState.toSwimmingClub;
                }
            }
            if(((taikuNo==1)||((taikuNo==0)&&(clubNo==(int)Club.tennis)))){
                if(sex==1){
                    cosNo=2;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//部活ならは体操着にする。
                    if(Main.English){showTalkText("I changed to jersey");}else{showTalkText("体操着にチェンジ");}//体操着にチェンジ
                    state= (int)CharacterState.toTennisClub;
                }
            }
            if(((taikuNo==5)||((taikuNo==0)&&(clubNo==(int)Club.basket)))){
                if(sex==1){
                    cosNo=2;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//部活ならは体操着にする。
                    if(Main.English){showTalkText("I changed to jersey");}else{showTalkText("体操着にチェンジ");}//体操着にチェンジ
                    state= (int)CharacterState.toBaskeClub;
                }
            }
            // For `sex` 0 every sport first shows costume 4 (bath towel) for another 5/speed4+1
            // seconds. Then it shows the sport outfit: 5 for tennis and basketball, 3 for
            // swimming, 11 for karate.
            if(((taikuNo==1)||((taikuNo==0)&&(clubNo==(int)Club.tennis)))){
                if(sex==0){
                    cosNo=4;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//バスタオル
                    if(Main.English){showTalkText("I changed to bath towel");}else{showTalkText("バスタオルにチェンジ");}
                    yield return new WaitForSeconds(5f/Main.speed4+1f);
                    cosNo=5;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//部活ならは体操着にする。
                    if(Main.English){showTalkText("I changed to the gym suit");}else{showTalkText("体操着にチェンジ");}//体操着にチェンジ
                    state= (int)CharacterState.toTennisClub;
                }
            }
            if(((taikuNo==5)||((taikuNo==0)&&(clubNo==(int)Club.basket)))){
                if(sex==0){
                    cosNo=4;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//バスタオル
                    if(Main.English){showTalkText("I changed to bath towel");}else{showTalkText("バスタオルにチェンジ");}
                    yield return new WaitForSeconds(5f/Main.speed4+1f);
                    cosNo=5;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//部活ならは体操着にする。
                    if(Main.English){showTalkText("I changed to the gym suit");}else{showTalkText("体操着にチェンジ");}//体操着にチェンジ
                    state= (int)CharacterState.toBaskeClub;
                }
            }
            if(((taikuNo==2)||((taikuNo==0)&&(clubNo==(int)Club.swimming)))){
                if(sex==0){
                    cosNo=4;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//バスタオル
                    if(Main.English){showTalkText("I changed to bath towel");}else{showTalkText("バスタオルにチェンジ");}
                    yield return new WaitForSeconds(5f/Main.speed4+1f);
                    cosNo=3;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//部活ならは水着にする。
                    if(Main.English){showTalkText("I changed to swimsuit");}else{showTalkText("水着にチェンジ");}//水着にチェンジ
                    state= (int)CharacterState.toSwimmingClub;
                }
            }
            if(((taikuNo==4)||((taikuNo==0)&&(clubNo==(int)Club.karate)))){
                if(sex==0){
                    cosNo=4;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//バスタオル
                    if(Main.English){showTalkText("I changed to bath towel");}else{showTalkText("バスタオルにチェンジ");}
                    yield return new WaitForSeconds(5f/Main.speed4+1f);
                    cosNo=11;main.costumeEyeChange(CharNo,cosNo,eyeColor,0);//部活ならは空手着にする。
                    if(Main.English){showTalkText("I changed to karate suit");}else{showTalkText("空手着にチェンジ");}
                    state= (int)CharacterState.toKarateClub;
                }
            }
            // The door is closed only after the whole change, so with `sex` 0 it stays open
            // through both costume steps.
            door.transform.localPosition=Vector3.zero;
            door.transform.localRotation=Quaternion.identity;
            newGoalTanomu=true;
        }
        /// <summary>
        /// Club exit: a student still in club clothes goes back to its locker, changes into
        /// uniform, and then leaves through `gotoGate2`.
        /// </summary>
        IEnumerator stateLocker2(){//部活退室
            if(type>0){
                newGoalTanomu=true;
                state=(int)CharacterState.freetime;
                yield break;
            }
            // With `sex` 1, costume 0 counts as already in uniform, and the locker visit is
            // skipped.
            if((sex==1)&&(cosNo==0)){
                state=(int)CharacterState.gotoGate2;
                newGoalTanomu=true;
                yield break;
            }
            if(sex==0){
                // With `sex` 0, only costumes 2 to 7 and 11 count as club clothing. For example,
                // cosNo 5 or 11 goes to the locker, while cosNo 0 or 8 goes straight to the gate.
                if((cosNo<2)||(cosNo>7)){//部活中でない
                    if(cosNo!=11){//部活中でない
                        state=(int)CharacterState.gotoGate2;
                        newGoalTanomu=true;
                        yield break;
                    }
                }
            }
            // The locker walk and door selection below repeat those in `stateLocker`, including
            // the wait on `isGoal` alone.
            if(Main.English){showTalkText("I'll goto my locker");}else{showTalkText("ロッカーに行きます");}
            goal=null;
            {
                GameObject ob;
                if(sex==0){
                    ob=GameObject.Find("/SCHOOL_ALL/lockers/locker" + (CharNo+1));
                }
                else{
                    if(CharNo==2){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 1);}
                    else if(CharNo==7){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 2);}
                    else if(CharNo==14){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 3);}
                    else if(CharNo==22){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 4);}
                    else if(CharNo==30){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 5);}
                    else if(CharNo==45){ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 6);}
                    else{ob=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 7);}
                }
                goalPos=ob.transform.position+ob.transform.forward*0.5f;
                calcPath();
                anim.SetBool("SitDown",false);
                anim.SetBool("SitDown2",false);
                isGoal=isGoal2=false;
                while(!isGoal){yield return null;}
                LookAtNow(ob);
            }
            //ロッカーを開ける
            GameObject door=GameObject.Find("/SCHOOL_ALL/lockers/locker" + (CharNo+1)+"/door");
            if(sex==1){
                if(CharNo==2){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 1+"/door");}
                else if(CharNo==7){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 2+"/door");}
                else if(CharNo==14){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 3+"/door");}
                else if(CharNo==22){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 4+"/door");}
                else if(CharNo==30){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 5+"/door");}
                else if(CharNo==45){door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 6+"/door");}
                else {door=GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + 7+"/door");}
            }
            door.transform.localRotation=Quaternion.Euler(new Vector3 (0,90,0f));
            door.transform.localPosition=new Vector3 (0.015f,0,0.523f);
            yield return new WaitForSeconds(5f/Main.speed4+1f);
            // With `sex` 0 the towel costume is shown first. `setSchoolUniform` then decides
            // `cosNo`, and the call after this block applies it.
            if(sex==0){
                cosNo=4;
                main.costumeEyeChange(CharNo,cosNo,eyeColor,0);
                if(Main.English){showTalkText("I changed to bath towel");}else{showTalkText("バスタオルにチェンジ");}
                yield return new WaitForSeconds(5f/Main.speed4+1f);
                setSchoolUniform();
            }
            else{
                // With `sex` 1, costume 0 is set directly, with no towel step.
                cosNo=0;
            }
            main.costumeEyeChange(CharNo,cosNo,eyeColor,0);
            if(Main.English){showTalkText("I changed to uniform");}else{showTalkText("制服にチェンジ");}
            door.transform.localPosition=Vector3.zero;
            door.transform.localRotation=Quaternion.identity;
            state=(int)CharacterState.gotoGate2;
            newGoalTanomu=true;
        }
        /// <summary>
        /// In-school walk: the character goes to its seat (shop chair, staff chair, nurse point or
        /// own desk), puts down its bag, and greets whoever is nearest. It then sits down and
        /// enters free time.
        /// </summary>
        IEnumerator stateGotoSchool(){//学校内を進む。
            if(type>=40){
                newGoalTanomu=true;
                state=(int)CharacterState.freetime;
                yield break;
            }
            // The state is set here because this coroutine can be started with a different state
            // still assigned.
            state=(int)CharacterState.gotoSchool;
            if(type==2){
                goal=GameObject.Find("/School/shopChair");
            }
            else if(type==3){
                goal=GameObject.Find("/School/TeacherRoom/Chair (6)");
            }
            else if(type==4){
                goal=GameObject.Find("/WayPoint/nurse");
            }
            else if(type==0){goal=getMyDesk(CharNo);}//生徒
            else{//先生
                // Each CharNo from TeacherStartNo to TeacherStartNo+5 gets its own staff-room
                // chair. `goal` is not cleared in this method, so any other CharNo here keeps the
                // goal it already had.
                if(CharNo==Main.TeacherStartNo+0){goal=GameObject.Find("/School/TeacherRoom/Chair");}
                if(CharNo==Main.TeacherStartNo+1){goal=GameObject.Find("/School/TeacherRoom/Chair (1)");}
                if(CharNo==Main.TeacherStartNo+2){goal=GameObject.Find("/School/TeacherRoom/Chair (2)");}
                if(CharNo==Main.TeacherStartNo+3){goal=GameObject.Find("/School/TeacherRoom/Chair (3)");}
                if(CharNo==Main.TeacherStartNo+4){goal=GameObject.Find("/School/TeacherRoom/Chair (4)");}
                if(CharNo==Main.TeacherStartNo+5){goal=GameObject.Find("/School/TeacherRoom/Chair (5)");}//女先生
            }
            // Unlike the gate walks, this loop pauses 1+3/speed4 seconds after each stuck attempt
            // before retrying. That is 4 s at speed4=1, and it only exits once `isGoal` is set.
            for(;;){
                calcPath();
                isGoal=isGoal2=false;
                while(!isGoal&&!isGoal2){yield return null;}
                if(isGoal){break;}
                yield return new WaitForSeconds(1f+3f/Main.speed4);
            }
            // When a type 3 character arrives, every living type 1 character already at its own
            // goal bows and greets it.
            if((type==3)&&(isGoal)){//先生で、目的地に到着したとき、生徒が挨拶を始める。
                for(int j=0;j<Main.CharacterObjects.Count;j++){
                    if(Main.Characters[j]==null){continue;}
                    if(Main.Characters[j].isDead){continue;}
                    if((Main.Characters[j].type==1)&&(Main.Characters[j].isGoal)){
                        Main.Characters[j].anim.SetTrigger("Greet");//挨拶。
                        if(Main.English){Main.Characters[j].showTalkText("Good morning\nPrincipal");}else{Main.Characters[j].showTalkText("おはようございます\n校長先生");}//立ち止まって挨拶する
                    }
                }
            }
            // A bag in either hand slot is re-parented to `myDesk` and placed at local x 0.39
            // (0.26×1.5), then turned 90°. The matching held-item index is set to -1 to mark the
            // hand as empty.
            if((isGoal)&&(type==0)&&(holdItem2!=null)&&(holdItem2.name=="bag")){//荷物を机に置く
                holdItem2.transform.SetParent(myDesk.transform);
                holdItem2.transform.localPosition=new Vector3( 0.260f*1.5f,0.055f,0.0018f);
                holdItem2.transform.localRotation=Quaternion.Euler(new Vector3 (0,90,0f));
                holdItem2=null;
                isItemHave2=-1;
            }
            if((isGoal)&&(type==0)&&(holdItem!=null)&&(holdItem.name=="bag")){//荷物を机に置く
                holdItem.transform.SetParent(myDesk.transform);
                holdItem.transform.localPosition=new Vector3( 0.260f*1.5f,0.055f,0.0018f);
                holdItem.transform.localRotation=Quaternion.Euler(new Vector3 (0,90,0f));
                holdItem=null;
                isItemHave=-1;
            }

            // The nearest character is turned towards this one as well through `LookAtMe`, so both
            // face each other during the greeting.
            int no2=GetNearest();//一番近くに居るやつ。
            if(no2!=-1){
                LookAtNow(no2);
                LookAtMe(no2);
                if(type==0){
                    if(Main.English){showTalkText("Good morning");}else{showTalkText("おはよう");}
                    // Students choose Greet2 or Greet with a 50% chance each: draws 0–4999 pick
                    // Greet2, and 5000–9999 pick Greet.
                    if(UnityEngine.Random.Range(0,10000)<5000){
                        anim.SetTrigger("Greet2");
                        while(isAnime("Greet2")){
                            yield return null;
                        }
                    }
                    else{
                        anim.SetTrigger("Greet");
                        while(isAnime("Greet")){
                            yield return null;
                        }
                    }
                }
                else{
                    if(Main.English){showTalkText("Good morning");}else{showTalkText("おはようございます。");}
                    anim.SetTrigger("Greet");
                    while(isAnime("Greet")){
                        yield return null;
                    }
                }
                // The 3/speed4 second pause happens only when someone was greeted.
                state=(int)CharacterState.freetime;
                yield return new WaitForSeconds(3f/Main.speed4);//3秒停止
            }
            state=(int)CharacterState.freetime;

            // The character is snapped onto the goal's exact position and rotation before sitting.
            // This is needed because the path target and the seat transform may differ.
            if(goal){//椅子に座ってしまう。
                transform.position=goal.transform.position;
                transform.rotation=goal.transform.rotation;
                anim.SetBool("SitDown", true);
                // Yields until the SitDown animation is no longer playing. A further random 3–6 s
                // pause, divided by speed4, follows.
                while(isAnime("SitDown")){
                    yield return null;
                }
                yield return new WaitForSeconds(UnityEngine.Random.Range(3.0f,6.0f)/Main.speed4);
            }
            // The coroutine holds here while `isCommunicate` is set, so a conversation still going
            // on after sitting is not cut off by the request for a new goal.
            while(isCommunicate){
                yield return null;
            }
            newGoalTanomu=true;
        }
    }
}
