using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public partial class ConflictTests
{
	/// <summary>
	/// Riding the helicopter: gun shots, then rockets, then bombs, then a stab on foot after
	/// getting off. Each kill raises Main.humanKillerCount by one.
	/// </summary>
	[Fact]
	public void C8_HeliFire()
	{
		Main main = Started();
		((GameObject)Resources.Load("Explosion")).tag = "Explosion";   // the prefab's placeholder tagged to count its clones
		Character p = Main.Characters[2], a = Main.Characters[10];
		Text action2 = GameObject.Find("/Canvas/Game/ActionText (2)").GetComponent<Text>();
		p.transform.position = new Vector3(300, 0, 300);     // away from the crowd at the origin
		GameObject heli = GameObject.Find("/Mobiles/Heli");    // the helicopter with the parts its code looks up
		foreach (string part in new[] { "RightGrip", "LeftGrip", "gravity", "BikeLookAt", "RightFoot", "LeftFoot", "Special_Forces_Helicopter_mainrotor8", "Special_Forces_Helicopter_backrotor8", "gunFire" })
			GameObject.Find("/Mobiles/Heli/" + part);
		Transform gunFire = GameObject.Find("/Mobiles/Heli/gunFire").transform;
		heli.transform.position = p.transform.position;
		EngineLoop.Frames(1);
		Assert.Equal("(A)Ride Heli", GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>().text);
		main._joypadA.onClicked = true;                        // (A)Ride Heli: its gun loaded (AimWeaponOn)
		EngineLoop.Frames(3);
		Assert.True(p.isMobile);
		Assert.Equal(4, p.mobileNo);
		// reload counts gun shots and drops by one per shot (300, 299, 298). magazine counts
		// rockets and bombs and drops by one per drop (10, 9, 8).
		Assert.Equal(300, p.reload);
		Assert.Equal(10, p.magazine);
		Assert.Equal("(A)Get Off (B)Gun", action2.text);
		a.transform.position = p.transform.position + Vector3.forward * 5;   // a student in the line of fire
		float hp = a.hp;
		main._joypadX.onDown = true;                           // (X) down: one shot of the gun
		EngineLoop.Frames(1);
		main._joypadX.onDown = false;
		EngineLoop.Frames(1);
		Assert.Equal(299, p.reload);
		Assert.True(p.nowMurder);
		bullet b = GameObject.Find("Bullet").GetComponent<bullet>();
		Assert.Equal(45f, b.damage);
		Assert.Equal(2, b.owner);
		Assert.Equal(gunFire.forward, b.MoveDirection);
		EngineLoop.Send(b.gameObject, "OnTriggerEnter", Part(a, "LeftFoot"));   // it hits her foot
		// The foot takes the plain 1.3 factor: 45 × 1.3 = 58.5 off her hp, checked to 3 decimals.
		Assert.Equal(hp - 45f * 1.3f, a.hp, 3);
		Assert.False(a.isDead);
		Assert.Equal(1, a.state);                              // she flees from the player
		Assert.Equal(2, a.murderNo);
		// Half a second, longer than the 0.3 s between held shots, so the next press fires.
		EngineLoop.Seconds(0.5f);
		main._joypadX.onDown = true;                           // a second shot, in the head, kills her
		EngineLoop.Frames(1);
		main._joypadX.onDown = false;
		EngineLoop.Frames(1);
		Assert.Equal(298, p.reload);
		EngineLoop.Send(GameObject.Find("Bullet"), "OnTriggerEnter", Part(a, "Head"));
		Assert.True(a.isDead);
		Assert.Equal(1, Main.humanKillerCount);
		main._joypadX.onDown = true;                           // (X) held: a shot every 0.3 s
		EngineLoop.Seconds(1f);
		main._joypadX.onDown = false;
		// Held for 1 s at one shot per 0.3 s gives 3 or 4 shots depending on frame timing, so 298
		// drops to 295 or 294.
		Assert.InRange(p.reload, 294, 295);
		EngineLoop.Seconds(0.5f);
		main._joypadB.onClicked = true;                        // (B) the rockets
		EngineLoop.Frames(2);
		Assert.Equal("(A)Get Off (B)Rocket", action2.text);
		main._joypadX.onClicked = true;
		EngineLoop.Frames(2);
		Rocket r = GameObject.Find("Rocket").GetComponent<Rocket>();
		Assert.Equal(2, r.owner);
		Assert.Equal(gunFire.forward, r.fw);
		Assert.Equal(9, p.magazine);
		EngineLoop.Seconds(1.6f);
		main._joypadB.onClicked = true;                        // (B) the bombs
		EngineLoop.Frames(2);
		Assert.Equal("(A)Get Off (B)Bomb", action2.text);
		main._joypadX.onClicked = true;
		EngineLoop.Frames(2);
		TimeBomb bomb = GameObject.Find("TimeBomb").GetComponent<TimeBomb>();
		Assert.True(bomb.trigger);                             // dropped armed
		Assert.Equal(8, p.magazine);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Explosion"));
		// The bomb goes off at 5 s. The extra 0.2 s leaves room for frame stepping before the
		// destroyed object compares equal to null.
		EngineLoop.Seconds(5.2f);
		Assert.True(bomb == null);                             // and it goes off 5 s later
		Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
		main._joypadA.onClicked = true;                        // (A)Get Off
		EngineLoop.Frames(2);
		Assert.False(p.isMobile);
		Character c = Main.Characters[11];                     // a knife in the hand, a student held before her
		p.holdItem = new GameObject("Knife");
		p.holdItem.AddComponent<Rigidbody>();
		p.isItemHave = 102;
		c.freeze = true;
		p.transform.position = new Vector3(300, 0, 300);
		// She is placed again every frame from the player's current forward, so she stays 0.5 in
		// front while the player turns.
		for (int f = 0; f < 60; f++) {                         // a second for the player to look at her
			c.transform.position = p.transform.position + p.transform.forward * 0.5f;
			EngineLoop.Frame();
		}
		main._joypadX.onClicked = true;                        // (X)Attack: the stab
		EngineLoop.Seconds(4f);
		Assert.True(c.isDead);
		// One kill by the gun and one by the knife make 2.
		Assert.Equal(2, Main.humanKillerCount);                // hers, as the gun's was
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}

	/// <summary>
	/// Takes the first child TextMesh named FukidasiText, inactive children included. Returns null
	/// when there is none.
	/// </summary>
	static string Said(Character c) { foreach (TextMesh t in c.GetComponentsInChildren<TextMesh>(true)) if (t.name == "FukidasiText") return t.text; return null; }

	[Fact]
	public void C10_CarryASleepingStudent()
	{
		Main main = Started();
		Character p = Main.Characters[2], a = Main.Characters[10];
		Text action = GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>();
		Text action2 = GameObject.Find("/Canvas/Game/ActionText (2)").GetComponent<Text>();
		Vector3 at = new Vector3(60, 0, 0);                  // away from the crowd at the origin
		// While she is dragged (isDrag2 equal to her CharNo) she is left alone, so the carry moves
		// her and the test does not.
		void Stay(int frames) {                               // the student kept in front of the player
			for (int f = 0; f < frames; f++) {
				if (p.isDrag2 != a.CharNo) a.transform.position = at + p.transform.forward * 0.5f;
				EngineLoop.Frame();
			}
		}
		p.transform.position = at;
		GameObject getter = new GameObject("itemGetter");   // the player's pickup trigger
		getter.transform.SetParent(p.transform, false);
		getter.AddComponent<itemGetter>();
		GameObject syringe = new GameObject("syringe");      // an empty syringe lying there
		Syringe syr = syringe.AddComponent<Syringe>();
		syringe.AddComponent<MeshRenderer>();
		syringe.AddComponent<Rigidbody>();
		Collider sc = syringe.AddComponent<BoxCollider>();
		// OnTriggerStay is sent once a frame for 20 frames, as physics would while the collider
		// stays inside, before the prompt is read.
		for (int i = 0; i < 20; i++) { EngineLoop.Send(getter, "OnTriggerStay", sc); EngineLoop.Frame(); }
		Assert.Equal("(A)Pickup syringe", action.text);
		main._joypadA.onClicked = true;                       // (A)Pickup
		EngineLoop.Seconds(1f);
		Assert.Same(syringe, p.holdItem);
		Assert.True(syr.empty);
		EngineLoop.Send(getter, "OnTriggerExit", sc);         // in the hand, it has left the pickup trigger
		GameObject med = new GameObject("medicine");         // a sleeping liquid (medicine no 2) lying there
		Medicine sleeping = med.AddComponent<Medicine>();
		sleeping.no = 2; sleeping.name = "Sleeping liquid";
		med.AddComponent<Rigidbody>();
		Collider mc = med.AddComponent<BoxCollider>();
		for (int i = 0; i < 20; i++) { EngineLoop.Send(getter, "OnTriggerStay", mc); EngineLoop.Frame(); }
		Assert.Equal("(A)Suck Sleeping liquid", action.text);
		main._joypadA.onClicked = true;                       // (A)Suck it into the syringe
		EngineLoop.Frames(2);
		Assert.False(syr.empty);
		Assert.Equal(2, syr.no);
		Assert.True(med == null);
		Stay(60);                                             // step up to the student
		Assert.Equal("(X)Injection", action.text);
		float hp = a.hp;
		main._joypadX.onClicked = true;                       // (X)Injection
		Stay(1);
		Assert.True(p.freeze);
		// The needle's 5 lands on the body: 5 × 1.5 × 1.3 = 9.75 off her hp.
		Assert.Equal(hp - 5f * 1.5f * 1.3f, a.hp, 3);        // the needle in her body
		Assert.True(syr.empty);
		// At 60 frames a second this allows up to 8 s for the 5 s wait. The loop stops on the
		// first frame she sleeps.
		for (int f = 0; f < 8 * 60 && !a.sleep; f++) Stay(1);   // asleep 5 s after the shot
		Assert.True(a.sleep);
		Assert.False(a.isDead);
		Assert.False(a.PhysicsBody.isKinematic);              // limp: the rag doll
		Assert.Equal(-1, a.murderNo);
		Stay(30);
		Assert.Equal("ZZzzz", Said(a));
		// Half a second has run since she fell asleep, so the 180 s timer reads just under 180.
		Assert.InRange(a.sleepTimer, 179f, 180f);            // for 3 minutes
		Assert.Equal("(R)Drag (L)Info.\n#11 Yumie Koizumi", action.text);
		main._joypadR.onClicked = true;                       // (R)Drag her
		Stay(2);
		Assert.Equal(10, p.isDrag2);
		Assert.Equal("(A)Drop", action2.text);
		Stay(60);
		Assert.True(a.sleep);                                 // she sleeps on while carried
		main._joypadA.onClicked = true;                       // (A)Drop
		Stay(2);
		Assert.Equal(-1, p.isDrag2);
		Stay(60);
		Assert.True(a.sleep);                                 // and where she was dropped, from no height
		// With 1 s left, the 90 frames (1.5 s) that follow are enough for her to wake.
		a.sleepTimer = 1f;                                    // the 3 minutes cut short
		Stay(90);
		Assert.False(a.sleep);                                // she wakes
		Assert.Equal("I slept well.", Said(a));
		Assert.True(a.PhysicsBody.isKinematic);               // the animated model again
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}
}
