/*
 * Component tests for single game behaviours. Most start the game with Play, or bare with
 * Game.Start, then build plain objects with Part and Place. They drive the components by hand:
 * frames or seconds pass through EngineLoop, and trigger or collision messages go to them through
 * EngineLoop.Send. Then they check the fields or objects the component should have changed.
 * Explosions counts the clones of the prefab that Play tags, and NoFault narrows the exception
 * check to one component where other parts of the running game may throw.
 */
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
		// Load follows Start on the same Main; the button press that follows needs the loaded menu
		// under /Canvas/TopMenu.
		Main main = Game.Start();
		Game.Load(main);
		GameObject.Find("/Canvas/TopMenu/Button1").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		// Two frames pass so the game leaves the menu and is in play before the caller adds its
		// objects.
		EngineLoop.Frames(2);
		((GameObject)Resources.Load("Explosion")).tag = "Explosion";
		return main;
	}

	// No exception came from that component of the game.
	static void NoFault(string type)
	{
		// Each logged exception's text is searched for the namespace and type followed by a dot,
		// so only faults raised inside that type's members fail the test; exceptions from
		// elsewhere are ignored here.
		Assert.DoesNotContain(EngineLoop.exceptions, e => e.ToString().Contains("Yandere." + type + "."));
	}

	static int Explosions() { return GameObject.FindGameObjectsWithTag("Explosion").Length; }

	// A new object with a collider, under a parent if given, at a position.
	static Collider Part(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set with worldPositionStays false, and the world position is written only
		// afterwards, so pos is always a world position whether or not a parent is given.
		if (parent) go.transform.SetParent(parent, false);
		go.transform.position = pos;
		return go.AddComponent<BoxCollider>();
	}

	static T Place<T>(string name, Vector3 pos) where T : Component
	{
		// Every placed component sits on an object that already has a BoxCollider from Part, so
		// trigger-based components have a collider to work with.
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
		// Fifteen stays in a row are sent; the assertions expect the pickup fields to be set after
		// this run of contacts, not after one.
		for (int i = 0; i < 15; i++) EngineLoop.Send(g.gameObject, "OnTriggerStay", knife);
		Assert.Equal(102, p.pickupItem);
		Assert.Same(knife.gameObject, p.pickupItemObj);
		// Leaving with a different collider than the one recorded must not clear the pickup value,
		// which stays 102.
		EngineLoop.Send(g.gameObject, "OnTriggerExit", cola);
		Assert.Equal(102, p.pickupItem);
		EngineLoop.Send(g.gameObject, "OnTriggerExit", knife);
		// Only the exit of the recorded object resets pickupItem to -1. A later run of stays with
		// the cola then sets it to 0, a different value than the knife's.
		Assert.Equal(-1, p.pickupItem);
		for (int i = 0; i < 15; i++) EngineLoop.Send(g.gameObject, "OnTriggerStay", cola);
		Assert.Equal(0, p.pickupItem);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K2_AttackHitsFromThrownThingsAndTheCart()
	{
		Play();
		Character student = Main.Characters[10];
		// a thrown rock fast enough hurts a student
		Rigidbody rock = Place<Rigidbody>("Rock", student.transform.position);
		rock.gameObject.AddComponent<attack>();
		EngineLoop.Frame();
		// The speed of 6 along z is set after the frame, so whatever the attack component does on
		// its first frame cannot overwrite it.
		rock.velocity = new Vector3(0, 0, 6);
		student.timer3 = 0f;
		EngineLoop.Send(rock.gameObject, "OnTriggerEnter", Part("Spine", student.transform.position, student.transform));
		// From one hit with timer3 at 0, the student's hp is expected to be exactly 0.
		Assert.Equal(0f, student.hp);
		// a thrown thing sticks in the cart
		Rigidbody bat = Place<Rigidbody>("Bat", Vector3.zero);
		bat.gameObject.AddComponent<attack>();
		EngineLoop.Frame();
		Collider cart = Part("cart", Vector3.zero);
		EngineLoop.Send(bat.gameObject, "OnTriggerEnter", cart);
		// Hitting the cart parents the thrown object to the cart and makes its body kinematic, so
		// it rides along instead of falling.
		Assert.Same(cart.transform, bat.transform.parent);
		Assert.True(bat.isKinematic);
		Assert.Empty(EngineLoop.exceptions);
	}

	static T Shot<T>(string name, Vector3 pos, int owner) where T : Component
	{
		// One frame passes before the projectile is returned, so the caller's field changes come
		// after the component's first frame.
		T b = Place<T>(name, pos);
		EngineLoop.Frame();
		return b;
	}

	[Fact]
	public void K3_BulletsFlyAndHitCharactersBombsAndWalls()
	{
		Play();
		Character npc = Main.Characters.Find(c => c.type == 45), p = Main.Characters[2];
		Collider spine = Part("Spine", npc.transform.position, npc.transform);
		// the player's bullet hurts an NPC, Sakura the police, and is gone
		bullet b = Shot<bullet>("Bullet", npc.transform.position, 2);
		b.damage = 20f;
		npc.timer3 = 1f;
		float hp = npc.hp;
		EngineLoop.Send(b.gameObject, "OnTriggerEnter", spine);
		// A hit drops timer3 from 1 to exactly 0.5; later checks use this value to tell a hit from
		// no hit.
		Assert.Equal(0.5f, npc.timer3);
		Assert.True(npc.hp < hp);
		EngineLoop.Seconds(0.3f);
		// The bullet is expected to destroy itself within 0.3 s of the hit; Unity's overloaded ==
		// makes a destroyed component compare equal to null.
		Assert.True(b == null);
		// a bullet sets off a time bomb
		TimeBomb bomb = Place<TimeBomb>("TimeBomb", Vector3.zero);
		b = Shot<bullet>("Bullet", Vector3.zero, 2);
		EngineLoop.Send(b.gameObject, "OnTriggerEnter", bomb.GetComponent<Collider>());
		EngineLoop.Frame();
		// One frame after the bullet touches the bomb, both are gone and exactly one explosion
		// clone exists.
		Assert.True(bomb == null && b == null);
		Assert.Equal(1, Explosions());
		// a rocket flies along fw, passes its owner, explodes on a wall and sets off a mine
		Rocket r = Shot<Rocket>("Rocket", Vector3.zero, 2);
		r.fw = Vector3.forward; r.owner = 2;
		EngineLoop.Seconds(1f);
		// After 1 s along fw the rocket is expected between 17 and 19 units out, so about 18 units
		// per second.
		Assert.InRange(r.transform.position.z, 17f, 19f);
		// The rocket touches its own owner's Spine; r is still used next, so this contact must not
		// destroy it.
		EngineLoop.Send(r.gameObject, "OnTriggerEnter", Part("Spine", p.transform.position, p.transform));
		Mime mine = Place<Mime>("Mine", Vector3.zero);
		EngineLoop.Send(r.gameObject, "OnTriggerEnter", mine.GetComponent<Collider>());
		EngineLoop.Frame();
		// Hitting the mine removes both the rocket and the mine one frame later.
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
		// Hitting the shield destroys the police bullet. timer3 ends strictly between 0.5 and 1,
		// so the player did not take the timer3 drop that a hit gives, yet the value still
		// changed.
		Assert.True(p.timer3 < 1f && p.timer3 > 0.5f);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K4_ArmedTimeBombAndMineExplode()
	{
		Play();
		// Only the first bomb is armed; the idle one must survive the whole wait, and the single
		// explosion must come from the armed bomb.
		TimeBomb bomb = Place<TimeBomb>("TimeBomb", Vector3.zero), idle = Place<TimeBomb>("BigTimeBomb", Vector3.zero);
		bomb.trigger = true;
		EngineLoop.Seconds(4f);
		// Still present after 4 s and gone by 5.5 s, so the armed fuse lies between those two
		// times.
		Assert.True(bomb != null);
		EngineLoop.Seconds(1.5f);
		Assert.True(bomb == null && idle != null);
		Assert.Equal(1, Explosions());
		Character npc = Main.Characters[5];
		Collider spine = Part("Spine", npc.transform.position, npc.transform);
		Mime mine = Place<Mime>("Mine", npc.transform.position);
		mine.trigger = true;
		// Armed but touched at once, the mine does not go off yet. After 180 more frames the same
		// touch sets it off.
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
		// After 0.5 s the wire is 8 to 9 units from the hip, starting 1 unit out, so its speed is
		// about 14 to 16 units per second.
		Assert.InRange(Vector3.Distance(w.transform.position, hip), 8f, 9f);
		Collider chair = Part("chair", w.transform.position);
		Rigidbody rb = chair.gameObject.AddComponent<Rigidbody>();
		EngineLoop.Send(w.gameObject, "OnTriggerEnter", chair);
		Assert.Same(w.transform, chair.transform.parent);
		// A hooked rigidbody is parented to the wire and turned kinematic. Both are undone, and
		// the wire is destroyed, when the wire reaches the player's Spine.
		Assert.True(rb.isKinematic);
		EngineLoop.Seconds(1f);
		// Within 1 s of hooking, the wire has come back to within 2 units of the player's hip.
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
		// A Collision built from the foot object stands in for the physics contact; the kick is
		// expected to give the ball a speed of exactly 4 (to 3 places).
		EngineLoop.Send(rb.gameObject, "OnCollisionEnter", new Collision(foot));
		Vector3 v = rb.velocity;
		Assert.Equal(4f, v.magnitude, 3);
		// The kick must point along the player's facing and upward.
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
		// The bus starts at the origin, where w0 is, so the first leg is 20 units along z and the
		// second 20 along x.
		way[1].position = new Vector3(0, 0, 20);
		way[2].position = new Vector3(20, 0, 20);
		bus b = new GameObject("bus").AddComponent<bus>();
		b.way = way;
		EngineLoop.Seconds(5f);
		Assert.True(Vector3.Distance(b.transform.position, way[1].position) < 0.5f);
		EngineLoop.Seconds(2f);
		// It is still at w1 two seconds after arriving, 7 s in. By 11 s it has left and moved more
		// than 1 unit toward w2 along x.
		Assert.True(Vector3.Distance(b.transform.position, way[1].position) < 0.5f);	// stops 5 s at the stop
		EngineLoop.Seconds(4f);
		Assert.True(b.transform.position.x > 1f);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K8_StrayCatHidesWhenOffAndFollowsThePlayer()
	{
		Play();
		GameObject cat = new GameObject("cat");
		cat.AddComponent<Animator>(); cat.AddComponent<NavMeshAgent>(); cat.AddComponent<AudioSource>();
		SkinnedMeshRenderer mesh = Part("cu_cat_mesh", Vector3.zero, cat.transform).gameObject.AddComponent<SkinnedMeshRenderer>();
		Transform player = Main.CharacterObjects[2].transform;
		// The cat starts 10 units from the player; the final check needs it under 9, so it must
		// have closed in.
		cat.transform.position = player.position + new Vector3(10f, 0f, 0f);
		StrayCat sc = cat.AddComponent<StrayCat>();
		EngineLoop.Frames(2);
		Assert.False(mesh.enabled);	// the cat setting is off at first
		// Button31 in the setup menu switches the cat setting on; within 3 s the cat's mesh is
		// shown and its goal is the player.
		GameObject.Find("/Canvas").transform.Find("SetupMenu/Button31").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		EngineLoop.Seconds(3f);
		Assert.True(mesh.enabled);
		Assert.Same(player.gameObject, sc.goal);
		Assert.True(Vector3.Distance(cat.transform.position, player.position) < 9f);
		NoFault("StrayCat");
	}

	[Fact]
	public void K9_ScheduledDeskShowsItsThingsInLessons()
	{
		Main main = Play();
		Transform player = Main.CharacterObjects[2].transform;
		Vector3 seat = new Vector3(30f, 0f, 30f);
		player.position = seat;
		// The player and the player's chair are put on the desk's spot, so the desk sees its seat
		// taken.
		Main.studentChair[2].transform.position = seat;
		GameObject book = new GameObject("book");
		ScheduledDesk desk = Place<ScheduledDesk>("desk", seat);
		desk.linkedPropPrimary = book;
		EngineLoop.Frame();
		Assert.False(book.activeSelf);
		main.datetime = 28800f;	// 8:00, the first lesson
		Character c = Main.Characters[2];
		// taikuNo is set again before each of the 150 frames, so the value holds for the whole run
		// whatever the game writes in between.
		for (int i = 0; i < 150; i++) { c.taikuNo = 0; EngineLoop.Frame(); }	// seated, lesson in class
		Assert.True(book.activeSelf);
		for (int i = 0; i < 150; i++) { c.taikuNo = 2; EngineLoop.Frame(); }	// the class is out for PE
		Assert.False(book.activeSelf);
		for (int i = 0; i < 150; i++) { c.taikuNo = 0; EngineLoop.Frame(); }
		Assert.True(book.activeSelf);
		// The player moved 3 units off the seat hides the prop within 2.5 s, even in a lesson.
		player.position = seat + new Vector3(3f, 0f, 0f);
		EngineLoop.Seconds(2.5f);
		Assert.False(book.activeSelf);
		NoFault("ScheduledDesk");
	}

	[Fact]
	public void K10_IncineratorBurnsWhatIsInside()
	{
		Main main = Play();
		incinerator inc = main.incinerator;
		Vector3 at = inc.central.transform.position;
		Character alive = Main.Characters[5], dead = Main.Characters[6];
		GameObject bag = alive.myBag;
		bag.transform.position = at;
		dead.noBloodkill(Vector3.forward, 1f, 0f);
		// After the door command, the bag at the centre burns within 1.2 s. A living character
		// moved in at 0.9 s is dead by then. The body of the earlier kill is not yet marked as
		// exited.
		inc.DoorCommand = 3;
		EngineLoop.Seconds(0.9f);
		alive.transform.position = at;
		EngineLoop.Seconds(0.3f);
		Assert.True(bag == null && alive.myBag == null);
		Assert.True(alive.isDead);
		Assert.False(dead.isExit);
		EngineLoop.Seconds(28f);
		// After 28 more seconds, the dead character is moved in; 2 s later the incinerator is back
		// in state 0 and that body has exited.
		dead.transform.position = at;
		EngineLoop.Seconds(2f);
		Assert.Equal(0, inc.state);
		Assert.True(dead.isExit);
		NoFault("incinerator");
	}

	[Fact]
	public void K11_FishSwimUnderWater()
	{
		Play();
		// One fish starts 1 unit below zero and one at zero height. Only the underwater one is
		// expected to turn kinematic and move more than 1 unit, while the dry one must not move at
		// all.
		Rigidbody fish = Place<Rigidbody>("fish", new Vector3(0f, -1f, 0f)), dry = Place<Rigidbody>("fish", Vector3.zero);
		FishWander f = fish.gameObject.AddComponent<FishWander>();
		dry.gameObject.AddComponent<FishWander>();
		EngineLoop.Seconds(2f);
		Assert.True(fish.isKinematic);
		Assert.True(Vector3.Distance(fish.transform.position, new Vector3(0f, -1f, 0f)) > 1f);
		Assert.Equal(Vector3.zero, dry.transform.position);
		NoFault("FishWander");
	}

	[Fact]
	public void K12_GetAttackedKnockedBackByVespaAndJeep()
	{
		Game.Start();
		Rigidbody rb = Place<Rigidbody>("npc", Vector3.zero);
		rb.gameObject.AddComponent<getAttacked>();
		EngineLoop.Frame();
		EngineLoop.Send(rb.gameObject, "OnTriggerEnter", Part("Vespa", new Vector3(-1f, 0f, 0f)));
		// A Vespa at x = -1 pushes the body away from it along +x at 150. A Jeep at z = +1 then
		// sets the z velocity to -200, away from the Jeep.
		Assert.Equal(150f, rb.velocity.x, 3);
		EngineLoop.Send(rb.gameObject, "OnTriggerEnter", Part("Jeep", new Vector3(0f, 0f, 1f)));
		Assert.Equal(-200f, rb.velocity.z, 3);
		EngineLoop.Send(rb.gameObject, "OnTriggerEnter", Part("Bicycle", new Vector3(0f, 0f, 1f)));
		// A Bicycle contact leaves the velocity as it was.
		Assert.Equal(-200f, rb.velocity.z, 3);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K13_PointTextRisesAndGoes()
	{
		Game.Start();
		TextMesh tm = new GameObject("point").AddComponent<TextMesh>();
		point pt = tm.gameObject.AddComponent<point>();
		pt.text = "Killed"; pt.col = Color.red;
		EngineLoop.Frame();
		Assert.Equal("Killed", tm.text);
		Assert.Equal(Color.red, tm.color);
		float y = tm.transform.position.y;
		EngineLoop.Seconds(2f);
		// Over 2 s the text rises 0.3 (about 0.15 per second, checked to one decimal), and it is
		// destroyed before 3.5 s.
		Assert.Equal(y + 0.3f, tm.transform.position.y, 1);
		EngineLoop.Seconds(1.5f);
		Assert.True(pt == null);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K14_NavtestShowsThePathOnButton0()
	{
		Game.Start();
		GameObject.Find("/GOAL").transform.position = new Vector3(10f, 0f, 0f);
		GameObject nav = new GameObject("nav");
		nav.AddComponent<LineRenderer>(); nav.AddComponent<NavMeshAgent>();
		navtest t = nav.AddComponent<navtest>();
		EngineLoop.Frame();
		Assert.Equal(0, t.length);
		// The button is held for one frame only; Input.down is cleared right after so later frames
		// see no press.
		Input.down.Add("joystick button 0");
		EngineLoop.Frame();
		Input.down.Clear();
		// The path has two corners: NAV1 at the agent's start (the origin) and NAV2 at GOAL's
		// position.
		Assert.Equal(2, t.length);
		Assert.Equal(Vector3.zero, GameObject.Find("/NAV1").transform.position);
		Assert.Equal(new Vector3(10f, 0f, 0f), GameObject.Find("/NAV2").transform.position);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K15_AtlasPacksTexturesAndRemapsUVs()
	{
		Game.Start();
		atlas a = new GameObject("atlas").AddComponent<atlas>();
		a.FaceTex = new Texture2D(1, 1); a.HairTex = new Texture2D(1, 1); a.SkinTex = new Texture2D(1, 1); a.ClothTex = new Texture2D(1, 1);
		a.AtlasMaterial = new Material();
		SkinnedMeshRenderer[] m = new SkinnedMeshRenderer[4];
		for (int i = 0; i < 4; i++) {
			m[i] = new GameObject("mesh" + i).AddComponent<SkinnedMeshRenderer>();
			m[i].sharedMesh = new Mesh();
			m[i].sharedMesh.SetUVs(0, new List<Vector2> { new Vector2(0f, 0f), new Vector2(1f, 1f) });
		}
		a.FaceMeshs = new[] { m[0] }; a.HairMeshs = new[] { m[1] }; a.SkinMeshs = new[] { m[2] }; a.ClothMeshs = new[] { m[3] };
		EngineLoop.Seconds(2f);
		// The atlas is not applied at 2 s but is by 3.5 s, so the packing step runs between those
		// times.
		Assert.Null(a.AtlasMaterial.mainTexture);
		EngineLoop.Seconds(1.5f);
		Assert.Same(a.AtlasTex, a.AtlasMaterial.mainTexture);
		int[] rect = { 0, 1, 2, 2 };	// the cloth takes the skin's rect
		for (int i = 0; i < 4; i++) {
			List<Vector2> uv = new List<Vector2>();
			m[i].sharedMesh.GetUVs(0, uv);
			Rect r = a.Rects[rect[i]];
			// Each UV is remapped into its rect as r.position + uv × r.size. With UVs (0,0) and
			// (1,1), the results are the rect's two corners.
			Assert.Equal(new Vector2(r.x, r.y), uv[0]);
			Assert.Equal(new Vector2(r.x + r.width, r.y + r.height), uv[1]);
		}
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void K16_BikeTearSpinsWheelAndPedals()
	{
		Game.Start();
		GameObject bike = new GameObject("bicycle");
		Transform wheel = Part("Cylinder098", Vector3.zero, bike.transform).transform;
		Transform pedal = Part("PedalPivot", Vector3.zero, bike.transform).transform;
		Transform handle = Part("HandleSet", Vector3.zero, bike.transform).transform;
		bike.AddComponent<bikeTear>();
		EngineLoop.Seconds(1f);
		// After 1 s the wheel has turned about its local z and the pedal pivot matches it to 3
		// places, while the handle set stays at 0.
		Assert.True(wheel.localEulerAngles.z > 0f);
		Assert.Equal(wheel.localEulerAngles.z, pedal.localEulerAngles.z, 3);
		Assert.Equal(0f, handle.localEulerAngles.z);
		Assert.Empty(EngineLoop.exceptions);
	}
}
