using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;
using Yandere;

public partial class ConflictTests
{
	readonly ITestOutputHelper o;
	/// <summary>
	/// The output helper lets Dump write caught exceptions into the test's log.
	/// </summary>
	public ConflictTests(ITestOutputHelper o) { this.o = o; }

	// The started game without zombies, left from the top menu as a player would.
	static Main Started()
	{
		Main main = Game.Start();
		Game.Load(main);
		GameObject.Find("/Canvas/TopMenu/Button12").GetComponent<Button>().onClick.Invoke();
		EngineLoop.Seconds(5f);   // the characters' first 5 s are unhurtable (timer3)
		return main;
	}

	// A named part inside a character (the prefab's bones), with a collider as the art would give it.
	static Collider Part(Character c, string name)
	{
		// GetComponentsInChildren includes the character's own transform but not inactive
		// children. A bone without a collider gets a BoxCollider that stays for the rest of the
		// test. The method throws when no part has the name.
		foreach (Transform t in c.GetComponentsInChildren<Transform>())
			if (t.name == name) return t.GetComponent<Collider>() ?? t.gameObject.AddComponent<BoxCollider>();
		throw new Exception(name + " not in " + c.name);
	}

	// Steps up to v and presses (A)Talk until the talk menu is up.
	static void Talk(Main main, Character p, Character v)
	{
		v.timer2 = 0;                                          // no talk cooldown with this student
		main.Environment.greenTimer = 60f;                    // the boost: talk again at once
		// Waits up to 60 s, in half-second steps, for v's current talk to end, since a new talk
		// cannot start before then.
		for (int s = 0; s < 120 && v.isCommunicate; s++) EngineLoop.Seconds(0.5f);   // once v's last talk is over
		// Up to 90 frames of pressing (A) with v held 0.5 in front. The asserts then prove the
		// talk opened with v and no one else.
		for (int f = 0; f < 90 && !p.isCommunicate; f++) {
			v.transform.position = p.transform.position + p.transform.forward * 0.5f;
			main._joypadA.onClicked = true;
			EngineLoop.Frames(1);
		}
		Assert.True(p.isCommunicate);
		Assert.Equal(v.CharNo, p.talkingNo);
		// Two more frames before the talk menu's text is up for the callers to read.
		EngineLoop.Frames(2);
	}

	void Dump()
	{
		// This runs before the emptiness assert, so a failing run shows every exception.
		foreach (var e in EngineLoop.exceptions) o.WriteLine(e.ToString());
	}

	[Fact]
	public void Rules_DamageByBodyPart_MurderFlag_Blame()
	{
		Main main = Started();
		Character p = Main.Characters[2];
		Character a = Main.Characters[10], b = Main.Characters[11], c = Main.Characters[12], police = Main.Characters[57];
		p.transform.position = new Vector3(60, 0, 0);        // away from the crowd at the origin
		// With 1000 hp the 10-damage hits leave everyone alive, so the exact 1000-minus checks
		// hold.
		a.hp = b.hp = c.hp = police.hp = 1000;
		float eval = a.reputation[2];
		// Attacker 2 is the player, Main.Characters[2]. The last argument is the damage.
		a.getDamage2(2, "Head", Vector3.zero, Vector3.forward, 10, 10);
		b.getDamage2(2, "Spine", Vector3.zero, Vector3.forward, 10, 10);
		c.getDamage2(2, "LeftFoot", Vector3.zero, Vector3.forward, 10, 10);
		Assert.Equal(1000 - 26f, a.hp, 3);      // 1.3 x 2 on the head
		Assert.Equal(1000 - 19.5f, b.hp, 3);    // 1.3 x 1.5 on the body
		Assert.Equal(1000 - 13f, c.hp, 3);      // 1.3 elsewhere
		Assert.True(p.nowMurder);
		Assert.Equal(1, a.state);               // the victim flees from the one who hit
		Assert.Equal(2, a.murderNo);
		// A quarter of the 26 damage is 6.5 off her eval.
		Assert.Equal(eval - 26f / 4, a.reputation[2], 3);   // her eval of the player drops by a quarter of the damage
		police.getDamage2(2, "Head", Vector3.zero, Vector3.forward, 10, 10);
		Assert.Equal(2, police.state);          // police chase instead
		EngineLoop.Seconds(1f);
		// 1000 × 1.3 × 2 = 2600 on the head is more than her remaining hp, so she dies.
		a.getDamage2(2, "Head", Vector3.zero, Vector3.forward, 10, 1000);
		Assert.True(a.isDead);
		Assert.Equal(1, Main.humanKillerCount);
		GameObject getter = new GameObject("itemGetter");   // the player's pickup trigger picks up a pistol
		getter.transform.SetParent(p.transform, false);
		getter.AddComponent<itemGetter>();
		GameObject gun = new GameObject("Pistol");
		new GameObject("gunFire").transform.SetParent(gun.transform, false);
		// Two bullets, so one shot leaves exactly one.
		gun.AddComponent<weapon>().bullets = 2;
		gun.AddComponent<Rigidbody>();
		Collider gc = gun.AddComponent<BoxCollider>();
		for (int i = 0; i < 20; i++) { EngineLoop.Send(getter, "OnTriggerStay", gc); EngineLoop.Frame(); }
		main._joypadA.onClicked = true;
		EngineLoop.Seconds(1f);
		Assert.Same(gun, p.holdItem);
		main._joypadX.onClicked = true;                // (X) fires
		EngineLoop.Frames(1);
		Assert.Equal(1, gun.GetComponent<weapon>().bullets);
		Assert.NotNull(GameObject.Find("Bullet"));
		// Attacker 11 hits the player's head for 1000, which kills the player and ends the game.
		p.getDamage2(11, "Head", Vector3.zero, Vector3.forward, 10, 1000);   // the player killed: game over by death
		Assert.True(p.isDead);
		Assert.True(Main.isGameOver);
		EngineLoop.Frames(2);
		Assert.StartsWith("Game over\nYou died\n(A)Try Again", GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>().text);
		// The scene manager's load count is read before the press, so the reload shows as exactly
		// one more load.
		int loads = UnityEngine.SceneManagement.SceneManager.loads;
		main._joypadA.onClicked = true;                // (A)Try Again reloads the scene
		EngineLoop.Frames(1);
		Assert.Equal(loads + 1, UnityEngine.SceneManagement.SceneManager.loads);
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C8_KickKillsAndWitnessesReact()
	{
		Main main = Started();
		Character p = Main.Characters[2], a = Main.Characters[10];
		main.points[22].transform.position = new Vector3(60, 0, 0);   // the incinerator's place, away from the crowd at the origin
		Collider foot = Part(p, "RightFoot");
		foot.gameObject.AddComponent<attack>();        // the kicking foot's hit trigger (art)
		a.transform.position = p.transform.position + p.transform.forward * 0.5f;
		a.freeze = true;
		// The first press is not preceded by a wait. Each later press follows 1.6 s after the
		// previous one, so the three presses chain into the combo.
		for (int k = 0; k < 3; k++) {                  // the third kick of the combo is Kick2
			if (k > 0) EngineLoop.Seconds(1.6f);
			main._joypadX.onClicked = true;
			EngineLoop.Frames(1);
		}
		Assert.True(p.anim.GetBool("Kick2"));
		Assert.True(main.inAttack);
		p.anim.CrossFade("Kick2", 0);                  // the controller plays the triggered kick
		EngineLoop.Send(foot.gameObject, "OnTriggerEnter", Part(a, "Head"));
		Assert.True(a.isDead);
		Assert.True(p.nowMurder);
		Assert.Equal(1, Main.humanKillerCount);
		// Five seconds for witnesses and teachers to react to the kill.
		EngineLoop.Seconds(5f);
		Assert.Contains(Main.Characters, c => c.type == 0 && (c.state == 1 || c.state == 2) && c.murderNo == 2);   // a witness flees
		Assert.All(Main.Characters.FindAll(c => c.type >= 1 && c.type <= 4), c => Assert.Equal(4, c.state));   // teachers go for the culprit
		Assert.All(Main.Characters.FindAll(c => c.type >= 1 && c.type <= 4), c => Assert.Equal(2, c.murderNo));
		// Up to 60 s for the teachers to reach the player.
		for (int t = 0; t < 60 && !Main.isGameOver; t++) EngineLoop.Seconds(1f);
		Assert.True(Main.isGameOver);                  // caught by the teachers
		Assert.Contains("You were Arrested", GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>().text);
		int loads = UnityEngine.SceneManagement.SceneManager.loads;
		main._joypadA.onClicked = true;                // (A)Try Again
		EngineLoop.Frames(1);
		Assert.Equal(loads + 1, UnityEngine.SceneManagement.SceneManager.loads);
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}
	[Fact]
	public void C7_TalkPraiseAndFollowMe()
	{
		Main main = Started();
		Character p = Main.Characters[2], v = Main.Characters[10];
		Text action = GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>();
		p.transform.position = new Vector3(60, 0, 0);        // away from the crowd at the origin
		v.timer2 = 0;                                         // a student free to talk (no talk cooldown)
		for (int f = 0; f < 90 && !p.isCommunicate; f++) {   // step up to the student and press (A)Talk
			v.transform.position = p.transform.position + p.transform.forward * 0.5f;
			main._joypadA.onClicked = true;
			EngineLoop.Frames(1);
		}
		Assert.True(p.isCommunicate);
		Assert.Equal(10, p.talkingNo);
		EngineLoop.Frames(2);
		Assert.StartsWith("TALKING (X)Skip\n (Y)Praise (B)Degrade", action.text);
		// The student's eval of the player starts at 0.0, so the praise range below is measured
		// from zero.
		Assert.Contains("Eval for you:0.0", action.text);
		main._joypadY.onClicked = true;                        // (Y)Praise
		EngineLoop.Frames(2);
		Assert.InRange(v.reputation[2], 5f, 15f);
		Assert.False(p.isCommunicate);
		Talk(main, p, v);
		GameObject cake = new GameObject("Cake");
		cake.AddComponent<Rigidbody>();
		p.holdItem = cake;                                     // a cake in hand: (A)Give
		p.isItemHave = 2;
		EngineLoop.Frames(1);
		Assert.Contains("(A)Give Cake", action.text);
		float eval = v.reputation[2];
		main._joypadA.onClicked = true;
		EngineLoop.Frames(2);
		Assert.Same(cake, v.holdItem);
		Assert.Null(p.holdItem);
		Assert.InRange(v.reputation[2], eval + 15f, eval + 35f);
		Talk(main, p, v);
		eval = v.reputation[2];
		main._joypadB.onClicked = true;                        // (B)Degrade
		EngineLoop.Frames(2);
		Assert.InRange(v.reputation[2], eval - 15f, eval - 5f);
		// (L)Info on the player: the one who likes her most, with how that one rates her
		Main.Characters[5].reputation[2] = 60f;
		EngineLoop.Seconds(0.5f);
		main._joypadL.onClicked = true;
		EngineLoop.Frames(2);
		Assert.Contains("(#6)Eval:60.0", GameObject.Find("/Canvas/Game/Text").GetComponent<Text>().text);
		main._joypadL.onClicked = true;
		EngineLoop.Frames(2);
		// Leader 1 is the tennis club's, which is why clubNo reads 1 after joining.
		Character leader = Main.Characters[main.leaders[1]];
		Talk(main, p, leader);
		Assert.Contains("(R)Join tennis", action.text);
		main._joypadR.onClicked = true;                        // (R)Join the leader's club
		EngineLoop.Frames(2);
		Assert.Equal(1, p.clubNo);
		Talk(main, p, leader);
		Assert.Contains("(R)Quit tennis", action.text);
		main._joypadR.onClicked = true;                        // (R)Quit it
		EngineLoop.Frames(2);
		Assert.Equal(0, p.clubNo);
		// Pressed each frame with her held in front, until her state turns to 20.
		for (int f = 0; f < 90 && v.state != 20; f++) {      // (B)Follow me
			v.transform.position = p.transform.position + p.transform.forward * 0.5f;
			main._joypadB.onClicked = true;
			EngineLoop.Frames(1);
		}
		Assert.Equal(20, v.state);
		Assert.Equal(2, v.goalNo);
		// she follows for 30 to 60 s while the player stays out of her reach
		for (int s = 0; s < 65 && v.state == 20; s++) {
			p.transform.position = v.transform.position + Vector3.right * 20f;
			EngineLoop.Seconds(1f);
		}
		Assert.NotEqual(20, v.state);
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C9_ZombiePlayerBitesStudentIntoZombie_CureRestores()
	{
		Main main = Started();
		Character p = Main.Characters[2], v = Main.Characters[10];
		p.transform.position = new Vector3(60, 0, 0);        // away from the crowd at the origin
		p.type = 51;                                          // the player is a zombie
		v.freeze = true;
		// The loop ends once the attack freezes the player, or after 90 frames.
		for (int f = 0; f < 90 && !p.freeze; f++) {          // step up to the student and press (X)Attack
			v.transform.position = p.transform.position + p.transform.forward * 0.5f;
			main._joypadX.onClicked = true;
			EngineLoop.Frames(1);
		}
		Assert.Equal("(X)Attack", GameObject.Find("/Canvas/Game/ActionText").GetComponent<Text>().text);
		// Up to 20 s for her to be eaten and rise.
		for (int t = 0; t < 20 && v.type != 51; t++) EngineLoop.Seconds(1f);
		Assert.Equal(51, v.type);                             // eaten and risen (ZombieAttack, makeZombie)
		Assert.False(v.isDead);
		Assert.Equal(22, v.state);                            // and walks as a zombie
		p.type = 0;                                           // the player human again, the cure (item 11) in hand
		p.holdItem = new GameObject("cure");
		p.isItemHave = 11;
		for (int f = 0; f < 60; f++) {                       // step up to the zombie student
			v.transform.position = p.transform.position + p.transform.forward * 0.5f;
			EngineLoop.Frames(1);
		}
		Assert.Equal("(A)Restore for human from zombie", GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>().text);
		main._joypadA.onClicked = true;                       // (A)Restore for human from zombie
		EngineLoop.Frames(1);
		Assert.Equal(0, v.type);                              // RestoreZombie
		Assert.Equal(0, v.state);
		// The cure is used up: isItemHave goes back to -1.
		Assert.Equal(-1, p.isItemHave);
		Character police = Main.Characters.Find(c => c.type == 45);
		p.type = 51;                                          // the zombie player again, in a policeman's sight
		// The policeman stands 3 ahead and faces the player. It is placed again every frame, for
		// up to 120 frames, until it takes up the chase.
		for (int f = 0; f < 120 && police.state != 28; f++) {
			police.transform.position = p.transform.position + Vector3.forward * 3;
			police.transform.forward = -Vector3.forward;
			EngineLoop.Frames(1);
		}
		Assert.Equal(28, police.state);                       // police against zombies
		Assert.Equal(2, police.targetNo);
		EngineLoop.Seconds(3f);                               // and the chase runs clean
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C10_DragDropAndThrowABody()
	{
		Main main = Started();
		Character p = Main.Characters[2], a = Main.Characters[10];
		p.transform.position = new Vector3(60, 0, 0);        // away from the crowd at the origin
		a.transform.position = p.transform.position + p.transform.forward * 0.5f;
		a.getDamage2(2, "Head", Vector3.zero, Vector3.forward, 10, 1000);
		Assert.True(a.isDead);
		for (int f = 0; f < 60; f++) {                       // step up to the body
			a.transform.position = p.transform.position + p.transform.forward * 0.5f;
			EngineLoop.Frames(1);
		}
		Assert.Equal("(A)Drag Yumie Koizumi(Dead)", GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>().text);
		main._joypadA.onClicked = true;                       // (A)Drag
		EngineLoop.Frames(2);
		Assert.Equal(10, p.isDrag);
		Assert.Equal("deadbody (A)Drop (L)Throw", GameObject.Find("/Canvas/Game/ActionText (2)").GetComponent<Text>().text);
		main._joypadA.onClicked = true;                       // (A)Drop
		EngineLoop.Frames(2);
		Assert.Equal(-1, p.isDrag);
		for (int f = 0; f < 60; f++) {
			a.transform.position = p.transform.position + p.transform.forward * 0.5f;
			EngineLoop.Frames(1);
		}
		main._joypadA.onClicked = true;                       // drag again, then (L)Throw
		EngineLoop.Frames(2);
		Assert.Equal(10, p.isDrag);
		main._joypadL.onClicked = true;
		EngineLoop.Seconds(3f);                               // and the chase runs clean
		Assert.Equal(-1, p.isDrag);
		Character b = Main.Characters[11], t = Main.Characters.Find(c => c.type == 1);
		b.transform.position = new Vector3(-60, 0, 0);
		// At -60, far from the player at 60, so no one sees her die.
		b.kill(Vector3.forward, 10, 0);                       // a body nobody saw die
		// The teacher is kept 3 away and facing the body until it notices, for up to 300 frames.
		for (int f = 0; f < 300 && t.state != 3; f++) {      // a teacher comes by and sees it
			t.transform.position = b.transform.position + Vector3.forward * 3;
			t.transform.forward = -Vector3.forward;
			EngineLoop.Frames(1);
		}
		Assert.Equal(3, t.state);                             // goes to the body
		Assert.Equal(11, t.deadNo);
		// Up to 60 s for the teacher to bury the body.
		for (int s = 0; s < 60 && !b.isExit; s++) EngineLoop.Seconds(1f);
		Assert.True(b.isExit);                                // and buries it
		Assert.False(b.skinRender.enabled);
		Character z = Main.Characters[12];
		z.type = 51;                                          // a zombie student's body
		z.kill(Vector3.forward, 10, 0);
		for (int f = 0; f < 60; f++) {
			z.transform.position = p.transform.position + p.transform.forward * 0.5f;
			EngineLoop.Frames(1);
		}
		main._joypadA.onClicked = true;                       // (A)Drag it to the shop, where the clerk is
		EngineLoop.Frames(2);
		Assert.Equal(12, p.isDrag);
		// The shop and its clerk are both moved to the player, since the sell prompt needs the
		// clerk there.
		GameObject.Find("/School/shop2").transform.position = p.transform.position;
		Main.CharacterObjects[Main.shopperNo].transform.position = p.transform.position;
		EngineLoop.Frames(1);
		Assert.Equal("(A)sell zombie(+$1)", GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>().text);
		int money = p.money;
		main._joypadA.onClicked = true;
		EngineLoop.Frames(2);
		// The prompt says $1 while money rises by 100, so money counts in hundredths of the shown
		// dollars.
		Assert.Equal(money + 100, p.money);
		Assert.True(z.isExit);                                // makeDeadbodyToExit
		Assert.Equal(-1, p.isDrag);
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}
}
