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
		// The npc prefab as Unity serializes it: its reputation array is empty, not missing (zombies are made from it).
		((GameObject)Resources.Load("Yandere/npc")).GetComponent<Character>().reputation = new float[0];
		while (!main.loadComplete) EngineLoop.Frame();
		EngineLoop.Frames(5);
		return main;
	}

	// A new start of the player on the same saved data.
	static Main Restart()
	{
		SaveData.Forget();
		return Example.Host.Start();
	}

	static void Click(string path)
	{
		GameObject.Find("/Canvas").transform.Find(path).GetComponent<Button>().onClick.Invoke();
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
		Click("SetupMenu/Button40");
		Click("SetupMenu/Button42");
		Main.Characters[2].zombieKillCount = 7;
		EngineLoop.Quit();

		main = Play(false);
		Assert.True(main.Environment.autoTalk);
		Assert.Equal(7, main.Environment.zombieKillerCount);
		Click("TopMenu/Button2");
		Assert.Equal(3, main.day);
		Assert.Equal(5000, Main.Characters[2].money);
		Assert.Equal(42f, Main.Characters[5].reputation[2]);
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
}
