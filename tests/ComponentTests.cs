using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Yandere;

public class ComponentTests
{
	// The started game, loaded, in play (TopMenu "Start"); the Explosion prefab's placeholder tagged to count its clones.
	static Main Play()
	{
		Main main = Game.Start();
		while (!main.loadComplete) EngineLoop.Frame();
		GameObject.Find("/Canvas/TopMenu/Button1").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		EngineLoop.Frames(2);
		((GameObject)Resources.Load("Explosion")).tag = "Explosion";
		return main;
	}

	// No exception came from that component of the game.
	static void NoFault(string type)
	{
		Assert.DoesNotContain(EngineLoop.exceptions, e => e.ToString().Contains("Yandere." + type + "."));
	}

	static int Explosions() { return GameObject.FindGameObjectsWithTag("Explosion").Length; }

	// A new object with a collider, under a parent if given, at a position.
	static Collider Part(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.SetParent(parent, false);
		go.transform.position = pos;
		return go.AddComponent<BoxCollider>();
	}

	static T Place<T>(string name, Vector3 pos) where T : Component
	{
		return Part(name, pos).gameObject.AddComponent<T>();
	}

	[Fact]
	public void K1_ItemGetterSetsWhatThePlayerCanPickUp()
	{
		Play();
		Character p = Main.Characters[2];
		itemGetter g = Place<itemGetter>("itemGetter", p.transform.position);
		EngineLoop.Frame();
		Collider knife = Part("Knife", p.transform.position), cola = Part("Cola", p.transform.position);
		for (int i = 0; i < 15; i++) EngineLoop.Send(g.gameObject, "OnTriggerStay", knife);
		Assert.Equal(102, p.pickupItem);
		Assert.Same(knife.gameObject, p.pickupItemObj);
		EngineLoop.Send(g.gameObject, "OnTriggerExit", cola);
		Assert.Equal(102, p.pickupItem);
		EngineLoop.Send(g.gameObject, "OnTriggerExit", knife);
		Assert.Equal(-1, p.pickupItem);
		for (int i = 0; i < 15; i++) EngineLoop.Send(g.gameObject, "OnTriggerStay", cola);
		Assert.Equal(0, p.pickupItem);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K2_AttackHitsFromThrownThingsAndTheCart()
	{
		Play();
		Character naoko = Main.Characters[59];
		// a thrown rock fast enough hurts
		Rigidbody rock = Place<Rigidbody>("Rock", naoko.transform.position);
		rock.gameObject.AddComponent<attack>();
		EngineLoop.Frame();
		rock.velocity = new Vector3(0, 0, 6);
		naoko.timer3 = 0f;
		EngineLoop.Send(rock.gameObject, "OnTriggerEnter", Part("Spine", naoko.transform.position, naoko.transform));
		Assert.Equal(0f, naoko.hp);
		// a thrown thing sticks in the cart
		Rigidbody bat = Place<Rigidbody>("Bat", Vector3.zero);
		bat.gameObject.AddComponent<attack>();
		EngineLoop.Frame();
		Collider cart = Part("cart", Vector3.zero);
		EngineLoop.Send(bat.gameObject, "OnTriggerEnter", cart);
		Assert.Same(cart.transform, bat.transform.parent);
		Assert.True(bat.isKinematic);
		Assert.Empty(EngineLoop.exceptions);
	}

	static T Shot<T>(string name, Vector3 pos, int owner) where T : Component
	{
		T b = Place<T>(name, pos);
		EngineLoop.Frame();
		return b;
	}

	[Fact]
	public void K3_BulletsFlyAndHitCharactersBombsAndWalls()
	{
		Play();
		Character npc = Main.Characters[5], p = Main.Characters[2];
		Collider spine = Part("Spine", npc.transform.position, npc.transform);
		// the player's bullet hurts an NPC and is gone
		bullet b = Shot<bullet>("Bullet", npc.transform.position, 2);
		b.damage = 20f;
		npc.timer3 = 1f;
		EngineLoop.Send(b.gameObject, "OnTriggerEnter", spine);
		Assert.Equal(0.5f, npc.timer3);
		EngineLoop.Seconds(0.3f);
		Assert.True(b == null);
		// a bullet sets off a time bomb
		TimeBomb bomb = Place<TimeBomb>("TimeBomb", Vector3.zero);
		b = Shot<bullet>("Bullet", Vector3.zero, 2);
		EngineLoop.Send(b.gameObject, "OnTriggerEnter", bomb.GetComponent<Collider>());
		EngineLoop.Frame();
		Assert.True(bomb == null && b == null);
		Assert.Equal(1, Explosions());
		// a rocket flies along fw, passes its owner, explodes on a wall and sets off a mine
		Rocket r = Shot<Rocket>("Rocket", Vector3.zero, 2);
		r.fw = Vector3.forward; r.owner = 2;
		EngineLoop.Seconds(1f);
		Assert.InRange(r.transform.position.z, 17f, 19f);
		EngineLoop.Send(r.gameObject, "OnTriggerEnter", Part("Spine", p.transform.position, p.transform));
		Mime mine = Place<Mime>("Mine", Vector3.zero);
		EngineLoop.Send(r.gameObject, "OnTriggerEnter", mine.GetComponent<Collider>());
		EngineLoop.Frame();
		Assert.True(r == null && mine == null);
		// an NPC's shot hurts the player; a police shot stops at the shield
		NPCbullet nb = Shot<NPCbullet>("NPCBullet", p.transform.position, 5);
		nb.owner = 5;
		p.timer3 = 1f;
		EngineLoop.Send(nb.gameObject, "OnTriggerEnter", Part("Spine", p.transform.position, p.transform));
		Assert.Equal(0.5f, p.timer3);
		PoliceBullet pb = Shot<PoliceBullet>("PoliceBullet", p.transform.position, 61);
		pb.owner = 61;
		p.timer3 = 1f;
		EngineLoop.Send(pb.gameObject, "OnTriggerEnter", Part("shield", p.transform.position, p.transform));
		EngineLoop.Frame();
		Assert.True(pb == null);
		Assert.True(p.timer3 < 1f && p.timer3 > 0.5f);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K4_ArmedTimeBombAndMineExplode()
	{
		Play();
		TimeBomb bomb = Place<TimeBomb>("TimeBomb", Vector3.zero), idle = Place<TimeBomb>("BigTimeBomb", Vector3.zero);
		bomb.trigger = true;
		EngineLoop.Seconds(4f);
		Assert.True(bomb != null);
		EngineLoop.Seconds(1.5f);
		Assert.True(bomb == null && idle != null);
		Assert.Equal(1, Explosions());
		Character npc = Main.Characters[5];
		Collider spine = Part("Spine", npc.transform.position, npc.transform);
		Mime mine = Place<Mime>("Mine", npc.transform.position);
		mine.trigger = true;
		EngineLoop.Send(mine.gameObject, "OnTriggerEnter", spine);	// still safe
		EngineLoop.Frame();
		Assert.True(mine != null);
		EngineLoop.Frames(180);
		EngineLoop.Send(mine.gameObject, "OnTriggerEnter", spine);
		EngineLoop.Frame();
		Assert.True(mine == null);
		Assert.Equal(1, Explosions());	// the bomb's is gone after 2 s
		NoFault("TimeBomb");
		NoFault("Mime");
	}

	[Fact]
	public void K5_WireHooksAChairAndReelsItIn()
	{
		Play();
		Character p = Main.Characters[2];
		Vector3 hip = p.playerHipmaster.transform.position;
		Wire w = Place<Wire>("Wire", hip + Vector3.forward);
		w.MoveDirection = Vector3.forward;
		EngineLoop.Seconds(0.5f);
		Assert.InRange(Vector3.Distance(w.transform.position, hip), 8f, 9f);
		Collider chair = Part("chair", w.transform.position);
		Rigidbody rb = chair.gameObject.AddComponent<Rigidbody>();
		EngineLoop.Send(w.gameObject, "OnTriggerEnter", chair);
		Assert.Same(w.transform, chair.transform.parent);
		Assert.True(rb.isKinematic);
		EngineLoop.Seconds(1f);
		Assert.True(Vector3.Distance(w.transform.position, p.playerHipmaster.transform.position) < 2f);
		EngineLoop.Send(w.gameObject, "OnTriggerEnter", Part("Spine", p.transform.position, p.transform));
		EngineLoop.Frame();
		Assert.True(w == null);
		Assert.Null(chair.transform.parent);
		Assert.False(rb.isKinematic);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K6_BallKickedByThePlayer()
	{
		Play();
		Character p = Main.Characters[2];
		Rigidbody rb = Place<Rigidbody>("ball", p.transform.position);
		rb.gameObject.AddComponent<ball>();
		EngineLoop.Frame();
		GameObject foot = Part("RightFoot", p.transform.position, p.transform).gameObject;
		EngineLoop.Send(rb.gameObject, "OnCollisionEnter", new Collision(foot));
		Vector3 v = rb.velocity;
		Assert.Equal(4f, v.magnitude, 3);
		Assert.True(Vector3.Dot(v, p.transform.forward) > 0f && v.y > 0f);
		EngineLoop.Send(rb.gameObject, "OnCollisionEnter", new Collision(foot));	// not again within 0.4 s
		Assert.Equal(4f, rb.velocity.magnitude, 3);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K7_BusDrivesItsWaypointsAndStops()
	{
		Game.Start();
		Transform[] way = { new GameObject("w0").transform, new GameObject("w1").transform, new GameObject("w2").transform };
		way[1].position = new Vector3(0, 0, 20);
		way[2].position = new Vector3(20, 0, 20);
		bus b = new GameObject("bus").AddComponent<bus>();
		b.way = way;
		EngineLoop.Seconds(5f);
		Assert.True(Vector3.Distance(b.transform.position, way[1].position) < 0.5f);
		EngineLoop.Seconds(2f);
		Assert.True(Vector3.Distance(b.transform.position, way[1].position) < 0.5f);	// stops 5 s at the stop
		EngineLoop.Seconds(4f);
		Assert.True(b.transform.position.x > 1f);
		Assert.Empty(EngineLoop.exceptions);
	}
}
