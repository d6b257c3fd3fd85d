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

	// The started game after the top menu's new-game button, the player moved away from the placeholders
	// that all stand at the origin.
	static Main NewGame(out Character p)
	{
		Main main = Game.Start();
		while (!main.loadComplete) EngineLoop.Frame();
		GameObject.Find("/Canvas/TopMenu/Button1").GetComponent<Button>().onClick.Invoke();
		EngineLoop.Frames(2);
		p = Main.Characters[2];
		p.transform.position = new Vector3(300f, 0f, 300f);
		EngineLoop.Frames(1);
		return main;
	}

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

	// No fault but the known one outside the player's code: a frozen NPC of type 54 (no reputation table)
	// calls sendEval0 from its own Update (left to the NPC jobs).
	void Clean()
	{
		foreach (var e in EngineLoop.exceptions.Take(5)) log.WriteLine(e.ToString());
		Assert.All(EngineLoop.exceptions, e => Assert.Contains("sendEval0", e.ToString()));
	}

	[Fact]
	public void C5_MovementAndVehicles()
	{
		Main main = NewGame(out Character p);
		// walking: the stick forward moves the player forward
		Vector3 start = p.transform.position;
		main._joystickL.Position = new Vector2(0f, 1f);
		EngineLoop.Frames(30);
		main._joystickL.Position = new Vector2(0f, 0f);
		Assert.True(p.transform.position.z - start.z > 2f);
		// crouching (B), then B three times more stands up again
		Click(main._joypadB);
		Assert.True(p.isCrouch && p.anim.GetBool("Crouch"));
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
		for (int i = 0; i < 2000 && p.freeze; i++) EngineLoop.Frame();
		Assert.False(p.freeze);
		Assert.True(Vector3.Distance(p.transform.position, new Vector3(300f, 30f, 340f)) < 0.5f);
		Clean();
	}
}
