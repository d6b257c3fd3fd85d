/*
 * Tests the start-up, the loaded school and the clock that drives the day. Loaded gives a started
 * game with the school loaded. RunTo moves main.datetime, counted in seconds of the day, to just
 * before a time, so that the following frames cross it and the day's state changes fire.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

// M1 to M5: the start, filling the school, the clock and the school day, the status line, zombies.
public class StartTests
{
	static Main Loaded()
	{
		Main main = Game.Start();
		Game.Load(main);
		EngineLoop.Frames(2);
		return main;
	}

	static Transform Canvas { get { return GameObject.Find("/Canvas").transform; } }

	// Sets the clock just before the given time of day and runs the frames that pass it, and a second more
	// for the status line.
	static void RunTo(Main main, float datetime)
	{
		main.datetime = datetime - 0.05f;
		EngineLoop.Seconds(1.1f);
	}

	[Fact]
	public void M1_StartUpReadsTheSettingsAndShowsOnlyTheTopMenu()
	{
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "YandereTests", System.IO.Path.GetRandomFileName());
		// Saves go to a new random temporary folder, so the env1 record written here is the only
		// saved data this start finds.
		System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		SaveData.Forget();
		envData saved = new envData();
		saved.cosNo = 3;
		saved.hairColor = 2;
		saved.ZombieSpawn = 4;
		SaveData.SetClass("env1", saved);
		SaveData.Save();
		SaveData.Forget();
		Application.systemLanguage = SystemLanguage.Japanese;
		try {
			Main main = Example.Host.Start();
			// Before Game.Load only three characters exist. Loading fills the rest of the school.
			Assert.Equal(3, Main.Characters.Count);
			// The Japanese system language gives Lang 1. The finally block sets the language back
			// to English.
			Assert.Equal(1, Main.Lang);
			Assert.False(Main.English);
			Assert.Equal(4, Main.ZombieSpawn);
			// Each start adds one to the saved play count.
			Assert.Equal(saved.playCount + 1, main.Environment.playCount);
			Assert.Equal(3, Main.Characters[2].cosNo);
			Assert.Equal(2, Main.Characters[2].hairColor);
			Assert.Equal(25200f, main.datetime);
			Game.Load(main);
			Assert.True(Canvas.Find("TopMenu").gameObject.activeSelf);
			foreach (string panel in new string[] { "SetupMenu", "Game", "Move", "Mission", "Kakunin", "SmartPhone", "Chat", "Ghost" }) {
				Assert.False(Canvas.Find(panel).gameObject.activeSelf, panel);
			}
			// Top menu button 4 changes the player's costume away from the saved 3.
			Canvas.Find("TopMenu/Button4").GetComponent<Button>().onClick.Invoke();
			Assert.NotEqual(3, Main.Characters[2].cosNo);
			Assert.Empty(EngineLoop.exceptions);
		} finally {
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void M2_LoadingFillsTheSchool()
	{
		Main main = Loaded();
		Assert.True(Main.Characters.Count > Main.TeacherStartNo + Main.classMax);
		for (int i = 0; i < Main.TeacherStartNo; i++) {
			Character c = Main.Characters[i];
			Assert.Equal(0, c.type);
			Assert.Equal(i, c.CharNo);
			// Each student index, the player's 2 included, has a chair. Every student except the
			// player has a bag.
			Assert.NotNull(Main.studentChair[i]);
			if (i != 2) Assert.NotNull(c.myBag);
		}
		for (int i = Main.TeacherStartNo; i < Main.TeacherStartNo + Main.classMax; i++) Assert.Equal(1, Main.Characters[i].type);
		Assert.Equal(100, Main.Characters[43].clubNo);
		Assert.True(Main.Characters[43].isArmBand);
		Assert.Contains(Main.Characters, c => c.type == 2);
		Assert.Contains(Main.Characters, c => c.type == 47);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M3_TheClockRunsTheSchoolDay()
	{
		Main main = Loaded();
		Assert.Equal(12, main.state);
		// Sets the clock just before a time and runs the frames that pass it. Where timeSchedule
		// is set by hand, it skips the steps between, so that the next time checked meets the step
		// the test wants: 41400 is 11:30, 52200 is 14:30 and 64800 is 18:00.
		Assert.Equal(1f, main.timeSchedule);
		RunTo(main, 28800f);
		Assert.Equal(11, main.state);
		Assert.Equal(2f, main.timeSchedule);
		main.timeSchedule = 5f;
		RunTo(main, 41400f);
		Assert.Equal(16, main.state);
		main.timeSchedule = 7f;
		RunTo(main, 52200f);
		Assert.Equal(15, main.state);
		RunTo(main, 64800f);
		Assert.Equal(13, main.state);
		Assert.Equal(9f, main.timeSchedule);
		int day = main.day;
		// Two seconds past midnight the day count goes up and datetime wraps below 3600. The play
		// count in env1 then matches the running one.
		RunTo(main, 86400f + 2f);
		Assert.Equal(day + 1, main.day);
		Assert.True(main.datetime < 3600f);
		Assert.Equal(main.Environment.playCount, SaveData.GetClass("env1", new envData()).playCount);
		// The move menu's button 19 skips a whole day and sets the clock to 07:00, and student 0
		// is then in state 7.
		Canvas.Find("Move/Button19").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(day + 2, main.day);
		Assert.Equal(25200f, main.datetime);
		Assert.Equal(7, Main.Characters[0].state);
		Assert.True(EngineLoop.exceptions.Count == 0, string.Join("\n", EngineLoop.exceptions));
	}

	[Fact]
	public void M4_TheStatusLineAndTheWorldClock()
	{
		Main main = Loaded();
		RunTo(main, 9 * 3600f + 30 * 60f);
		Text status = Canvas.Find("Game/StatusText").GetComponent<Text>();
		Assert.StartsWith("1st day(Mon) ", status.text);
		Assert.Contains("09:30", status.text);
		Assert.Contains("\nStu", status.text);
		// At 09:30 the long hand has turned 180 degrees, the half hour.
		Assert.Equal(Quaternion.Euler(0, 0, 180).eulerAngles, main.ClockLong.transform.localRotation.eulerAngles);
		Assert.Same(main.skyboxDay, RenderSettings.skybox);
		Main.Characters[0].reputation[1] = 100f;
		RunTo(main, 10 * 3600f);
		// Reputation[1] falls from 100 to 98 between 09:30 and 10:00.
		Assert.Equal(98f, Main.Characters[0].reputation[1], 3);
		Assert.Empty(EngineLoop.exceptions);
	}

	static int AliveZombies()
	{
		// Types 50 and 54 count as zombies here, and only those not dead are counted.
		return Main.Characters.FindAll(c => (c.type == 50 || c.type == 54) && !c.isDead).Count;
	}

	[Fact]
	public void M5_ZombiesSpawnEachHourUpToTheDaysCap()
	{
		Main main = Loaded();
		Main.ZombieSpawn = 4;
		for (int hour = 8; hour <= 9; hour++) {
			int count = Main.Characters.Count;
			// The hourly spawn is at most 4 and at most the day's cap of day x 3 + 5 less the
			// zombies alive. On day 0 with none alive that gives min(4, 5) = 4 at 08:00, then
			// min(4, 5 - 4) = 1 at 09:00.
			int spawned = System.Math.Min(4, main.day * 3 + 5 - AliveZombies());
			RunTo(main, hour * 3600f);
			Assert.Equal(count + spawned, Main.Characters.Count);
			if (spawned > 0) Assert.True(Main.Characters[count].type >= 50);
		}
		Main.ZombieSpawn = 0;
		int before = Main.Characters.Count;
		RunTo(main, 10 * 3600f);
		Assert.Equal(before, Main.Characters.Count);
		// Main.ZombieSpawn is static, so the test puts it back to 1.
		Main.ZombieSpawn = 1;
	}
}
