using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public partial class ConflictTests
{
	// c held in place with the zombie z pinned d metres ahead of it, frame by frame until done.
	static void Ahead(Character c, Character z, float d, Func<bool> done, int frames)
	{
		// Both are pinned again each frame because the game moves them. The loop ends when done()
		// holds or after the given number of frames.
		Vector3 at = c.transform.position;
		for (int f = 0; f < frames && !done(); f++) {
			c.transform.position = at;
			z.transform.position = at + c.transform.forward * d;
			EngineLoop.Frames(1);
		}
	}

	[Fact]
	public void C9_ArmedStudentsAndRestore()
	{
		Main main = Started();
		// Characters 10 and 11 are the indices that targetNo and the bullet's owner report below.
		Character p = Main.Characters[2], v = Main.Characters[10], z = Main.Characters[11];
		Text action = GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>();
		Text message = GameObject.Find("/Canvas/Game/Message").GetComponent<Text>();
		p.transform.position = new Vector3(60, 0, 0);        // away from the crowd at the origin
		GameObject gun = new GameObject("Pistol");
		new GameObject("gunFire").transform.SetParent(gun.transform, false);
		weapon w = gun.AddComponent<weapon>();
		w.bullets = 6;
		gun.AddComponent<Rigidbody>();
		Talk(main, p, v);
		p.holdItem = gun;                                      // a pistol in hand (item 108, as itemGetter numbers it)
		p.isItemHave = 108;
		EngineLoop.Frames(1);
		Assert.Contains("(A)Give Pistol", action.text);
		main._joypadA.onClicked = true;                        // (A)Give Pistol to the classmate
		EngineLoop.Frames(2);
		Assert.Same(gun, v.holdItem);
		Assert.Equal(108, v.isItemHave);
		Assert.Equal(6, v.reload);                             // her rounds: the pistol's bullets
		Assert.Null(p.holdItem);
		z.type = 51;                                           // a zombie student, 7 m ahead of her
		z.hp = 100;
		// The loop runs until the first round is spent, for at most 600 frames.
		Ahead(v, z, 7, () => w.bullets < 6, 600);
		Assert.Equal(22, z.state);                             // the zombie walks (Zombie())
		Assert.Equal(28, v.state);                             // she attacks it (stateAttack)
		Assert.Equal(11, v.targetNo);
		Assert.Equal(5, w.bullets);                            // and fires (NPCfire)
		Assert.Equal(5, v.reload);
		GameObject bullet = GameObject.Find("NPCBullet");
		Assert.Equal(10, bullet.GetComponent<NPCbullet>().owner);
		EngineLoop.Send(bullet, "OnTriggerEnter", Part(z, "Head"));   // the bullet hits its head
		Assert.Equal(100 - 52f, z.hp, 3);                      // 20 x 1.3 x 2
		// One head shot leaves 48 hp, so a second shot is needed.
		Assert.False(z.isDead);
		Ahead(v, z, 7, () => w.bullets < 5, 600);             // the next shot
		Assert.Equal(4, v.reload);
		EngineLoop.Frames(15);                                 // the old bullet gone (0.2 s)
		EngineLoop.Send(GameObject.Find("NPCBullet"), "OnTriggerEnter", Part(z, "Head"));
		Assert.True(z.isDead);                                 // killed by the student
		Assert.Equal(1, main.Missions.locked[10]);             // mission: a classmate killed a zombie
		// She gets up to ten seconds to leave the attack state now that no zombie is left.
		for (int t = 0; t < 10 && v.state == 28; t++) EngineLoop.Seconds(1f);
		Assert.NotEqual(28, v.state);                          // no zombie left: back to her day
		Character u = Main.Characters[14], q = Main.Characters[15];
		GameObject rifle = new GameObject("M4_Rifle");
		new GameObject("gunFire").transform.SetParent(rifle.transform, false);
		weapon rw = rifle.AddComponent<weapon>();
		rw.bullets = 30;
		rifle.AddComponent<Rigidbody>();
		Talk(main, p, u);
		p.holdItem = rifle;                                    // a rifle this time (item 107)
		p.isItemHave = 107;
		EngineLoop.Frames(1);
		main._joypadA.onClicked = true;                        // (A)Give M4_Rifle
		EngineLoop.Frames(2);
		Assert.Same(rifle, u.holdItem);
		Assert.Equal(30, u.reload);
		q.type = 51;                                           // a zombie in front of him or her
		Ahead(u, q, 7, () => rw.bullets < 30, 600);
		Assert.Equal(28, u.state);                             // goes for it and fires
		Assert.Equal(15, u.targetNo);
		Assert.Equal(29, u.reload);
		Assert.Equal(14, GameObject.Find("NPCBullet").GetComponent<NPCbullet>().owner);
		q.transform.position = new Vector3(0, 0, 300);        // (that zombie sent far off, out of everyone's way)
		GameObject getter = new GameObject("itemGetter");     // the player's pickup trigger picks up a cauldron
		getter.transform.SetParent(p.transform, false);
		getter.AddComponent<itemGetter>();
		GameObject cauldron = new GameObject("Cauldron");
		cauldron.AddComponent<Rigidbody>();
		Collider cc = cauldron.AddComponent<BoxCollider>();
		// Twenty frames of the pickup trigger make the cauldron the item (A) picks up.
		for (int i = 0; i < 20; i++) { EngineLoop.Send(getter, "OnTriggerStay", cc); EngineLoop.Frame(); }
		main._joypadA.onClicked = true;                        // (A)Pickup
		EngineLoop.Seconds(1f);
		Assert.Same(cauldron, p.holdItem);
		Assert.Equal(11, p.isItemHave);                        // item 11, the cauldron
		Assert.Equal("You can restore the zombie classmates to humans", message.text);
		EngineLoop.Send(getter, "OnTriggerExit", cc);          // in the hand, it has left the pickup trigger
		Character y = Main.Characters[12];
		y.type = 51;                                           // another zombie student steps up
		// The zombie is held 0.5 m in front of the player for 60 frames, so the action text offers
		// Restore.
		for (int f = 0; f < 60; f++) {
			y.transform.position = p.transform.position + p.transform.forward * 0.5f;
			EngineLoop.Frames(1);
		}
		Assert.Equal(22, y.state);
		Assert.Equal("(A)Restore for human from zombie", action.text);
		main._joypadA.onClicked = true;                        // (A)Restore
		EngineLoop.Frames(1);
		Assert.Equal(0, y.type);                               // RestoreZombie: a student again
		Assert.Equal(2, y.talkingNo);                          // and the same (A) talks to her
		Assert.Equal(-1, p.isItemHave);                        // the cauldron used up
		// Unity's == reports a destroyed object as null even though the reference is kept, which
		// Assert.Null would not detect.
		Assert.True(cauldron == null);
		Assert.Equal(1, main.Missions.locked[11]);             // mission: a zombie classmate made human
		Assert.StartsWith("#13 ", message.text);               // "#13 <name> restored"
		Assert.EndsWith(" restored", message.text);
		Character naoko = Main.Characters.Find(c => c.type == 47), x = Main.Characters[13];
		naoko.transform.position = new Vector3(-60, 0, 0);   // the maid, away from the crowd
		x.type = 51;                                           // a zombie student 7 m ahead of her
		// She gets 600 frames to go for the zombie, then up to 1800 for the restore to finish.
		Ahead(naoko, x, 7, () => naoko.state == 28, 600);
		Assert.Equal(28, naoko.state);                         // she goes for it
		Assert.Equal(13, naoko.targetNo);
		Ahead(naoko, x, 7, () => x.type != 51, 1800);         // the heart injection (stateHeartAttack2)
		Assert.Equal(0, x.type);                               // RestoreZombie by Naoko
		Assert.Equal(0, x.state);
		Assert.False(x.isDead);
		Assert.StartsWith("#14 ", message.text);               // "#14 <name> restored"
		Assert.EndsWith(" restored", message.text);
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C9_SchoolZombieState36BitesAStudent()
	{
		Main main = Started();
		main.noZombie = false;                                 // zombies on again, 8 an hour
		Main.ZombieSpawn = 8;
		int count = Main.Characters.Count;
		Transform canvas = GameObject.Find("/Canvas").transform;
		UnityEngine.Random.InitState(1);                       // the spawn's draws repeat: one of them a zombie girl
		foreach (string b in new[] { "Game/Button10", "Move/Button49", "Game/Button10" }) {   // move menu: (-1 hour)
			canvas.Find(b).GetComponent<Button>().onClick.Invoke();
			EngineLoop.Frames(2);
		}
		EngineLoop.Seconds(1f);                                // the hour changed: the hourly spawn (no bell at 06:00)
		// ZombieSpawn is set back to 1 right after the spawn, because it is static.
		Main.ZombieSpawn = 1;
		Assert.Equal(count + 5, Main.Characters.Count);       // capped at day x 3 + 5 = 5 on day 0
		Character g = Main.Characters.Find(c => c.type == 54);   // a zombie girl (spawn(54), 3 in 10)
		Assert.Equal(36, g.state);                             // she walks the school as state 36 (stateZombie2)
		Character h = Main.Characters[10];
		Vector3 at = new Vector3(-60, 0, 0);                  // a student alone with her, 6 m ahead of her
		g.transform.position = at + Vector3.forward * 6;
		// She faces back toward h. At (-60, 0, 6) facing -z, h at (-60, 0, 0) is 6 m ahead of her.
		g.transform.forward = -Vector3.forward;
		bool chased = false, eaten = false;
		// The loop ends as soon as h is no longer type 0, or after 1200 frames. chased and eaten
		// are ORed in because each holds only for some frames.
		for (int f = 0; f < 1200 && h.type == 0; f++) {
			// h is held in place, so the chase ends where h stands.
			h.transform.position = at;
			EngineLoop.Frames(1);
			chased |= g.goalNo == 10 && g.speed == 2.5f;       // she runs at her (2.5)
			eaten |= h.isDead;                                 // bitten and eaten (ZombieAttack)
		}
		Assert.True(chased);
		Assert.True(eaten);
		Assert.Equal(51, h.type);                              // and risen as a zombie student (makeZombie)
		Assert.False(h.isDead);
		Assert.Equal(22, h.state);
		Assert.Equal(36, g.state);
		Dump();
		Assert.Empty(EngineLoop.exceptions);
	}
}
