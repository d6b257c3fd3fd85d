/*
 * Gives a Character its reactions to being hit and its after-school club routines. getDamage3
 * handles an ordinary hit: it scales damage by body part, spawns blood, sends bodies flying, and
 * on survival either starts a flee state or has type-45 characters call others to capture the
 * attacker. getDamage kills outright. updateMurderNo and clearMurderNo clear murderNo references
 * across Main.Characters. clearMurderNo also sends capturing or escaping characters back to
 * freetime. The club coroutines walk to a waypoint, then loop until `state` no longer equals the
 * state they set; the tennis, swimming and basketball loops chase and pass a shared ball, the
 * game-club loop claims seats in Main.FreeSeats, and the karate loop picks random moves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Yandere{
	public partial class Character : MonoBehaviour{
		/// <summary>
		/// Order matters: the cooldown, blood and ragdoll checks run before body-part scaling, so a
		/// corpse is pushed with the unscaled attackpower. Example: damage 10 becomes 13, then 26
		/// on a Head or Neck part, or 19.5 with attackpower doubled on Torso, Hips, Spine or
		/// HipMaster. Any other part keeps 13.
		/// </summary>
		public void getDamage3(int no2,string parts,Vector3 pos,Vector3 forward,int attackpower,float damage){		//頭部以外攻撃された時
			if(isExit)return;
			// While timer3 is positive, further hits are ignored; each accepted hit sets it to
			// 0.5.
			if(timer3>0)return;
			timer3=0.5f;
			damage=1.3f*damage;
			if(Main.BloodOk){
				playSound(main.SoundEffect7);
				GameObject p=Instantiate(BloodEffect, pos, Quaternion.identity);
				Destroy(p,3.0f);
			}
			// A dead or ragdolled body takes no hp loss. It only gets an impulse of
			// forward*attackpower plus the same amount upward on the hip and torso rigidbodies, if
			// they exist. The player's emotion rises when the player is the attacker.
			if(isDead||isRagDoll){
				if(no2==playerNo)Main.Characters[no2].emotion++;
				if(playerHipmaster.GetComponent<Rigidbody>()){
					playerHipmaster.GetComponent<Rigidbody>().AddForce(forward*attackpower+Vector3.up*attackpower,ForceMode.Impulse);
				}
				if(playerTorso.GetComponent<Rigidbody>()){
					playerTorso.GetComponent<Rigidbody>().AddForce(forward*attackpower+Vector3.up*attackpower,ForceMode.Impulse);
				}
				return;
			}
			// The part name is matched as a substring, so any bone name containing "Head" or
			// "Neck" counts. HipMaster needs its own test because it does not contain "Hips".
			if(parts.IndexOf("Head")>=0||parts.IndexOf("Neck")>=0){
				damage=2*damage;
			}else if(parts.IndexOf("Torso")>=0||parts.IndexOf("Hips")>=0||parts.IndexOf("Spine")>=0||parts.IndexOf("HipMaster")>=0){
				damage=1.5f*damage;
				attackpower*=2;
			}
			// Characters with type 50 or above take the first branch: on survival they drop into a
			// crawl instead of fleeing, and their kills pay the attacker most of their money.
			if(type>=50){
				playSound(main.SoundEffect6);
				hp-=damage;
				emotion-=30;
				if(hp<=0){
					// Example: with money 100, the attacker gains 90 and the victim keeps 10.
					Main.Characters[no2].money+=(int)(money*0.9f);
					money=(int)(0.1f*money);
					pointText("Killed",Color.red);
					kill(forward,attackpower,0f);
					Main.Characters[no2].emotion+=10;
					if(CharNo==playerNo){
						Main.isGameOver=true;
						main.playBGM(main.SoundEffect21);
					}
					if(no2!=playerNo){
						Main.Characters[no2].anim.SetTrigger("Joy");
					}
				}else{
					// The damage animation only triggers if the character is not already
					// crouching. After the first surviving hit, isCrouch stays true, so later hits
					// only show the hp text.
					pointText("-"+damage+"hp",Color.red);
					if(!isCrouch){
						anim.SetTrigger("damage");
					}
					Main.Characters[no2].emotion+=3;
					isCrouch=true;
					anim.SetBool("ZomCrawl",true);
					anim.SetBool("ZomWalk",false);
				}
			}else{
				killedVoice(CharNo);
				hp-=damage;
				emotion-=30;
				// Reputation loss is a quarter of the scaled damage with a floor of 2. Damage 13
				// gives 3.25, and damage 4 gives 1, which is raised to 2. It is only applied when
				// the attacker's type is 4 or less.
				float repu=damage/4f;
				if(repu<2)repu=2;
				if(Main.Characters[no2].type<=4){
					setReputation(CharNo,no2,-repu);
				}
				if(hp<=0){
					pointText("Killed",Color.red);
					// Here the attacker gains only 10 percent, and only when its index is 70 or
					// less. The victim keeps 90 percent, the reverse of the type-50 split.
					if(no2<=70){
						Main.Characters[no2].money+=(int)(money*0.1f);
					}
					money=(int)(0.9f*money);
					kill(forward,attackpower,0f);
					Main.Characters[no2].emotion+=10;
					if(CharNo==playerNo){
						Main.isGameOver=true;
						main.playBGM(main.SoundEffect21);
					}
				}else{
					// A sleeping victim is restored from its ragdoll and woken before the damage
					// reaction plays.
					if(sleep){
						restoreRagDoll(CharNo,true,true);
						sleep=false;
					}
					pointText("-"+damage+"hp",Color.red);
					anim.SetTrigger("damage");
					Main.Characters[no2].emotion+=3;
					if(Main.English){
						showTalkText("Ouch!");
					}else{
						showTalkText("痛い");
					}
					// Types 40 to 44 and 47 switch to escape2 and pick a new goal. The state check
					// stops an already fleeing character from re-planning on every hit.
					if(((type>=40&&type<45)||type==47)&&state!=(int)CharacterState.escape2){
						state=(int)CharacterState.escape2;
						newGoal();
					}else if(type==45){
						if(Main.English){
							showTalkText("Send reinforcements");
							Main.Characters[playerNo].showMessage("Sakura(#"+CharNo+"):Send reinforcements");
						}else{
							showTalkText("応援要請");
							Main.Characters[playerNo].showMessage("Sakura(#"+CharNo+")より応援要請");
						}
						//target new goal,
						for(int i=0;i<Main.CharacterObjects.Count;i++){
							if(Main.Characters[i]==null)continue;
							if(Main.Characters[i].isDead)continue;
							if(Main.Characters[i].isExit)continue;
							// Each living, present type-45 character not already in gotoCapture is
							// pointed at the attacker (goalNo and murderNo = no2) with this
							// character as the reporter. The victim itself is included when it
							// qualifies.
							if(Main.Characters[i].type==45&&Main.Characters[i].state!=(int)CharacterState.gotoCapture){
								Main.Characters[i].reportNo=CharNo;
								Main.Characters[i].murderNo=no2;
								Main.Characters[i].state=(int)CharacterState.gotoCapture;
								Main.Characters[i].goal=null;
								Main.Characters[i].goalNo=no2;
								Main.Characters[i].newGoal();
								// Only the responders other than the caller answer aloud.
								if(i!=CharNo){
									if(Main.English){
										Main.Characters[i].showTalkText("roger");
									}else{
										Main.Characters[i].showTalkText("了解");
									}
								}
							}
						}
					}else{
						// Every other type remembers the attacker in murderNo and flees, unless it
						// is already in escape.
						if(state!=(int)CharacterState.escape){
							murderNo=no2;
							state=(int)CharacterState.escape;
							newGoal();
						}
					}
				}
			}
		}

		/// <summary>
		/// Any hit that passes the checks is lethal: hp goes straight to 0 with no body-part
		/// scaling. The cooldown here is 0.2 instead of 0.5.
		/// </summary>
		public void getDamage(int no2,string parts,Vector3 pos,Vector3 forward,int attackpower,float damage){	//頭部に攻撃された時
			if(isExit)return;
			if(isDead||isRagDoll)return;			//既に死んでたら戻る
			if(timer3>0)return;
			timer3=0.2f;
			killedVoice(CharNo);
			hp=0;
			kill(forward,attackpower,0f);
			if(CharNo==playerNo){
				Main.isGameOver=true;
				main.playBGM(main.SoundEffect21);
			}
			// Only victims of types 1 to 4 add to Main.teacherKillCount.
			if(type>=1&&type<=4)Main.teacherKillCount++;
		}
		private void updateMurderNo(){	//murderNoを書き換える.
			for(int i=0;i<Main.CharacterObjects.Count;i++){
				if(Main.Characters[i]==null)continue;
				if(Main.Characters[i].isDead)continue;
				if(Main.Characters[i].isExit)continue;
				// The range check keeps murderNo from indexing outside Main.Characters. A murderNo
				// of -1 or a stale index is left as it is.
				if(Main.Characters[i].murderNo>=0&&Main.Characters[i].murderNo<Main.CharacterObjects.Count){
					if(Main.Characters[Main.Characters[i].murderNo].type>=50||Main.Characters[Main.Characters[i].murderNo].isDead){
						Main.Characters[i].murderNo=-1;	//テロは攻撃対象から外す.犯人が死んでいたら攻撃対象から外す.
					}
				}
			}
		}
		/// <summary>
		/// Called with the index of a character whose attack is over. It resets that character's
		/// attack flags and releases everyone who was chasing or fleeing from it.
		/// </summary>
		public void clearMurderNo(int no2){
			Main.Characters[no2].nowMurder=false;
			Main.Characters[no2].nowSwing=false;
			for(int i=0;i<Main.CharacterObjects.Count;i++){
				if(Main.CharacterObjects[i]==null)continue;
				if(Main.Characters[i].isDead)continue;
				if(Main.Characters[i].isExit)continue;
				// Characters with no target (-1) are not skipped. A character in gotoCapture or
				// escape with murderNo -1 is also returned to freetime.
				if(Main.Characters[i].murderNo!=no2&&Main.Characters[i].murderNo!=-1)continue;
				if(Main.Characters[i].murderNo==no2){
					Main.Characters[i].murderNo=-1;
				}
				// The capturer is unfrozen and its goal cleared before newGoal, so it plans from
				// freetime instead of the old capture target.
				if(Main.Characters[i].state==(int)CharacterState.gotoCapture){
					Main.Characters[i].freeze=false;
					Main.Characters[i].state=(int)CharacterState.freetime;
					Main.Characters[i].murderNo=-1;
					Main.Characters[i].goalNo=-1;
					Main.Characters[i].goal=null;
					Main.Characters[i].newGoal();
				}
				if(Main.Characters[i].state==(int)CharacterState.escape){
					Main.Characters[i].state=(int)CharacterState.freetime;
					Main.Characters[i].murderNo=-1;
					Main.Characters[i].newGoal();
				}
			}
		}
				
		/// <summary>
		/// Places a blood effect at the child object named by parts, found by FindDeep, and removes
		/// it after 3 seconds. Nothing is spawned while Main.BloodOk is false.
		/// </summary>
		private void splash(string parts){
			if(Main.BloodOk){
				Vector3 p=FindDeep(this.gameObject,parts).transform.position;
				GameObject p2=Instantiate(BloodEffect, p, transform.rotation);
				Destroy(p2,3.0f);
			}
		}
		/// <summary>
		/// In zombie mode both attack flags are cleared and never set. Otherwise nowMurder stays
		/// true until resetMurderSwingFlag runs one second later through Invoke.
		/// </summary>
		public void setNowMurder(){
			if(main.isZombie){
				nowMurder=nowSwing=false;
				return;
			}
			nowMurder=true;
			Invoke("resetMurderSwingFlag",1f);
		}

		/// <summary>
		/// Coroutine for tennis practice. taikuNo other than 0 selects the class wording and makes
		/// the count use taikuNo 1 instead of the tennis club. It keeps running until something
		/// else changes `state`.
		/// </summary>
		IEnumerator stateTennisClub(){
			stackPoint=0;
			if(taikuNo!=0){
				if(Main.English){
					showTalkText("I'll goto\n the tennis class");
				}else{
					showTalkText("テニスの授業へ行きます");
				}
			}else{
				if(Main.English){
					showTalkText("I'll goto\n the tennis club");
				}else{
					showTalkText("テニス部へ行きます");
				}
			}
			state=(int)CharacterState.toTennisClub;
			goal=null;
			// The waypoint is looked up by scene path on every start. The walk below waits only
			// for isGoal, not isGoal2.
			goalPos=GameObject.Find("/WayPoint/tennis").transform.position;
			goalNo=-1;
			calcPath();
			isGoal=isGoal2=false;
			anim.SetBool("SitDown",false);
			anim.SetBool("SitDown2",false);
			while(!isGoal){
				yield return null;
			}
			// clubCount counts the other eligible players (self excluded) and is the range for the
			// random pass target later.
			int clubCount=0;
			for(int i=0;i<Main.CharacterObjects.Count;i++){
				if(i==CharNo||Main.CharacterObjects[i]==null)continue;
				if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
				if(taikuNo!=0){
					if(Main.Characters[i].taikuNo==1){
						clubCount++;
					}
				}else{
					if(Main.Characters[i].clubNo==(int)Club.tennis){
						clubCount++;
					}
				}
			}
			goalBias=Vector3.zero;
			bool passedToPlayer=false;
			Vector3 pos0=goalPos;
			// Each round picks who should go for the ball, walks there, then either passes or
			// waits. passedToPlayer makes the round after a pass to the player a wandering round
			// instead of a chase.
			while(true){
				if(state!=(int)CharacterState.toTennisClub)break;
				int target=-1;
				float min=9999f;
				// If the ball is within 3 units, this character takes it at once. Otherwise the
				// nearest eligible character is chosen; this character can win the search because
				// it is not skipped.
				float dis=Vector3.Distance(ball.transform.position,transform.position);
				if(dis>3){
					for(int i=0;i<Main.CharacterObjects.Count;i++){
						if(Main.CharacterObjects[i]==null)continue;
						if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
						// The filter accepts tennis club members or taikuNo 1 in either mode,
						// unlike the mode-specific count above.
						if(Main.Characters[i].clubNo!=(int)Club.tennis&&Main.Characters[i].taikuNo!=1)continue;
						dis=Vector3.Distance(ball.transform.position,Main.CharacterObjects[i].transform.position);
						if(dis<min){
							min=dis;
							target=i;
						}
					}
				}else{
					target=CharNo;
				}
				// The chaser runs at speed 3 with the ball as goal. Everyone else wanders at speed
				// 1.5 to a point from getEscapePos around the waypoint with radius 4, and that
				// wandering round clears passedToPlayer.
				if(target==CharNo&&!passedToPlayer){
					goal=ball;
					goalPos=ball.transform.position;
					if(Main.English){
						showTalkText("I'll follow\n the ball.");
					}else{
						showTalkText("ボールを追う");
					}
					speed=3f;
				}else{
					passedToPlayer=false;
					goal=null;
					goalPos=getEscapePos(pos0,4f);
					speed=1.5f;
				}
				calcPath();
				isGoal=isGoal2=false;
				while(!isGoal){
					yield return null;
				}
				// The character's height is replaced by the ball's, so only horizontal distance
				// counts toward the 0.8 reach.
				Vector3 pos=transform.position;
				pos.y=ball.transform.position.y;
				dis=Vector3.Distance(ball.transform.position,pos);
				if(dis<0.8f&&!passedToPlayer){
					// Range(0,1000)<300 gives a 30 percent chance to pass to the player; otherwise
					// the pass goes to another club member.
					if(UnityEngine.Random.Range(0,1000)<300){	//キックして交代
						LookAtNow(playerNo);
						isCrouch=false;
						anim.SetTrigger("Kick");
						Invoke("kick",0.4f);
						if(Main.English){
							showTalkText("Pass the ball\n to "+getName(playerNo));
						}else{
							showTalkText(getName(playerNo)+"にボールをパス");
						}
						// The kick itself happens in kick, invoked 0.4 seconds after the animation
						// trigger. The 1.5-second wait lets it land before the next round.
						passedToPlayer=true;
						yield return new WaitForSeconds(1.5f);
					}else{
						// targetNo counts down over the members that pass the filter, and the
						// first one reached when it is 0 receives the pass. If fewer members pass
						// the filter than targetNo requires, the loop ends with no kick.
						int targetNo=UnityEngine.Random.Range(0,clubCount);
						for(int i=0;i<Main.CharacterObjects.Count;i++){
							if(i==CharNo||Main.CharacterObjects[i]==null)continue;
							if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
							if(Main.Characters[i].clubNo!=(int)Club.tennis&&Main.Characters[i].taikuNo!=1)continue;
							if(targetNo<=0){
								LookAtNow(i);
								isCrouch=false;
								anim.SetTrigger("Kick");	//キックして交代
								Invoke("kick",0.4f);
								if(Main.English){
									showTalkText("Pass the ball\n to "+getLname(i));
								}else{
									showTalkText(getLname(i)+"にボールをパス");
								}
								yield return new WaitForSeconds(1.5f);
								break;
							}else{
								targetNo--;
							}
						}
					}
				}else{
					// Waits are divided by Main.speed4: at speed4 2, this wait becomes 0.75 to 1.5
					// seconds.
					yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f,3f)/Main.speed4);
				}
			}
		}

		/// <summary>
		/// Same loop as stateTennisClub, but with ball2 at the pool, taikuNo 2, chase speed 2, and
		/// a punch invoked after 0.6 seconds as the pass.
		/// </summary>
		IEnumerator stateSwimmingClub(){
			stackPoint=0;
			if(taikuNo!=0){
				if(Main.English){
					showTalkText("I'll goto\n the swimming class");
				}else{
					showTalkText("水泳の授業へ行きます");
				}
			}else{
				if(Main.English){
					showTalkText("I'll goto\n the swimming club");
				}else{
					showTalkText("水泳部へ行きます");
				}
			}
			state=(int)CharacterState.toSwimmingClub;
			goal=null;
			goalPos=GameObject.Find("/WayPoint/pool").transform.position;
			goalNo=-1;
			calcPath();
			isGoal=isGoal2=false;
			anim.SetBool("SitDown",false);
			anim.SetBool("SitDown2",false);
			while(!isGoal){
				yield return null;
			}
			int clubCount=0;
			for(int i=0;i<Main.CharacterObjects.Count;i++){
				if(i==CharNo||Main.CharacterObjects[i]==null)continue;
				if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
				if(taikuNo!=0){
					if(Main.Characters[i].taikuNo==2){
						clubCount++;
					}
				}else{
					if(Main.Characters[i].clubNo==(int)Club.swimming){
						clubCount++;
					}
				}
			}
			goalBias=Vector3.zero;
			bool passedToPlayer=false;
			Vector3 pos0=goalPos;
			while(true){
				if(state!=(int)CharacterState.toSwimmingClub)break;
				int target=-1;
				float min=9999f;
				float dis=Vector3.Distance(ball2.transform.position,transform.position);
				if(dis>3){
					for(int i=0;i<Main.CharacterObjects.Count;i++){
						if(Main.CharacterObjects[i]==null)continue;
						if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
						if(Main.Characters[i].clubNo!=(int)Club.swimming&&Main.Characters[i].taikuNo!=2)continue;
						dis=Vector3.Distance(ball2.transform.position,Main.CharacterObjects[i].transform.position);
						if(dis<min){
							min=dis;
							target=i;
						}
					}
				}else{
					target=CharNo;
				}
				if(target==CharNo&&!passedToPlayer){
					goal=ball2;
					goalPos=ball2.transform.position;
					if(Main.English){
						showTalkText("I'll follow\n the ball.");
					}else{
						showTalkText("ボールを追う");
					}
					speed=2f;
				}else{
					passedToPlayer=false;
					goal=null;
					goalPos=getEscapePos(pos0,4f);
					speed=1.5f;
				}
				calcPath();
				isGoal=isGoal2=false;
				while(!isGoal){
					yield return null;
				}
				Vector3 pos=transform.position;
				pos.y=ball2.transform.position.y;
				dis=Vector3.Distance(ball2.transform.position,pos);
				if(dis<0.8f&&!passedToPlayer){
					if(UnityEngine.Random.Range(0,1000)<300){	//パンチして交代
						LookAtNow(playerNo);
						isCrouch=false;
						anim.SetTrigger("Punch");
						Invoke("punch",0.6f);
						if(Main.English){
							showTalkText("Pass the ball\n to "+getName(playerNo));
						}else{
							showTalkText(getName(playerNo)+"にボールをパス");
						}
						passedToPlayer=true;
						yield return new WaitForSeconds(1.5f);
					}else{
						int targetNo=UnityEngine.Random.Range(0,clubCount);
						for(int i=0;i<Main.CharacterObjects.Count;i++){
							if(i==CharNo||Main.CharacterObjects[i]==null)continue;
							if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
							if(Main.Characters[i].clubNo!=(int)Club.swimming&&Main.Characters[i].taikuNo!=2)continue;
							if(targetNo<=0){
								LookAtNow(i);
								isCrouch=false;
								anim.SetTrigger("Punch");
								Invoke("punch",0.6f);
								if(Main.English){
									showTalkText("Pass the ball\n to "+getLname(i));
								}else{
									showTalkText(getLname(i)+"にボールをパス");
								}
								yield return new WaitForSeconds(1.5f);
								break;
							}else{
								targetNo--;
							}
						}
					}
				}else{
					yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f,3f)/Main.speed4);
				}
			}
		}
		/// <summary>
		/// Coroutine for the game club: members sit in a fixed set of seats or mill around the
		/// waypoint until `state` changes.
		/// </summary>
		IEnumerator stateGameClub(){
			stackPoint=0;
			if(Main.English){
				showTalkText("I'll goto\n the game club");
			}else{
				showTalkText("ゲーム研究会へ行きます");
			}
			state=(int)CharacterState.toGameClub;
			goal=null;
			goalPos=GameObject.Find("/WayPoint/game").transform.position;
			goalNo=-1;
			calcPath();
			isGoal=isGoal2=false;
			anim.SetBool("SitDown",false);
			anim.SetBool("SitDown2",false);
			while(!isGoal){
				yield return null;
			}
			//定位置に座って適当にだべる
			bool seated=false;
			Vector3 pos0=goalPos;
			while(true){
				if(state!=(int)CharacterState.toGameClub)break;
				// Each round has a 30 percent chance (3000 of 10000) to stand up. Standing
				// releases every FreeSeats and sittingSeat entry holding this character and picks
				// a wandering point within 4 of the waypoint.
				if(UnityEngine.Random.RandomRange(0,10000)<3000){
					anim.SetBool("SitDown",false);
					anim.SetBool("SitDown2",false);
					for(int i=0;i<Main.FreeSeats.Length;i++){
						if(Main.FreeSeats[i]==CharNo){
							Main.FreeSeats[i]=Main.sittingSeat[i]=-1;
						}
					}
					seated=false;
					goal=null;
					goalPos=getEscapePos(pos0,4f);
				}else if(seated==false){//フラグが立っていない
					goal=null;
					// Seats 10 and 31 to 36 are tried in that order. The first one holding -1 is
					// claimed by writing CharNo into FreeSeats before walking there, so others
					// skip it. If all seven are taken, the character releases its seats and
					// wanders.
					if(Main.FreeSeats[10]==-1){
						goal=Main.freeSeat[10];
						Main.FreeSeats[10]=CharNo;
					}else if(Main.FreeSeats[31]==-1){
						goal=Main.freeSeat[31];
						Main.FreeSeats[31]=CharNo;
					}else if(Main.FreeSeats[32]==-1){
						goal=Main.freeSeat[32];
						Main.FreeSeats[32]=CharNo;
					}else if(Main.FreeSeats[33]==-1){
						goal=Main.freeSeat[33];
						Main.FreeSeats[33]=CharNo;
					}else if(Main.FreeSeats[34]==-1){
						goal=Main.freeSeat[34];
						Main.FreeSeats[34]=CharNo;
					}else if(Main.FreeSeats[35]==-1){
						goal=Main.freeSeat[35];
						Main.FreeSeats[35]=CharNo;
					}else if(Main.FreeSeats[36]==-1){
						goal=Main.freeSeat[36];
						Main.FreeSeats[36]=CharNo;
					}else{
						//座る場所がないので適当に話す
						anim.SetBool("SitDown",false);
						anim.SetBool("SitDown2",false);
						for(int i=0;i<Main.FreeSeats.Length;i++){
							if(Main.FreeSeats[i]==CharNo){
								Main.FreeSeats[i]=Main.sittingSeat[i]=-1;
							}
						}
						seated=false;
						goal=null;
						goalPos=getEscapePos(pos0,4f);
					}
				}
				// After walking, the round either retries, sits, or waits: isGoal2 means retry
				// after 2 to 3 seconds; a goal named "Chair" means sit; any other arrival means a
				// 6 to 10 second pause.
				if(!seated){
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal&&!isGoal2){
						yield return null;
					}
					//goal2のみの場合は近くまで行けたが目的地に行けなかったという意味. 
					if(isGoal2){
						personalSpace();
						yield return new WaitForSeconds(UnityEngine.Random.Range(2f,3f)/Main.speed4);
						continue;
					}
					// Only a goal whose name contains "Chair" counts as a seat; wandering targets
					// have goal null and fall to the else branch.
					if(goal&&goal.name.IndexOf("Chair")>=0){
						seated=true;
						if(Main.English){
							showTalkText("I'm fun.");
						}else{
							showTalkText("楽しい");
						}
						// The character snaps onto the chair's position and rotation before the
						// sit animation, then stays 20 to 50 seconds, scaled by speed4.
						transform.position=goal.transform.position;
						transform.rotation=goal.transform.rotation;
						anim.SetBool("SitDown",true);
						yield return new WaitForSeconds(UnityEngine.Random.Range(20f,50f)/Main.speed4);
					}else{
						personalSpace();
						showTalkText(string.Empty);
						yield return new WaitForSeconds(UnityEngine.Random.Range(6f,10f)/Main.speed4);
					}
				}else{
					// A seated character only clears its speech bubble and waits 6 to 10 seconds
					// per round; it leaves only through the 30 percent stand-up branch.
					showTalkText(string.Empty);
					yield return new WaitForSeconds(UnityEngine.Random.Range(6f,10f)/Main.speed4);
				}
			}
		}
		/// <summary>
		/// Coroutine for karate: after reaching the waypoint, each round plays a random technique
		/// or moves a little until `state` changes.
		/// </summary>
		IEnumerator statekarateClub(){
			stackPoint=0;
			if(taikuNo!=0){
				if(Main.English){
					showTalkText("I'll goto\n the karate class");
				}else{
					showTalkText("空手の授業へ行きます");
				}
			}else{
				if(Main.English){
					showTalkText("I'll goto\n the karate club");
				}else{
					showTalkText("空手部へ行きます");
				}
			}
			state=(int)CharacterState.toKarateClub;
			goal=null;
			goalPos=GameObject.Find("/WayPoint/karate").transform.position;
			goalNo=-1;
			calcPath();
			isGoal=isGoal2=false;
			anim.SetBool("SitDown",false);
			anim.SetBool("SitDown2",false);
			while(!isGoal){
				yield return null;
			}
			//適当に組み手をしたり足技の練習をする.
			showTalkText(string.Empty);
			Vector3 pos0=goalPos;
			while(true){
				anim.SetBool("SitDown",false);
				if(state!=(int)CharacterState.toKarateClub)break;
				// sel spans 0 to 9999: throw for 0 to 1000 (about 10 percent), then Punch, Kick2
				// and Kick for 1500 values each (15 percent each). The remaining 45 percent move
				// the character.
				int sel=UnityEngine.Random.Range(0,10000);
				if(sel<=1000){
					anim.SetTrigger("Nage");
					playSound(main.SoundEffect28);
					if(Main.English){
						showTalkText("Seiyah!");
					}else{
						showTalkText("せいや");
					}
				}else if(sel<=2500){
					anim.SetTrigger("Punch");
					playSound(main.SoundEffect28);
				}else if(sel<=4000){
					anim.SetTrigger("Kick2");
					playSound(main.SoundEffect28);
				}else if(sel<=5500){
					anim.SetTrigger("Kick");
					playSound(main.SoundEffect28);
				}else{
					//場所を移動する
					showTalkText(string.Empty);
					// The move stays within 2 of the waypoint, tighter than the radius of 4 used
					// by the other clubs. isGoal2 and a full arrival both end in the same 6 to 10
					// second wait.
					goalPos=getEscapePos(pos0,2f);
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal&&!isGoal2){
						yield return null;
					}
					personalSpace();
					if(isGoal2){
						yield return new WaitForSeconds(UnityEngine.Random.Range(6f,10f)/Main.speed4);
						continue;
					}
				}
				yield return new WaitForSeconds(UnityEngine.Random.Range(6f,10f)/Main.speed4);
			}
		}
		
		/// <summary>
		/// Same loop as stateTennisClub, but with ball3 at the basketball waypoint, taikuNo 5,
		/// chase speed 3, and kick2 invoked after 0.4 seconds as the pass.
		/// </summary>
		IEnumerator stateBaskeClub(){
			stackPoint=0;
			if(taikuNo!=0){
				if(Main.English){
					showTalkText("I'll goto\n the basketball class");
				}else{
					showTalkText("バスケの授業に行きます");
				}
			}else{
				if(Main.English){
					showTalkText("I'll goto\n the basketball club");
				}else{
					showTalkText("バスケ部へ行きます");
				}
			}
			state=(int)CharacterState.toBaskeClub;
			goal=null;
			goalPos=GameObject.Find("/WayPoint/baske").transform.position;
			goalNo=-1;
			calcPath();
			isGoal=isGoal2=false;
			anim.SetBool("SitDown",false);
			anim.SetBool("SitDown2",false);
			while(!isGoal){
				yield return null;
			}
			// As in tennis, the count depends on the mode (taikuNo 5 or the basket club), while
			// the chase and pass searches accept either.
			int clubCount=0;
			for(int i=0;i<Main.CharacterObjects.Count;i++){
				if(i==CharNo||Main.CharacterObjects[i]==null)continue;
				if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
				if(taikuNo!=0){
					if(Main.Characters[i].taikuNo==5){
						clubCount++;
					}
				}else{
					if(Main.Characters[i].clubNo==(int)Club.basket){
						clubCount++;
					}
				}
			}
			goalBias=Vector3.zero;
			bool passedToPlayer=false;
			Vector3 pos0=goalPos;
			while(true){
				if(state!=(int)CharacterState.toBaskeClub)break;
				int target=-1;
				float min=9999f;
				float dis=Vector3.Distance(ball3.transform.position,transform.position);
				if(dis>3){
					for(int i=0;i<Main.CharacterObjects.Count;i++){
						if(Main.CharacterObjects[i]==null)continue;
						if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
						if(Main.Characters[i].clubNo!=(int)Club.basket&&Main.Characters[i].taikuNo!=5)continue;
						dis=Vector3.Distance(ball3.transform.position,Main.CharacterObjects[i].transform.position);
						if(dis<min){
							min=dis;
							target=i;
						}
					}
				}else{
					target=CharNo;
				}
				if(target==CharNo&&!passedToPlayer){
					goal=ball3;
					goalPos=ball3.transform.position;
					if(Main.English){
						showTalkText("I'll follow\n the ball.");
					}else{
						showTalkText("ボールを追う");
					}
					speed=3f;
				}else{
					passedToPlayer=false;
					goal=null;
					goalPos=getEscapePos(pos0,4f);
					speed=1.5f;
				}
				calcPath();
				isGoal=isGoal2=false;
				while(!isGoal){
					yield return null;
				}
				Vector3 pos=transform.position;
				pos.y=ball3.transform.position.y;
				dis=Vector3.Distance(ball3.transform.position,pos);
				if(dis<0.8f&&!passedToPlayer){
					if(UnityEngine.Random.Range(0,1000)<300){	//キックして交代
						LookAtNow(playerNo);
						isCrouch=false;
						anim.SetTrigger("Kick");
						Invoke("kick2",0.4f);
						if(Main.English){
							showTalkText("Pass the ball\n to "+getName(playerNo));
						}else{
							showTalkText(getName(playerNo)+"にボールをパス");
						}
						passedToPlayer=true;
						yield return new WaitForSeconds(1.5f);
					}else{
						int targetNo=UnityEngine.Random.Range(0,clubCount);
						for(int i=0;i<Main.CharacterObjects.Count;i++){
							if(i==CharNo||Main.CharacterObjects[i]==null)continue;
							if(Main.Characters[i].isDead||Main.Characters[i].isExit||Main.Characters[i].freeze)continue;
							if(Main.Characters[i].clubNo!=(int)Club.basket&&Main.Characters[i].taikuNo!=5)continue;
							if(targetNo<=0){
								LookAtNow(i);
								isCrouch=false;
								anim.SetTrigger("Kick");	//キックして交代
								Invoke("kick2",0.4f);
								if(Main.English){
									showTalkText("Pass the ball\n to "+getLname(i));
								}else{
									showTalkText(getLname(i)+"にボールをパス");
								}
								yield return new WaitForSeconds(1.5f);
								break;
							}else{
								targetNo--;
							}
						}
					}
				}else{
					yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f,3f)/Main.speed4);
				}
			}
		}
	}
}
