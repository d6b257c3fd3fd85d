using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;
using Yandere;

public class PlayerTests
{
	readonly ITestOutputHelper log;
	public PlayerTests(ITestOutputHelper log) { this.log = log; }

	// The started game after the top menu's new-game button (Button12: without zombies), the player moved away
	// from the placeholders that all stand at the origin.
	static Main NewGame(out Character p, string button = "Button1")
	{
		Main main = Game.Start();
		Game.Load(main);
		GameObject.Find("/Canvas/TopMenu/" + button).GetComponent<Button>().onClick.Invoke();
		EngineLoop.Frames(2);
		// Index 2 is the player throughout; reputation[2] and the CharNo != 2 filters below rely
		// on it.
		p = Main.Characters[2];
		p.transform.position = new Vector3(300f, 0f, 300f);
		EngineLoop.Frames(1);
		return main;
	}

	// An item of that name lying at the pickup trigger, and the trigger touching it for a while.
	static Collider Near(GameObject getter, string name)
	{
		GameObject item = new GameObject(name);
		item.transform.position = getter.transform.position;
		item.AddComponent<Rigidbody>();
		return item.AddComponent<BoxCollider>();
	}

	static void Touch(GameObject getter, Collider item)
	{
		// Twenty frames of OnTriggerStay, each followed by a frame, so the pickup target and its
		// prompt are set.
		for (int i = 0; i < 20; i++) { EngineLoop.Send(getter, "OnTriggerStay", item); EngineLoop.Frame(); }
	}

	/// <summary>
	/// Three frames pass after the press; the asserts after each Click expect the action and its
	/// new prompt to be in place by then.
	/// </summary>
	static void Click(Joypad pad) { pad.onClicked = true; EngineLoop.Frames(1); EngineLoop.Frames(2); }

	// Puts a scene object (with the named parts its code looks up) where the player stands.
	static GameObject Beside(Character p, string path, params string[] parts)
	{
		GameObject go = GameObject.Find(path);
		foreach (string part in parts) GameObject.Find(path + "/" + part);
		go.transform.position = p.transform.position;
		return go;
	}

	static string Action() { return GameObject.Find("/Canvas/Game/ActionText (1)").GetComponent<Text>().text; }
	static string Talk(Character c) { return c.transform.Find("characterUI/FukidasiText").GetComponent<TextMesh>().text; }
	static string Action2() { return GameObject.Find("/Canvas/Game/ActionText (2)").GetComponent<Text>().text; }

	// No fault but the known one outside the player's code: a frozen NPC of type 54 (no reputation table)
	// calls sendEval0 from its own Update (left to the NPC jobs).
	void Clean()
	{
		// At most five exceptions are logged before the assert fails.
		foreach (var e in EngineLoop.exceptions.Take(5)) log.WriteLine(e.ToString());
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C5_MovementAndVehicles()
	{
		Main main = NewGame(out Character p);
		// walking: the stick forward moves the player forward, on the ground
		Vector3 start = p.transform.position;
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Seconds(3f);
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.True(p.transform.position.z - start.z > 2f);
		Assert.Equal(0f, p.transform.position.y);
		Assert.False(Main.isGameOver);
		// crouching (B), then B three times more stands up again
		Click(main._joypadB);
		Assert.True(p.isCrouch && p.anim.GetBool("Crouch"));
		// The controller is 0.15 high crouching and 1.2 standing.
		Assert.Equal(0.15f, p.controller.height);
		Click(main._joypadB); Click(main._joypadB); Click(main._joypadB);
		Assert.False(p.isCrouch);
		Assert.Equal(1.2f, p.controller.height);
		// flying: R held rises, released sinks
		float y = p.transform.position.y;
		main._joypadR.onDown = true;
		EngineLoop.Frames(30);
		main._joypadR.onDown = false;
		float top = p.transform.position.y;
		Assert.True(p.isJump && top - y > 1f);
		EngineLoop.Frames(30);
		Assert.True(p.transform.position.y < top);
		// Back on the ground after flying, so the Jeep and later rides start at y = 0.
		p.transform.position = new Vector3(300f, 0f, 300f);
		// the Jeep: A rides it, the stick drives it, A gets off where it stands
		GameObject jeep = Beside(p, "/Mobiles/Jeep", "wheel_F_L_LOD2", "wheel_F_R_LOD2", "wheel_B_L_LOD2", "wheel_B_R_LOD2", "RightGrip", "LeftGrip", "gravity", "BikeLookAt", "RightFoot", "LeftFoot");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Ride Jeep", Action());
		Click(main._joypadA);
		Assert.True(p.isMobile);
		Assert.Equal(3, p.mobileNo);
		Assert.Same(jeep.transform, p.transform.parent);
		start = jeep.transform.position;
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Frames(60);
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.True(Vector3.Distance(start, jeep.transform.position) > 1f);
		Click(main._joypadA);
		Assert.False(p.isMobile);
		Assert.Null(p.transform.parent);
		Assert.True(Vector3.Distance(p.transform.position, jeep.transform.position) < 0.5f);
		// the lift: A at its start carries the player to its goal
		jeep.transform.position = new Vector3(-300f, 0f, 0f);
		p.transform.position = new Vector3(300f, 0f, 300f);
		Beside(p, "/liftStart");
		GameObject.Find("/liftGoal").transform.position = new Vector3(300f, 30f, 340f);
		EngineLoop.Frames(1);
		Assert.Equal("(A)ride lift", Action());
		Click(main._joypadA);
		Assert.True(p.freeze);
		// Up to 2000 frames for the lift ride; freeze lasts while it carries the player.
		for (int i = 0; i < 2000 && p.freeze; i++) EngineLoop.Frame();
		Assert.False(p.freeze);
		Assert.True(Vector3.Distance(p.transform.position, new Vector3(300f, 30f, 340f)) < 0.5f);
		// the helicopter: A rides it, R held climbs, B changes its weapon, A gets off
		main.liftStart.transform.position = new Vector3(-300f, 0f, 30f);
		p.transform.position = new Vector3(300f, 0f, 300f);
		GameObject heli = Beside(p, "/Mobiles/Heli", "RightGrip", "LeftGrip", "gravity", "BikeLookAt", "RightFoot", "LeftFoot", "Special_Forces_Helicopter_mainrotor8", "Special_Forces_Helicopter_backrotor8", "gunFire");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Ride Heli", Action());
		Click(main._joypadA);
		Assert.True(p.isMobile);
		Assert.Equal(4, p.mobileNo);
		Assert.Equal("(A)Get Off (B)Gun", Action2());
		main._joypadR.onDown = true;
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Frames(30);
		main._joypadR.onDown = false;
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.True(heli.transform.position.y > 2f);
		Click(main._joypadB);
		Assert.Equal("(A)Get Off (B)Rocket", Action2());
		Click(main._joypadA);
		Assert.False(p.isMobile);
		Assert.Null(p.transform.parent);
		heli.transform.position = new Vector3(-300f, 0f, 60f);
		// the yacht: it keeps to the sea (z below -210, at water height), and A gets off above its deck
		GameObject yacht = Beside(p, "/Mobiles/yacht", "RightGrip", "LeftGrip", "gravity", "BikeLookAt", "RightFoot", "LeftFoot");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Ride yacht", Action());
		Click(main._joypadA);
		Assert.Equal(2, p.mobileNo);
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Frames(30);
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.True(yacht.transform.position.z < -210f);
		// -0.514 is the yacht's height on the water, compared to three decimals.
		Assert.Equal(-0.514f, yacht.transform.position.y, 3);
		Click(main._joypadA);
		Assert.False(p.isMobile);
		// Getting off puts the player 1.5 above the yacht's origin.
		Assert.True(Vector3.Distance(yacht.transform.position + Vector3.up * 1.5f, p.transform.position) < 0.2f);
		yacht.transform.position = new Vector3(-300f, 0f, 75f);
		// the bus: A at the stop boards it, A gets off beside it
		p.transform.position = new Vector3(300f, 0f, 300f);
		GameObject stop = Beside(p, "/WayPoint/busStop");
		GameObject bus = GameObject.Find("/bus");
		bus.transform.position = new Vector3(250f, 0f, 250f);
		EngineLoop.Frames(1);
		Assert.Equal("(A)Take the Bus", Action());
		Click(main._joypadA);
		Assert.Same(GameObject.Find("/bus/seat").transform, p.transform.parent);
		Assert.Equal("(A)Get off bus", Action2());
		// The stop is moved away first, so its boarding prompt is gone before the next A.
		stop.transform.position = new Vector3(-300f, 0f, 90f);
		Click(main._joypadA);
		Assert.Null(p.transform.parent);
		// Getting off puts the player 2 units to the bus's right.
		Assert.True(Vector3.Distance(bus.transform.position + bus.transform.right * 2f, p.transform.position) < 0.5f);
		// the ski board: A rides it, the stick pushes it along, A gets off
		GameObject getter = new GameObject("itemGetter");
		getter.transform.SetParent(p.transform, false);
		getter.AddComponent<itemGetter>();
		Collider ski = Near(getter, "Ski");
		GameObject.Find("/bus").transform.position = new Vector3(-300f, 0f, 120f);
		new GameObject("SkiTrail").AddComponent<TrailRenderer>().transform.SetParent(ski.transform, false);
		Touch(getter, ski);
		Assert.Equal("Board\n(A)Ride (B)Pickup", Action());
		Click(main._joypadA);
		Assert.True(p.isSki);
		Assert.Same(ski.transform, p.transform.parent);
		Vector3 from = ski.transform.position;
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Frames(30);
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.True(Vector3.Distance(from, ski.transform.position) > 0.5f);
		Click(main._joypadA);
		Assert.False(p.isSki);
		Assert.Null(p.transform.parent);
		// straddling: A on a crouching NPC in front: refused by one who dislikes the player; else the player sits
		// on her, the stick rides her along, A gets off
		ski.transform.position = new Vector3(-300f, 0f, 150f);
		// Without the exit the ski board stays the pickup target, and the next A would ride it
		// instead of straddling.
		EngineLoop.Send(getter, "OnTriggerExit", ski);
		// The first living, present type 0 NPC other than the player.
		Character mount = Main.Characters.Find(c => c.type == 0 && c.CharNo != 2 && !c.isDead && !c.isExit);
		mount.transform.position = p.transform.position + p.transform.forward * 0.5f;
		mount.anim.CrossFade("CrouchIdle", 0f);
		// At -10 the NPC refuses the first A; at 10 the second A is accepted.
		mount.reputation[2] = -10f;
		// Up to 60 frames for the straddle prompt to appear.
		for (int i = 0; i < 60 && !Action().StartsWith("(A)Straddle"); i++) EngineLoop.Frame();
		// The prompt numbers NPCs from 1, so CharNo 5 shows as "#6 ".
		Assert.StartsWith("(A)Straddle\n#" + (mount.CharNo + 1) + " ", Action());
		Click(main._joypadA);
		Assert.Equal(-1, p.isStraddle);
		mount.reputation[2] = 10f;
		Click(main._joypadA);
		Assert.Equal(mount.CharNo, p.isStraddle);
		Assert.Same(p.playerHipmaster.transform, mount.transform.parent);
		Assert.Equal("(A)Get off", Action2());
		start = p.transform.position;
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Frames(30);
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.True(Vector3.Distance(start, p.transform.position) > 1f);
		Click(main._joypadA);
		Assert.Equal(-1, p.isStraddle);
		Assert.Null(mount.transform.parent);
		Assert.False(mount.wait);
		// straddling her in deep water, the player drowns: she is let go
		mount.transform.position = p.transform.position + p.transform.forward * 0.5f;
		mount.anim.CrossFade("CrouchIdle", 0f);
		for (int i = 0; i < 60 && !Action().StartsWith("(A)Straddle"); i++) EngineLoop.Frame();
		Click(main._joypadA);
		Assert.Equal(mount.CharNo, p.isStraddle);
		// Two units down puts the player in deep water; up to 40 simulated seconds are allowed for
		// drowning.
		p.transform.position += Vector3.down * 2f;
		for (int i = 0; i < 40 && !p.isDead; i++) EngineLoop.Seconds(1f);
		Assert.True(p.isDead && Main.isGameOver);
		Assert.Equal(-1, p.isStraddle);
		Assert.Null(mount.transform.parent);
		Assert.False(mount.wait);
		Clean();
	}

	[Fact]
	public void C6_Items()
	{
		Main main = NewGame(out Character p);
		// shop food: with the clerk at the shop, A buys food for 120 and it goes into the right hand
		GameObject shop = Beside(p, "/School/shop2");
		Character clerk = Main.Characters[Main.shopperNo];
		clerk.transform.position = shop.transform.position;
		// Money is counted in cents: 120 shows as $1.2. From 1000, food leaves 880, the Cola 760,
		// the $5 medicine 260.
		p.money = 1000;
		int clerkMoney = clerk.money;
		EngineLoop.Frames(1);
		Assert.Equal("(A)Buy food($1.2)", Action());
		Click(main._joypadA);
		Assert.Equal(880, p.money);
		Assert.Equal(clerkMoney + 120, clerk.money);
		// Shop food gets an isItemHave code from 0 to 10; the knife below gets 102.
		Assert.InRange(p.isItemHave, 0, 10);
		Assert.Same(p.playerRightHand.transform, p.holdItem.transform.parent);
		shop.transform.position = new Vector3(-300f, 0f, 0f);
		// eating or drinking it: A opens the item menu, R eats (or drinks) it up
		p.hungry = 80f;
		// A with something in the hand opens the item menu rather than an action.
		Click(main._joypadA);
		Assert.StartsWith("Item " + p.holdItem.name + "\n(B)Cancel (A)Drop (L)Throw (R)", Action());
		Click(main._joypadR);
		EngineLoop.Seconds(8f);
		Assert.True(p.hungry < 60f);
		Assert.Null(p.holdItem);
		Assert.Equal(-1, p.isItemHave);
		// the vending machine: A buys a Cola for 120, dropped at the machine
		GameObject machine = Beside(p, "/SCHOOL_ALL/RESTAURANT/cold");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Buy Cola", Action());
		Click(main._joypadA);
		Assert.Equal(760, p.money);
		// The Cola is dropped 0.5 above the machine, within 0.01.
		Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Cola" && Vector3.Distance(o.transform.position, machine.transform.position + Vector3.up * 0.5f) < 0.01f);
		machine.transform.position = new Vector3(-300f, 0f, 30f);
		// picking up: the player's pickup trigger (itemGetter) sets what is near, A picks it up into the hand
		GameObject getter = new GameObject("itemGetter");
		getter.transform.SetParent(p.transform, false);
		getter.AddComponent<itemGetter>();
		Collider col = Near(getter, "Knife");
		GameObject knife = col.gameObject;
		Touch(getter, col);
		Assert.Equal("(A)Pickup Knife", Action());
		Click(main._joypadA);
		EngineLoop.Seconds(1f);
		Assert.Same(knife, p.holdItem);
		Assert.Equal(102, p.isItemHave);
		Assert.Same(p.playerRightHand.transform, knife.transform.parent);
		EngineLoop.Send(getter, "OnTriggerExit", col);
		// Leaving the trigger clears the pickup target to -1.
		Assert.Equal(-1, p.pickupItem);
		// the torso slot: item menu, R stores it on the torso; A equips it again
		Click(main._joypadA);
		Click(main._joypadR);
		Assert.Null(p.holdItem);
		Assert.Same(knife, p.holdItem2);
		Assert.Same(p.playerTorso.transform, knife.transform.parent);
		Click(main._joypadA);
		Assert.Same(knife, p.holdItem);
		Assert.Null(p.holdItem2);
		Assert.Same(p.playerRightHand.transform, knife.transform.parent);
		// throwing: item menu, L lets it fly off
		Vector3 at = knife.transform.position;
		Click(main._joypadA);
		Click(main._joypadL);
		EngineLoop.Seconds(1f);
		Assert.Null(p.holdItem);
		Assert.Null(knife.transform.parent);
		Assert.True(Vector3.Distance(at, knife.transform.position) > 2f);
		// an "item" for sale: A buys the medicine it sells into the hand; the item menu's A drops it
		Collider sale = Near(getter, "item");
		buy offer = sale.gameObject.AddComponent<buy>();
		// The text shows "Poison" and $5 for itemName "medicine" at price 500, so the assert pins
		// the displayed label, not the field.
		offer.itemName = "medicine"; offer.price = 500; offer.no = 0;
		Touch(getter, sale);
		Assert.Equal("(A)Buy Poison($5)", Action());
		Click(main._joypadA);
		EngineLoop.Seconds(1f);
		Assert.Equal(260, p.money);
		Assert.Equal(0, p.holdItem.GetComponent<Medicine>().no);
		Assert.Same(p.playerRightHand.transform, p.holdItem.transform.parent);
		EngineLoop.Send(getter, "OnTriggerExit", sale);
		GameObject bottle = p.holdItem;
		// The first A opens the item menu; the second is its Drop.
		Click(main._joypadA);
		Click(main._joypadA);
		Assert.Null(p.holdItem);
		Assert.Null(bottle.transform.parent);
		// the syringe draws the bottle lying near: A picks the syringe up, A sucks the medicine
		Collider syringe = Near(getter, "syringe");
		syringe.gameObject.AddComponent<Syringe>();
		syringe.gameObject.AddComponent<MeshRenderer>();
		Touch(getter, syringe);
		Click(main._joypadA);
		EngineLoop.Seconds(1f);
		Assert.Same(syringe.gameObject, p.holdItem);
		EngineLoop.Send(getter, "OnTriggerExit", syringe);
		Collider poison = bottle.GetComponent<Collider>();
		Touch(getter, poison);
		Assert.Equal("(A)Suck Poison", Action());
		Click(main._joypadA);
		Syringe drawn = syringe.GetComponent<Syringe>();
		Assert.False(drawn.empty);
		Assert.Equal(0, drawn.no);
		// Destroyed Unity objects compare equal to null only through Unity's overloaded ==, so
		// this checks the bottle was used up where Assert.Null would still see the live C#
		// reference.
		Assert.True(poison.gameObject == null);
		// Drops the syringe so the hand is free for the pistol.
		Click(main._joypadA);
		Click(main._joypadA);
		// bullets: with a pistol in the hand, A at the shop buys a magazine for 500
		Collider pistol = Near(getter, "Pistol");
		// maxBullets 12 is what the reload below fills bullets to, using up the single magazine.
		pistol.gameObject.AddComponent<weapon>().maxBullets = 12;
		Touch(getter, pistol);
		Click(main._joypadA);
		EngineLoop.Seconds(1f);
		Assert.Same(pistol.gameObject, p.holdItem);
		EngineLoop.Send(getter, "OnTriggerExit", pistol);
		// The shop and clerk come back to the player, and money is reset to 1000, so the magazine
		// leaves 500.
		shop.transform.position = p.transform.position;
		clerk.transform.position = shop.transform.position;
		p.money = 1000;
		EngineLoop.Frames(1);
		Assert.Equal("(A)Buy bullets($5)", Action());
		Click(main._joypadA);
		Assert.Equal(500, p.money);
		Assert.Equal(1, pistol.GetComponent<weapon>().magazine);
		// With the shop gone, A means Reload instead of buying again.
		shop.transform.position = new Vector3(-300f, 0f, 0f);
		EngineLoop.Frames(1);
		Assert.Equal("(A)Reload", Action2());
		Click(main._joypadA);
		Assert.Equal(new[] { 12, 0 }, new[] { pistol.GetComponent<weapon>().bullets, pistol.GetComponent<weapon>().magazine });
		Click(main._joypadA);
		Click(main._joypadA);
		Assert.Null(p.holdItem);
		// the cafe: A orders a cafe food for 120
		Collider cake = Near(getter, "Cake");
		cake.tag = "CafeFood";
		Touch(getter, cake);
		Assert.Equal("(A)Select Cake(cafe)", Action());
		Click(main._joypadA);
		EngineLoop.Seconds(1f);
		// 500 minus the 120 cafe price; serving then adds 150, giving 530.
		Assert.Equal(380, p.money);
		Assert.Equal("Cake", p.holdItem.name);
		EngineLoop.Send(getter, "OnTriggerExit", cake);
		// serving: a cafe guest (state 34) who ordered a Cake takes it from the player's hand and pays 150
		Character guest = Main.Characters.Find(c => c.type == 0 && c.CharNo != 2 && !c.isDead && !c.isExit);
		guest.transform.position = p.transform.position + p.transform.forward * 0.5f;
		// State 34 makes her a cafe guest; with cafeOrder matching the held item's name, she
		// offers (A)Give.
		guest.state = 34;
		guest.cafeOrder = "Cake";
		for (int i = 0; i < 60 && !Action().StartsWith("(A)Give"); i++) EngineLoop.Frame();
		Assert.StartsWith("(A)Give (B)Recheck order\n#" + (guest.CharNo + 1) + " ", Action());
		GameObject served = p.holdItem;
		Click(main._joypadA);
		Assert.Equal(530, p.money);
		Assert.Null(p.holdItem);
		Assert.Same(served, guest.holdItem);
		// stealing: B takes the guest's food back, which she doesn't like
		float liking = guest.reputation[2];
		// The served cake is touched again while the guest holds it, which offers (B)Steal.
		Touch(getter, served.GetComponent<BoxCollider>());
		Assert.Equal("(B)Steal Cake", Action());
		Click(main._joypadB);
		Assert.Same(served, p.holdItem);
		Assert.Null(guest.holdItem);
		Assert.True(guest.reputation[2] < liking);
		EngineLoop.Send(getter, "OnTriggerExit", served.GetComponent<BoxCollider>());
		guest.transform.position = new Vector3(-300f, 0f, 0f);
		// rolling: L in the item menu rolls a held bowling ball along the floor
		Collider ball = Near(getter, "lowball");
		Touch(getter, ball);
		Click(main._joypadA);
		EngineLoop.Seconds(1f);
		EngineLoop.Send(getter, "OnTriggerExit", ball);
		Assert.Same(ball.gameObject, p.holdItem);
		at = ball.transform.position;
		Click(main._joypadA);
		Click(main._joypadL);
		EngineLoop.Seconds(1.5f);
		Assert.Null(p.holdItem);
		// A positive projection on the player's forward axis shows the ball rolled ahead, not just
		// fell; 5 units in 1.5 seconds.
		Assert.True(Vector3.Dot(ball.transform.position - at, p.transform.forward) > 5f);
		Clean();
	}

	[Fact]
	public void C11_SchoolPlaces()
	{
		// Button12 starts without zombies; noZombie is turned off again before the SpawnZ3 trap.
		Main main = NewGame(out Character p, "Button12");   // no zombies at the school, which the police and the maid fight
		// the incinerator panel: A opens, A closes, X burns, through DoorCommand
		GameObject panel = Beside(p, "/points22");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Open Incinerator\n(X)Burn", Action());
		Click(main._joypadA);
		// The incinerator takes up to 10 seconds to reach each state; a burn (state 2) falls back
		// to 0 within 31 seconds.
		EngineLoop.Seconds(10f);
		Assert.Equal(1, main.incinerator.state);
		Assert.Equal("(A)Close Incinerator\n(X)Burn", Action());
		Click(main._joypadA);
		EngineLoop.Seconds(10f);
		Assert.Equal(0, main.incinerator.state);
		Click(main._joypadX);
		Assert.Equal(2, main.incinerator.state);
		EngineLoop.Seconds(31f);
		Assert.Equal(0, main.incinerator.state);
		panel.transform.position = new Vector3(-300f, 0f, 0f);
		// home and school: A at home warps to school, A there warps home
		GameObject home = Beside(p, "/WayPoint/home");
		GameObject school = GameObject.Find("/WayPoint/SpawnP");
		// School is placed far from home so each warp can be told apart by distance.
		school.transform.position = new Vector3(-200f, 0f, -200f);
		EngineLoop.Frames(1);
		Assert.Equal("(A)Go to school", Action());
		Click(main._joypadA);
		Assert.True(Vector3.Distance(p.transform.position, school.transform.position) < 0.5f);
		Assert.Equal("(A)Goto my home", Action());
		Click(main._joypadA);
		Assert.True(Vector3.Distance(p.transform.position, home.transform.position) < 0.5f);
		home.transform.position = new Vector3(-300f, 0f, 50f);
		// sleeping at the bed point: A sleeps, the stick wakes
		p.transform.position = new Vector3(300f, 0f, 300f);
		Beside(p, "/points3");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Sleep", Action());
		Click(main._joypadA);
		Assert.True(p.isSleep && p.anim.GetBool("Sleep"));
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Frames(3);
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.False(p.isSleep || p.anim.GetBool("Sleep"));
		main.points[3].transform.position = new Vector3(-300f, 0f, 80f);
		// the locker window: A opens, B costume, X hair colour, Y eyes, L glasses, R hair style, A closes
		p.transform.position = new Vector3(300f, 0f, 300f);
		Beside(p, "/SCHOOL_ALL/lockers/locker3");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Open MyLocker", Action());
		Click(main._joypadA);
		Assert.StartsWith("(A)Cancel (B)Costume (X)HairColor", Action());
		// Each locker button raises its value by exactly one.
		int cos = p.cosNo, hair = p.hairColor, eyes = p.eyeColor, glasses = p.megane, style = p.hairNo;
		Click(main._joypadB);
		EngineLoop.Seconds(2f);
		Click(main._joypadX); Click(main._joypadY); Click(main._joypadL); Click(main._joypadR);
		Assert.Equal(new[] { cos + 1, hair + 1, eyes + 1, glasses + 1, style + 1 }, new[] { p.cosNo, p.hairColor, p.eyeColor, p.megane, p.hairNo });
		Click(main._joypadA);
		Assert.Equal("(A)Open MyLocker", Action());
		GameObject.Find("/SCHOOL_ALL/lockers/locker3").transform.position = new Vector3(-300f, 0f, 110f);
		// the dress: A changes the costume once more
		GameObject dress = Beside(p, "/WayPoint/myDress");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Change Costume", Action());
		Click(main._joypadA);
		// Two, because the locker's B already added one.
		Assert.Equal(cos + 2, p.cosNo);
		dress.transform.position = new Vector3(-300f, 0f, 140f);
		// the scales: A steps onto them
		GameObject scales = Beside(p, "/WayPoint/nurse3");
		// The scales sit 0.3 off the player, so ending within 0.2 proves A moved the player onto
		// them; the seat below is offset the same way.
		scales.transform.position += new Vector3(0.3f, 0f, 0f);
		EngineLoop.Frames(1);
		Assert.Equal("(A)Mesure Weight", Action());
		Click(main._joypadA);
		Assert.True(Vector3.Distance(scales.transform.position, p.transform.position) < 0.2f);
		// The weight and height are shown with one decimal.
		Assert.Matches("^My weight is\n[0-9]+\\.[0-9]kg$", Talk(p));
		scales.transform.position = new Vector3(-300f, 0f, 170f);
		// the height meter: A measures the player
		GameObject meter = Beside(p, "/WayPoint/nurse2");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Mesure Height", Action());
		Click(main._joypadA);
		Assert.Matches("^My height is\n[0-9]+\\.[0-9]cm$", Talk(p));
		meter.transform.position = new Vector3(-300f, 0f, 185f);
		// the bath point: A takes a bath
		Beside(p, "/points5");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Take a bath", Action());
		Click(main._joypadA);
		Assert.True(p.isBath && p.anim.GetBool("Bath"));
		main.points[5].transform.position = new Vector3(-300f, 0f, 200f);
		// the SpawnZ3 trap: stepping on it once spawns ten zombies there
		main.noZombie = false;
		int count = Main.CharacterObjects.Count;
		Beside(p, "/WayPoint/SpawnZ3");
		EngineLoop.Frames(3);
		Assert.True(main.spawnZ3flag);
		// Stepping on the trap adds exactly ten characters, once; spawnZ3flag marks it as used.
		Assert.Equal(count + 10, Main.CharacterObjects.Count);
		main.SpawnZ3.transform.position = new Vector3(-300f, 0f, 230f);
		// the toilet: A sits down and empties the bladder
		p.transform.position = new Vector3(300f, 0f, 300f);
		Beside(p, "/points19");
		p.urine = 50f;
		EngineLoop.Frames(1);
		Assert.Equal("(A)Sitdown", Action());
		Click(main._joypadA);
		Assert.True(p.urine < 1f && p.anim.GetBool("SitDown"));
		main.points[19].transform.position = new Vector3(-300f, 0f, 260f);
		// a free seat: A sits on it and takes it
		p.transform.position = new Vector3(300f, 0f, 300f);
		GameObject seat = Beside(p, "/School/FreeSeat/Chair (7)");
		seat.transform.position += new Vector3(0.3f, 0f, 0f);
		EngineLoop.Frames(1);
		Assert.Equal("(A)Sitdown", Action());
		Click(main._joypadA);
		// The seat's entry becomes the player's CharNo, 2.
		Assert.Equal(2, Main.FreeSeats[7]);
		Assert.True(Vector3.Distance(seat.transform.position, p.transform.position) < 0.2f);
		seat.transform.position = new Vector3(-300f, 0f, 290f);
		// the ball: A kicks it away
		p.transform.position = new Vector3(300f, 0f, 300f);
		GameObject ball = Beside(p, "/ball");
		EngineLoop.Frames(1);
		Assert.Equal("(A)Kick ball", Action());
		Click(main._joypadA);
		EngineLoop.Seconds(1f);
		Assert.True(Vector3.Distance(ball.transform.position, p.transform.position) > 1f);
		// the vaulting horse (tobibako): A vaults over it
		GameObject getter = new GameObject("itemGetter");
		getter.transform.SetParent(p.transform, false);
		getter.AddComponent<itemGetter>();
		Collider horse = Near(getter, "vaulting horse");
		Touch(getter, horse);
		// The prompt ends with a space.
		Assert.Equal("(A)Tobibako ", Action());
		Click(main._joypadA);
		Assert.True(p.freeze);
		for (int i = 0; i < 300 && p.freeze; i++) EngineLoop.Frame();
		Assert.False(p.freeze);
		// A positive projection on the horse's forward axis means the player ended up past it.
		Assert.True(Vector3.Dot(p.transform.position - horse.transform.position, horse.transform.forward) > 0f);
		Clean();
	}
}
