/*
 * Tests saving and reading back through the game's menus. Each test starts a loaded game with
 * Play, presses Canvas buttons through Click and checks the fields and texts that follow.
 * Play(false) goes through Restart, so a later Play(false) in the same test only sees what an
 * earlier step wrote to SaveData.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public class SaveTests
{
	// The started game (or a new start on the same saved data), loaded, at the top menu.
	static Main Play(bool fresh)
	{
		Main main = fresh ? Game.Start() : Restart();
		Game.Load(main);
		EngineLoop.Frames(5);
		return main;
	}

	// A new start of the player on the same saved data.
	static Main Restart()
	{
		// The saved data is forgotten before the new start, so what the start then shows is read
		// back and not left over in memory.
		SaveData.Forget();
		return Example.Host.Start();
	}

	static void Click(string path)
	{
		// Transform.Find under the Canvas also reaches panels that are inactive, which
		// GameObject.Find would not return. Invoking onClick calls the handlers directly.
		GameObject.Find("/Canvas").transform.Find(path).GetComponent<Button>().onClick.Invoke();
	}

	static string MissionRow(int no)
	{
		// The no-th row of the mission list is a child of the scroll view's Content, with its
		// label in a child named Text.
		return GameObject.Find("/Canvas").transform.Find("Mission/ScrollView/Content").GetChild(no).Find("Text").GetComponent<Text>().text;
	}

	static string Message() { return GameObject.Find("/Canvas/Game/Message").GetComponent<Text>().text; }

	[Fact]
	public void M12_SaveSlotsSettingsAndQuitAreReadBackAtTheNextStart()
	{
		Main main = Play(true);
		Click("TopMenu/Button1");
		EngineLoop.Frames(2);
		main.day = 3;
		Main.Characters[2].money = 5000;
		Main.Characters[5].reputation[2] = 42f;
		Click("SetupMenu/Button1");
		Assert.Equal("SAVE GAME", Message());
		main.day = 5;
		Main.Characters[2].money = 7000;
		// The day-5 values are not saved with SetupMenu/Button1. They come back only through
		// TopMenu/Button16 on the third start, while TopMenu/Button2 brings back the day-3 save.
		Click("SetupMenu/Button40");
		Click("SetupMenu/Button42");
		// This is set after the last click, so only the quit can carry it to the next start's
		// Environment.zombieKillerCount.
		Main.Characters[2].zombieKillCount = 7;
		EngineLoop.Quit();

		main = Play(false);
		Assert.True(main.Environment.autoTalk);
		Assert.Equal(7, main.Environment.zombieKillerCount);
		Click("TopMenu/Button2");
		Assert.Equal(3, main.day);
		Assert.Equal(5000, Main.Characters[2].money);
		Assert.Equal(42f, Main.Characters[5].reputation[2]);
		// 25200 s is 07:00. The state is -1 right after loading and becomes 12 two frames later.
		Assert.Equal(25200f, main.datetime);
		Assert.Equal(-1, main.state);
		EngineLoop.Frames(2);
		Assert.Equal(12, main.state);
		Assert.Empty(EngineLoop.exceptions);

		main = Play(false);
		Click("TopMenu/Button16");
		Assert.Equal(5, main.day);
		Assert.Equal(7000, Main.Characters[2].money);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M13_MissionDoneByThePlayerIsListedPaidAtThePrincipalAndReadBack()
	{
		Main main = Play(true);
		Click("TopMenu/Button1");
		EngineLoop.Frames(2);
		Character player = Main.Characters[2];
		GameObject seat = player.myChair;
		seat.AddComponent<chair>();
		GameObject getter = new GameObject("itemGetter");
		getter.transform.SetParent(player.transform, false);
		getter.AddComponent<itemGetter>();
		BoxCollider seatCollider = seat.AddComponent<BoxCollider>();
		seat.transform.position = new Vector3(-40f, 0f, 40f);
		player.transform.position = seat.transform.position;
		// The trigger message is sent by hand each frame until the getter has taken the seat as
		// the object for A, for at most 15 frames.
		for (int i = 0; i < 15 && player.pickupItemObj != seat; i++) {
			EngineLoop.Send(getter, "OnTriggerStay", seatCollider);
			EngineLoop.Frame();
		}
		main._joypadA.onClicked = true;
		EngineLoop.Frame();
		Assert.Equal(1, main.Missions.locked[0]);
		Assert.Same(main.MissionSound, Camera.main.GetComponents<AudioSource>()[0].lastPlayed);
		Assert.StartsWith("You achieved #1 mission", Message());
		Assert.Equal("#1. Sitdown my seat [Get Reward Possible] Reward:$5 5GP", MissionRow(0));
		// Read straight from SaveData under "mis1", so the achieved mission is stored at once
		// without a save click.
		Assert.Equal(1, SaveData.GetClass("mis1", new missionData()).locked[0]);

		int money = player.money;
		Vector3 desk = new Vector3(40f, 0f, 40f);
		GameObject.Find("/School/TeacherRoom/Chair (6)").transform.position = desk;
		Character principal = Main.Characters[Main.TeacherStartNo + Main.classMax + 1];
		for (int i = 0; i < 2; i++) { // the second press finds nothing more to pay
			player.transform.position = desk;
			principal.transform.position = desk;
			main._joypadA.onClicked = true;
			EngineLoop.Frame();
		}
		// The row's "$5" reward arrives as 500 money. locked[0] goes from 1 (achieved) to 2
		// (paid).
		Assert.Equal(money + 500, player.money);
		Assert.Equal(5, main.Missions.GP);
		Assert.Equal(2, main.Missions.locked[0]);

		main = Play(false);
		Assert.Equal(5, main.Missions.GP);
		Assert.Equal("#1. Sitdown my seat [Complete] Reward:$5 5GP", MissionRow(0));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void LoadingAnEmptySlotGivesTheDefaults()
	{
		Main main = Play(true);
		main.day = 4;
		Main.Characters[5].money = 3000;
		Main.Characters[5].reputation[2] = 80f;
		Main.Characters[6].lover = 7;
		// On a fresh game with nothing saved in this slot, loading resets every changed value: day
		// 0, money 1000, reputation 0 and no lovers.
		Click("TopMenu/Button16");
		Assert.Equal(0, main.day);
		Assert.Equal(1000, Main.Characters[5].money);
		Assert.Equal(0f, Main.Characters[5].reputation[2]);
		Assert.All(Main.Characters, c => Assert.Equal(-1, c.lover));
		Assert.Empty(EngineLoop.exceptions);
	}
}
