using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public partial class NpcTests
{
	[Fact]
	public void C2_NpcReactions()
	{
		Main main = Started();
		Character p = Main.Characters[2];
		Transform cam = Camera.main.transform;
		EngineLoop.Seconds(5);   // the characters' first 5 s are unhurtable (timer3)

		// LOD by the distance to the camera: a girl 60 m off is neither drawn nor animated (3), at 12 m she is drawn
		// without her balloon (2), at 3 m with it (1)
		Character girl = Student(0);
		Alone(girl);
		girl.transform.position = cam.position + Vector3.forward * 60;
		EngineLoop.Frame();
		Assert.Equal(3, girl.useLOD);
		Assert.False(girl.skinRender.enabled);
		Assert.False(girl.anim.enabled);
		girl.transform.position = cam.position + Vector3.forward * 12;
		EngineLoop.Frame();
		Assert.Equal(2, girl.useLOD);
		Assert.True(girl.skinRender.enabled);
		Assert.True(girl.anim.enabled);
		Assert.False(girl.Baloon.activeSelf);
		girl.transform.position = cam.position + Vector3.forward * 3;
		EngineLoop.Frame();
		Assert.Equal(1, girl.useLOD);
		Assert.True(girl.Baloon.activeSelf);

		// a ridden vehicle: the player rides the Jeep (A beside it) and drives it (stick forward)
		p.transform.position = new Vector3(0, 0, 100);
		GameObject jeep = GameObject.Find("/Mobiles/Jeep");
		foreach (string part in new[] { "wheel_F_L_LOD2", "wheel_F_R_LOD2", "wheel_B_L_LOD2", "wheel_B_R_LOD2", "RightGrip", "LeftGrip", "gravity", "BikeLookAt", "RightFoot", "LeftFoot" })
			GameObject.Find("/Mobiles/Jeep/" + part);
		jeep.transform.position = p.transform.position;
		EngineLoop.Frame();
		main._joypadA.onClicked = true;
		EngineLoop.Frames(2);
		Assert.True(p.isMobile);
		main._joystickL.Position = new Vector2(0f, 1f);
		Until(() => p.speed > 1.6f, 5);
		Assert.InRange(p.speed, 1.6f, 2f);
		// a student a step ahead of it, coming at over 1.5: "Be careful!", less eval for the player, flees (2);
		// under 2 the Jeep does not hit
		Character boy = Student(1), mob = Main.Characters.First(c => c.type == 40);
		Alone(boy);
		boy.hp = mob.hp = 1000;   // (so that a hit leaves no body in later sight)
		float eval = boy.reputation[2];
		boy.transform.position = p.transform.position + jeep.transform.forward;
		EngineLoop.Frame();
		Assert.Equal(2, boy.state);
		Assert.Equal(2, boy.targetNo);
		Assert.Equal("Be careful!", Said(boy));
		Assert.Equal(eval - 10, boy.reputation[2], 3);
		Assert.Equal(1000, boy.hp);
		// the crowd's bump (Mob) at over 2: "Be carefull!", less eval, the escape (2), where the Jeep hits: the cry,
		// a quarter of the damage off the eval again, and the flight from the one who hit (1)
		Until(() => p.speed > 2.5f, 5);
		eval = mob.reputation[2];
		mob.transform.position = p.transform.position + jeep.transform.forward;
		EngineLoop.Frame();
		Assert.Equal(1, mob.state);
		Assert.Equal(2, mob.targetNo);
		Assert.Equal(2, mob.murderNo);
		Assert.Equal("Ouch!", Said(mob));
		Assert.Equal(eval - 10 - 78 / 4f, mob.reputation[2], 3);
		Assert.Equal(1000 - 78, mob.hp, 1);   // 40 x 1.3 x 1.5 on the body
		main._joystickL.Position = new Vector2(0f, 0f);
		main._joypadA.onClicked = true;   // A: off the Jeep, which is parked far off
		EngineLoop.Frames(2);
		Assert.False(p.isMobile);
		jeep.transform.position = new Vector3(-300, 0, 0);

		// a zombie in sight (a frozen zombie student 5 m ahead): a student flees from it (2), an armed one fights it (28)
		Character witness = Student(1, 1), armed = Student(0, 1), zombie = Student(1, 2);
		Alone(witness, armed, zombie);
		zombie.type = 51;
		zombie.freeze = true;
		armed.holdItem = new GameObject("Pistol");
		for (int f = 0; f < 120 && (witness.state != 2 || armed.state != 28); f++) {
			zombie.transform.position = new Vector3(0, 0, 5);
			if (witness.state != 2) witness.transform.forward = Vector3.forward;
			if (armed.state != 28) armed.transform.forward = Vector3.forward;
			EngineLoop.Frame();
		}
		Assert.Equal(2, witness.state);
		Assert.Equal(zombie.CharNo, witness.targetNo);
		Assert.Equal("Is that\n a Zombie?!\nRun!", Said(witness));   // "zombie!", then the escape's words
		Assert.Equal(28, armed.state);
		Assert.Equal(zombie.CharNo, armed.targetNo);
		EngineLoop.Seconds(2);
		zombie.transform.position = new Vector3(-300, 0, 0);

		// a swing: the player with an axe in hand presses X 4 m before a student and a teacher who face it; the axe's
		// swing sets the murder flag: the student runs to tell the teachers (1), the teacher goes for the player (4)
		Character watcher = Student(0, 2), teacher = Main.Characters.First(c => c.type == 1);
		Alone(watcher, teacher);
		foreach (Character c in new[] { watcher, teacher }) {   // who have not heard of the Jeep's hit (reported since)
			c.murderNo = -1;
			Goal(c, 0);
		}
		p.transform.position = new Vector3(0, 0, 4);
		p.transform.forward = -Vector3.forward;
		p.holdItem = new GameObject("Axe");
		p.isItemHave = 103;
		watcher.transform.forward = teacher.transform.forward = Vector3.forward;
		Assert.False(p.nowMurder);
		main._joypadX.onClicked = true;
		EngineLoop.Frames(2);
		Assert.True(p.nowMurder);
		Assert.Equal(1, watcher.state);
		Assert.Equal(2, watcher.murderNo);
		Assert.Equal("Oh god!\nI'm gonna go\ntell the teachers", Said(watcher));
		Assert.Equal(4, teacher.state);
		Assert.Equal(2, teacher.goalNo);
		Assert.StartsWith("Stop right there.", Said(teacher));   // "What are you up to?", then the chase's words
		Assert.Contains("It was seen by ", GameObject.Find("/Canvas/Game/Message").GetComponent<Text>().text);

		Assert.Empty(EngineLoop.exceptions);
	}
}
