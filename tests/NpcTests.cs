using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public partial class NpcTests
{
	static readonly string[] foods = Example.Host.cafeFoods;

	// The started, loaded game, new game without zombies (top menu button 12).
	static Main Started()
	{
		Main main = Game.Start();
		Game.Load(main);
		GameObject.Find("/Canvas/TopMenu/Button12").GetComponent<Button>().onClick.Invoke();
		// the player and the crowd are put out of the students' sight
		foreach (Character c in Main.Characters.Where(c => c.CharNo == 2 || c.type == 40 || c.type == 41))
			c.transform.position = new Vector3(0, 0, 500);
		EngineLoop.Frame();
		return main;
	}

	// sex 0: girls (f02 model), 1: boys (m01 model).
	static Character Student(int sex, int skip = 0) => Main.Characters.Where(c => c.CharNo != 2 && c.type == 0 && c.sex == sex).Skip(skip).First();

	static string Said(Character c) => c.GetComponentsInChildren<TextMesh>(true).First(t => t.name == "FukidasiText").text;

	static void Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Time.deltaTime) EngineLoop.Frame();
	}

	// Only these are at the blank scene's origin (where every waypoint is), by the camera; everyone else is put
	// far off, out of their sight, so that no one starts a talk with them (the game seeds Random from the clock: talks come at random).
	static void Alone(params Character[] keep)
	{
		foreach (Character c in Main.Characters.Where(c => c.CharNo != 2))
			c.transform.position = keep.Contains(c) ? Vector3.zero : new Vector3(300, 0, 0);
		foreach (Character c in keep.Where(c => c.state == 19)) Goal(c, 0);
		EngineLoop.Frame();
	}

	static void Goal(Character c, int state)
	{
		c.state = state;
		c.newGoal();
		EngineLoop.Frames(2);
	}

	// the school bell at the schedule's time (GotoClassRoom), rung again until its draw brings the wanted day state
	static void Bell(Main main, int schedule, float at, int want)
	{
		for (int i = 0; i < 100 && main.state != want; i++) {
			main.state = 0;
			main.timeSchedule = schedule;
			main.datetime = at - 0.05f;
			Until(() => main.timeSchedule != schedule, 1);
		}
		Assert.Equal(want, main.state);
	}

	[Fact]
	public void C1_CharacterSetUp()
	{
		Main main = Started();
		Assert.Equal(62, Main.Characters.Count);
		Assert.All(Main.Characters, c => Assert.NotNull(c.anim));
		Assert.All(Main.Characters.Where(c => c.type == 0 && c.CharNo != 2), c => {
			Assert.Contains(c.state, new[] { 7, 19 });   // to the gate, unless already talking
			Assert.Equal(c.sex == 0 ? "f02_h_noRag" : "m01_h_noRag", c.mecanim.name);
		});

		// the rag-doll swap: the model with the rag doll in, and back to the animated one
		Character boy = Student(1);
		boy.restoreRagDoll(boy.CharNo, false, false);
		EngineLoop.Frame();
		Assert.Equal("m01_h_rag", boy.mecanim.name);
		Assert.False(boy.PhysicsBody.isKinematic);
		boy.restoreRagDoll(boy.CharNo, true, true);
		EngineLoop.Frame();
		Assert.Equal("m01_h_noRag", boy.mecanim.name);
		Assert.True(boy.PhysicsBody.isKinematic);
		Assert.Same(boy.mecanim.GetComponent<Animator>(), boy.anim);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C2_NpcTickNeeds()
	{
		Main main = Started();
		Character girl = Student(0), hungry = Student(0, 1);
		float urine = girl.urine;
		EngineLoop.Seconds(5);
		Assert.InRange(girl.urine - urine, 0.09f, 0.11f);   // 0.02 a second

		Alone(girl);
		girl.urine = 85;
		Until(() => girl.state == 18, 5);
		Assert.Equal(18, girl.state);
		Assert.Equal("I have to pee\nreally bad!", Said(girl));

		Alone(hungry);
		hungry.money = 1000;
		hungry.hungry = 85;
		Goal(hungry, 0);
		Until(() => hungry.state != 0, 5);
		Assert.Contains(hungry.state, new[] { 16, 34 });

		// rain from the move menu: umbrellas open; fine weather: they are put away
		Transform move = GameObject.Find("/Canvas").transform;
		move.Find("Move/Button53").GetComponent<Button>().onClick.Invoke();
		EngineLoop.Seconds(1.5f);
		Assert.Equal(1, main.whether);
		Assert.Equal("Umbrella2", hungry.kasa.name);
		Assert.Equal("Umbrella", Student(1).kasa.name);
		Assert.Equal("Umbrella2", Main.Characters.First(c => c.type == 40).kasa.name);   // the crowd too (Mob)
		move.Find("Move/Button52").GetComponent<Button>().onClick.Invoke();
		EngineLoop.Seconds(1.5f);
		Assert.True(hungry.kasa == null);

		Alone(girl);   // on the way to the toilet, urine at the limit: the accident (statePee)
		girl.urine = 100;
		Until(() => Said(girl) == "I had an accident.", 5);
		EngineLoop.Seconds(3);
		Assert.True(girl.urine < 1);

		// a body in sight: the student flees (state 1)
		Character witness = Student(1, 1), victim = Student(1, 2);
		Alone(witness, victim);
		victim.kill(Vector3.forward, 1, 0);
		Until(() => witness.state == 1, 5);
		Assert.Equal(1, witness.state);
		Assert.Equal("Oh my gosh!\n What have you done!", Said(witness));

		// two students in free time a step apart: one asks the other for a talk (talkNearest, startTalk)
		Character a = Student(0, 3), b = Student(0, 4);
		Alone(a, b);
		Goal(a, 0);
		Goal(b, 0);
		Until(() => a.isGoal && b.isGoal, 10);   // both at the free-time spot, then a step apart, neither waiting
		b.transform.position = new Vector3(0, 0, 0.5f);
		a.timer2 = b.timer2 = 0;
		Until(() => a.isCommunicate && b.isCommunicate, 20);
		Assert.Equal(19, a.state);
		Assert.Equal(b.CharNo, a.talkingNo);
		Assert.Contains("Can we talk?", new[] { Said(a), Said(b) });
		a.newGoal();   // one is sent on: the talk ends for both
		Assert.False(a.isCommunicate || b.isCommunicate);

		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C3_SchoolDayStates()
	{
		Main main = Started();
		Character girl = Student(0), gamer = Student(0, 1), boy = Student(1), pupil = Student(1, 1);
		Alone(pupil);
		Goal(pupil, 7);   // the gate: shoes changed at the shoe locker, then into school
		Until(() => pupil.state != 7, 30);
		Assert.Equal(12, pupil.state);
		Assert.Equal(1, pupil.shoes);
		Assert.Equal("I changed \nmy shoes", Said(pupil));

		Alone(girl);
		int inteli = (int)girl.inteli;
		Goal(girl, 14);   // end of lesson at the desk: free time
		Assert.Equal(0, girl.state);
		Assert.Equal("We've finished.", Said(girl));
		Assert.Equal(inteli + 5, (int)girl.inteli);

		Alone(gamer);
		gamer.clubNo = 3;
		Goal(gamer, 15);   // end of the day: the club
		Until(() => gamer.state != 15, 6);
		Assert.Equal(23, gamer.state);

		Alone(girl);
		girl.clubNo = 1;
		girl.cosNo = 0;
		Goal(girl, 15);   // tennis club, not in tennis wear: the locker first
		Until(() => girl.state != 15, 6);
		Assert.Equal(5, girl.state);
		Assert.Equal("Tennis club\nI'll goto my locker", Said(girl));

		Alone(boy);
		boy.cosNo = 1;
		Goal(boy, 8);   // after school in sports wear: the locker to change back
		Assert.Equal(6, boy.state);

		// the lesson bell at 8:00: a teacher and a pupil of his class to their places, he starts the lesson
		main.timeSchedule = 1;
		main.datetime = 28800 - 0.05f;
		Until(() => main.state == 11, 3);
		Assert.Equal(11, main.state);
		Character teacher = Main.Characters.First(c => c.type == 1 && c.state == 11);
		int cls = teacher.CharNo - Main.TeacherStartNo;
		Character sitter = Main.Characters.First(c => c.type == 0 && c.CharNo != 2 && c.state == 11 && c.CharNo / Main.classStudentMax == cls);
		Alone(teacher, sitter);
		Until(() => Said(sitter) == "Yes,please.", 30);
		Assert.True(Main.startStudy[cls]);
		Assert.Equal("Let's start\n the class", Said(teacher));
		Assert.Equal("Yes,please.", Said(sitter));
		Until(() => sitter.anim.GetBool("SitDown") || sitter.anim.GetBool("SitDown2"), 10);
		Assert.True(sitter.anim.GetBool("SitDown") || sitter.anim.GetBool("SitDown2"));

		// the second lesson's bell may call the all school meeting: the vice principal runs it, then all are dismissed
		Bell(main, 2, 32400, 30);
		Character vice = Main.Characters.First(c => c.type == 3);
		Alone(vice, boy);
		Assert.Equal(30, boy.state);
		Until(() => boy.state != 30, 120);
		Assert.Equal(0, boy.state);
		Assert.Equal("dissolve", Said(Main.Characters[vice.CharNo - 2]));

		// the third's may call the physical measurement: the girls change at the locker
		Bell(main, 3, 36000, 31);
		Alone(girl);
		Assert.Equal(31, girl.state);
		Until(() => girl.cosNo == 5, 30);
		Assert.Equal("I changed to the gym suit", Said(girl));

		// after school, a student with a one-room flat: good bye, home, the pajamas, then life at home (32)
		Character lodger = Main.Characters.First(c => c.CharNo >= 4 && c.CharNo < 8 && c.type == 0 && c.sex == 0);
		Alone(lodger);
		Goal(lodger, 13);
		Until(() => Said(lodger) == "I change to the pajamas", 60);
		Assert.Equal("I change to the pajamas", Said(lodger));
		Until(() => lodger.state != 13, 15);
		Assert.Equal(32, lodger.state);
		EngineLoop.Seconds(5);   // stateHome2 in the flat
		Character family = Main.Characters[3];   // character 3 lives at the family home: state 24 (stateHome)
		Alone(family);
		Goal(family, 13);
		Until(() => family.state != 13, 60);
		Assert.Equal(24, family.state);
		EngineLoop.Seconds(5);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C4_FoodAndErrands()
	{
		Main main = Started();
		Character girl = Student(0), broke = Student(0, 1), guest = Student(0, 2);
		Alone(girl);
		girl.urine = 85;
		Until(() => girl.state == 18, 5);
		Until(() => girl.state != 18, 120);
		Assert.Equal(0, girl.state);
		Assert.Equal("I feel so much better", Said(girl));
		Assert.True(girl.urine < 1);

		Alone(broke);
		broke.money = 0;
		Goal(broke, 16);
		Assert.Equal(0, broke.state);
		Assert.Equal("no enough money.", Said(broke));

		// the cafe: the guest reserves a chair; without the money it is free time
		Alone(guest);
		guest.money = 1000;
		guest.hungry = 60;
		Goal(guest, 34);
		Until(() => guest.cafeState == 1, 30);
		Assert.Equal(1, guest.cafeState);
		Assert.Contains(main.CafeChair, c => c.GetComponent<chair>().reserveNo == guest.CharNo);
		Alone(broke);
		broke.money = 100;
		Goal(broke, 34);
		Assert.Equal(0, broke.state);
		Assert.Equal("Not enough money", Said(broke));

		// the evening shop (26): buys a food for 120, then home (24)
		Character shopper = Student(1, 3);
		Alone(shopper);
		shopper.money = 1000;
		shopper.hungry = 60;
		shopper.goal = GameObject.Find("/WayPoint/shop2");   // as the hungry evening student is sent
		Goal(shopper, 26);
		Until(() => shopper.state != 26, 30);
		Assert.Equal(24, shopper.state);
		Assert.Equal(880, shopper.money);
		Assert.Contains(shopper.holdItem.name, foods);
		Assert.Empty(EngineLoop.exceptions);
	}
}
