using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Yandere;

public partial class NpcTests
{
	// the blank scene has no court to keep the balls: each sport starts with its ball back at the origin, at rest
	static void Balls()
	{
		foreach (string b in new[] { "/ball", "/ball2", "/ball3" }) {
			GameObject ball = GameObject.Find(b);
			ball.transform.position = Vector3.zero;
			ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	// Alone, but those already at their clubs each far off on his own side (around the origin, away from the
	// others at x 300), so that no two of them meet and start a talk: a talk ends in the state it interrupted
	// (popTalk), even when the bell's newGoal0 set another one.
	static void Apart(Character keep, Character[] away)
	{
		Alone(keep);
		for (int i = 0; i < away.Length; i++) away[i].transform.position = Quaternion.Euler(0, 60 * (i + 1), 0) * new Vector3(400, 0, 0);
		EngineLoop.Frame();
	}

	// A student in free time sent to the end of the day (15) with his club and wear: he goes to his club's state
	static void Club(Character c, int club, int cos, int state, string said, params Character[] away)
	{
		Apart(c, away);
		Balls();
		c.clubNo = club;
		c.cosNo = cos;
		Goal(c, 15);
		Until(() => c.state == state, 30);
		Assert.Equal(state, c.state);
		Until(() => Said(c) == said, 5);
		Assert.Equal(said, Said(c));
	}

	[Fact]
	public void C3_ClubsAndPE()
	{
		Main main = Started();
		// the first lesson's bell: one class has PE (TaikuClass); a pupil of it goes to the locker (5), changes and goes to the sport
		Bell(main, 1, 28800, 11);
		Character pupil = Main.Characters.First(c => c.type == 0 && c.CharNo != 2 && c.taikuNo != 0);
		var sports = new Dictionary<int, (int state, string name)> { { 1, (9, "tennis") }, { 2, (10, "swimming") }, { 4, (25, "karate") }, { 5, (29, "basketball") } };
		(int pe, string sport) = sports[pupil.taikuNo];
		string go = "I'll goto\n the " + sport + " class";
		bool said = Said(pupil) == go;                       // a boy goes to karate in his uniform at once
		Alone(pupil);
		Balls();
		int cos = pupil.cosNo;
		Until(() => said |= Said(pupil) == go, 30);
		Assert.Equal(pe, pupil.state);
		Assert.True(said);
		Assert.True(pupil.cosNo != cos || (pupil.sex == 1 && pupil.taikuNo == 4));   // changed, but boys do karate in uniform
		EngineLoop.Seconds(3);
		Assert.Equal(pe, pupil.state);
		// the break's bell (FreeTime): PE ends, free time
		main.datetime = 30600 - 0.05f;
		Until(() => main.state == 14, 1);
		Assert.Equal(0, pupil.taikuNo);
		Assert.Equal(0, pupil.state);

		// the clubs after the day's end (15), from free time (the pupil left out)
		Character[] girls = Main.Characters.Where(c => c.type == 0 && c.CharNo != 2 && c != pupil && c.sex == 0).ToArray();
		Character[] boys = Main.Characters.Where(c => c.type == 0 && c.CharNo != 2 && c != pupil && c.sex == 1).ToArray();
		Character tennis = girls[0], swimmer = boys[0], karate = boys[1], baske = boys[2], gamer = girls[1];
		// tennis, girl in uniform: the locker, bath towel, gym suit (5), then the court after the ball (9)
		Club(tennis, 1, 0, 9, "I'll follow\n the ball.");
		Assert.Equal(5, tennis.cosNo);
		// swimming, boy in his swimsuit: the pool after the ball (10)
		Club(swimmer, 2, 1, 10, "I'll follow\n the ball.", tennis);
		// karate, boy in uniform: the dojo (25), where he trains on
		Club(karate, 4, 0, 25, "I'll goto\n the karate club", tennis, swimmer);
		EngineLoop.Seconds(5);
		Assert.Equal(25, karate.state);
		// basketball, boy in jersey: the court after the ball (29)
		Club(baske, 5, 2, 29, "I'll follow\n the ball.", tennis, swimmer, karate);
		// the game club (23)
		Club(gamer, 3, 0, 23, "I'll goto\n the game club", tennis, swimmer, karate, baske);

		// 18:00 (AfterSchool): every club ends in state 8; those in club wear change back at the locker first (6)
		Apart(tennis, new[] { gamer, swimmer, karate, baske });
		main.timeSchedule = 8;
		main.datetime = 64800 - 0.05f;
		Until(() => main.state == 13, 1);
		Assert.Equal(13, main.state);
		Assert.Equal(6, tennis.state);
		Assert.Equal(6, swimmer.state);
		Assert.Equal(8, karate.state);
		Assert.Equal(8, baske.state);   // a boy changes back only from the swimsuit
		Assert.Equal(8, gamer.state);
		Until(() => tennis.state != 6, 30);
		Assert.Equal(8, tennis.state);
		Assert.Equal("I changed to uniform", Said(tennis));
		Assert.NotEqual(5, tennis.cosNo);
		// then to the desk (good bye), the shoes changed at the shoe locker, and out (13)
		Until(() => tennis.state == 13, 30);
		Assert.Equal(13, tennis.state);
		Assert.Equal(0, tennis.shoes);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void C4_MaidServesTheCafe()
	{
		Main main = Started();
		Character maid = Main.Characters.First(c => c.type == 47), other = Main.Characters.Last(c => c.type == 47), guest = Student(0, 2);
		Alone(maid, guest);
		Goal(maid, 35);    // the maid to her place in the cafe
		Goal(other, 35);   // the other maid, far off, is long on her way
		int tips = maid.money;
		guest.money = 1000;
		guest.hungry = 60;
		guest.power = 40;
		Goal(guest, 34);   // the guest reserves a chair and sits: the maid welcomes her
		Until(() => Said(maid) == "Welcome home, Mistress!", 10);
		Assert.Equal("Welcome home, Mistress!", Said(maid));
		Assert.Equal(1, guest.cafeState);
		Until(() => guest.cafeState == 2, 10);   // the order
		string order = guest.cafeOrder;
		Assert.Contains(order, foods);
		Assert.Equal("I'd like\n the " + order, Said(guest));
		Until(() => Said(maid) == order + "\nSure", 10);   // the maid takes it
		Assert.Equal(maid.CharNo, guest.cafeTargeted);
		Until(() => maid.holdItem != null, 10);   // and fetches it from the counter
		Assert.Equal(order, maid.holdItem.name);
		Until(() => guest.holdItem != null, 10);   // brought: the guest pays 150, the maid keeps a tip of 30
		Assert.Equal("Here’s \nyour order", Said(maid));
		Assert.Equal(order, guest.holdItem.name);
		Assert.Equal(3, guest.cafeState);
		Assert.Equal(850, guest.money);
		Assert.Equal(tips + 30, maid.money);
		Assert.Equal("Thanks", Said(guest));
		Until(() => Said(maid) == "Moe\n Moe\n injection!", 5);
		Assert.Equal("Moe\n Moe\n injection!", Said(maid));
		Until(() => Said(guest) == "Good", 20);   // eaten
		Assert.True(guest.holdItem == null);
		Assert.True(guest.hungry < 15);
		Assert.True(guest.power > 65);
		Until(() => guest.cafeState == 5, 10);   // done (4): the maid sees her off
		Assert.Equal("Thank you \nfor\n coming today.", Said(maid));
		Until(() => guest.state != 34, 10);   // the guest leaves: free time, her chair free again
		EngineLoop.Frames(2);
		Assert.Equal(0, guest.state);
		Assert.Equal(0, guest.cafeState);
		Assert.DoesNotContain(main.CafeChair, c => c.GetComponent<chair>().reserveNo == guest.CharNo);
		Assert.Equal(35, maid.state);
		Assert.Empty(EngineLoop.exceptions);
	}
}
