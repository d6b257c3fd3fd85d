using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public class MenuTests
{
	static Main Started()
	{
		Main main = Game.Start();
		// The npc prefab as Unity serializes it: its reputation array is empty, not missing (zombies are made from it).
		((GameObject)Resources.Load("Yandere/npc")).GetComponent<Character>().reputation = new float[0];
		while (!main.loadComplete) EngineLoop.Frame();
		return main;
	}

	static Transform Ui(string path) { return GameObject.Find("/Canvas").transform.Find(path); }

	static void Click(string path)
	{
		Ui(path).GetComponent<Button>().onClick.Invoke();
		EngineLoop.Frames(2);
	}

	static string Label(string path) { return Ui(path).GetComponent<Text>().text; }

	static bool Shown(string panel) { return Ui(panel).gameObject.activeSelf; }

	// Clicks the setup button round its whole cycle: each click shows the next label of the cycle.
	static void Cycle(int b, params string[] labels)
	{
		Click("SetupMenu/Button" + b);
		int i = Array.IndexOf(labels, Label("SetupMenu/Button" + b + "/Text"));
		Assert.True(i >= 0, Label("SetupMenu/Button" + b + "/Text"));
		for (int k = 1; k <= labels.Length; k++) {
			Click("SetupMenu/Button" + b);
			Assert.Equal(labels[(i + k) % labels.Length], Label("SetupMenu/Button" + b + "/Text"));
		}
	}

	static Transform Deep(Transform t, string name)
	{
		if (t.name == name) return t;
		foreach (Transform c in t) { Transform f = Deep(c, name); if (f) return f; }
		return null;
	}

	[Fact]
	public void M6_TopMenu_LookLinksNewGameAndLoad()
	{
		Main main = Started();
		Character p = Main.Characters[2];
		Assert.Equal(0, p.sex);
		int cos = p.cosNo, hc = p.hairColor, hn = p.hairNo, eye = p.eyeColor, meg = p.megane;
		Click("TopMenu/Button15");
		Assert.Equal((cos + 1) % 14, p.cosNo);
		Click("TopMenu/Button4");
		Click("TopMenu/Button4");
		Assert.Equal((cos + 13) % 14, p.cosNo);
		Click("TopMenu/Button5");
		Assert.Equal((hc + 1) % 10, p.hairColor);
		Click("TopMenu/Button7");
		int h1 = p.hairNo;
		Assert.Equal(hn >= 16 ? 1 : hn + 1, h1);
		Click("TopMenu/Button6");
		Assert.Equal(h1 <= 1 ? 16 : h1 - 1, p.hairNo);
		Click("TopMenu/Button8");
		Assert.Equal((eye + 1) % 7, p.eyeColor);
		Click("TopMenu/Button9");
		Assert.Equal((meg + 1) % 4, p.megane);
		float y = p.transform.eulerAngles.y;
		Click("TopMenu/Button13");
		Assert.Equal((y + 25f) % 360f, p.transform.eulerAngles.y, 2);
		Click("TopMenu/Button14");
		Assert.Equal(y, p.transform.eulerAngles.y, 2);
		Click("TopMenu/Button19");
		Assert.Equal(1, p.hatNo);
		Assert.NotNull(Deep(p.transform, "ArmyHat"));
		Click("TopMenu/Button10");
		Assert.Equal("market://details?id=com.Almetix.SchoolGirlsSimulator", Application.openedURL);
		Click("TopMenu/Button11");
		Assert.Equal("http://twitter.com/almetix", Application.openedURL);
		Click("TopMenu/Button17");
		Assert.Equal("http://www.youtube.com/user/examplechannel/", Application.openedURL);

		// body model: the player is made again for another body
		Click("TopMenu/Button18");
		Assert.True(p == null);
		p = Main.Characters[2];
		Assert.Equal(new[] { 1, 0 }, new[] { p.sex, p.model });
		Assert.Equal(1, main.Environment.sex);
		Click("TopMenu/Button18");
		Assert.Equal(new[] { 0, 1 }, new[] { Main.Characters[2].sex, Main.Characters[2].model });
		Assert.Equal(1, main.Environment.model);

		// new game without zombies: the zombie types are gone
		Assert.Contains(Main.Characters, c => c != null && (c.type == 50 || c.type == 54));
		Click("TopMenu/Button12");
		Assert.True(main.noZombie);
		Assert.DoesNotContain(Main.Characters, c => c != null && (c.type == 50 || c.type == 54));
		Assert.False(Shown("TopMenu"));
		Assert.True(Shown("Game"));
		Assert.False(Main.isTopMenu);
		Assert.Empty(EngineLoop.exceptions);

		// new game with zombies, load slot 1 and 2 (time goes back to the morning)
		main = Started();
		GameObject.Find("WayPoint/home").transform.position = new Vector3(40f, 0f, 40f);
		Click("TopMenu/Button1");
		Assert.False(main.noZombie);
		Assert.Contains(Main.Characters, c => c != null && (c.type == 50 || c.type == 54));
		Assert.True(Vector3.Distance(new Vector3(40f, 0f, 40f), Main.CharacterObjects[2].transform.position) < 1f);
		foreach (string b in new[] { "TopMenu/Button2", "TopMenu/Button16" }) {
			main.datetime = 40000f;
			Click(b);
			Assert.InRange(main.datetime, 25200f, 25300f);
			Assert.StartsWith("Load Game", Label("Game/Message"));
		}
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M7_SetupMenu_SettingsSlotsAndNames()
	{
		Main main = Started();
		Click("TopMenu/Button1");
		Click("Game/Button1");
		Assert.True(Shown("SetupMenu"));
		envData env = main.Environment;
		Cycle(49, "Police 0", "Police 1", "Police 2", "Police 3", "Police 4", "Police 5");
		Cycle(50, "Ghost 3", "Ghost 4", "Ghost 5", "Ghost 6", "Ghost 7", "Ghost 8", "Ghost 9", "Ghost 10");
		Cycle(42, "AutoTalk On", "AutoTalk Off");
		Cycle(43, "Low\nQuality", "Middle\nQuality", "High\nQuality");
		Cycle(45, "AutoCam On", "AutoCam Off");
		Cycle(46, "Shadow On", "Shadow Off");
		Cycle(37, "Blood Cloths\nOK", "Blood Cloths\nNG");
		Cycle(38, "First Person\nView On", "First Person\nView Off");
		Cycle(31, "Cat On", "Cat Off");
		Cycle(13, "BloodOK", "BloodNG");
		Cycle(21, "Zombie 0/h", "Zombie 1/h", "Zombie 2/h", "Zombie 3/h", "Zombie 4/h");
		Cycle(25, "RightPad\nAxis 3,4", "RightPad\nAxis 3,5", "RightPad\nAxis 4,5");
		Cycle(53, "Outline On", "Outline Off");
		Cycle(36, "Camera Rotate\nSpeed = 0.2", "Camera Rotate\nSpeed = 0.3", "Camera Rotate\nSpeed = 0.4", "Camera Rotate\nSpeed = 0.5",
			"Camera Rotate\nSpeed = 0.6", "Camera Rotate\nSpeed = 0.7", "Camera Rotate\nSpeed = 0.8", "Camera Rotate\nSpeed = 0.9",
			"Camera Rotate\nSpeed = 1.0", "Camera Rotate\nSpeed = 1.1", "Camera Rotate\nSpeed = 1.2", "Camera Rotate\nSpeed = 1.3",
			"Camera Rotate\nSpeed = 1.4", "Camera Rotate\nSpeed = 1.5");
		Cycle(17, "BGM:100%", "BGM:70%", "BGM:30%", "BGM:Mute");
		Assert.Equal(env.vol1, main.audioSource.volume);
		Cycle(52, "Sound:100%", "Sound:70%", "Sound:30%", "Sound:Mute");
		Assert.Equal(env.vol2, Main.Characters[2].audioSource.volume);
		Cycle(12, "AutoMode", "ManualMode");
		Assert.Equal(Label("SetupMenu/Button12/Text") == "AutoMode", Main.Auto);
		foreach (string lang in new[] { "Japanese", "Spanish", "English" }) {
			Click("SetupMenu/Button23");
			Assert.Equal(lang, Label("SetupMenu/Button23/Text"));
		}
		Assert.True(Main.English && !Main.Spanish);
		Click("Game/Button1");
		Click("Game/Button1");
		bool chat = env.chatOnOff;
		Click("SetupMenu/Button51");
		Assert.Equal(!chat, env.chatOnOff);
		Assert.Equal(!chat, Shown("Game/Button8"));
		Click("SetupMenu/Button51");
		Assert.Equal(chat, Shown("Game/Button8"));

		// speeds: up to 7 at most, down to 0.5 at least
		for (int i = 0; i < 8; i++) Click("SetupMenu/Button14");
		Assert.Equal("systemSpeed:7", Label("SetupMenu/Speed"));
		for (int i = 0; i < 8; i++) Click("SetupMenu/Button15");
		Assert.Equal("systemSpeed:0.5", Label("SetupMenu/Speed"));
		Click("SetupMenu/Button14");
		Assert.Equal(1f, Main.speed4);

		// revive everyone
		Character dead = Main.Characters[10];
		dead.isDead = true;
		dead.state = 99;
		Click("SetupMenu/Button44");
		Assert.False(dead.isDead);
		Assert.Equal(0, dead.state);

		// the names, kept when going back to the game
		Ui("SetupMenu/UserName").GetComponent<InputField>().text = "Ayano";
		Ui("SetupMenu/LoverName").GetComponent<InputField>().text = "Taro";
		Click("SetupMenu/Button18");
		Assert.False(Shown("SetupMenu"));
		Assert.False(Main.pause);
		Assert.Equal("Ayano", SaveData.GetClass<envData>("env1", null).userName);
		Assert.Equal("Taro", env.loverName);

		// save slots
		Click("Game/Button1");
		Click("SetupMenu/Button1");
		Assert.False(Shown("SetupMenu"));
		Assert.NotNull(SaveData.GetClass<PlayerData>("p1", null));
		Click("Game/Button1");
		Click("SetupMenu/Button40");
		Assert.NotNull(SaveData.GetClass<PlayerData>("p2", null));
		Assert.Empty(EngineLoop.exceptions);
	}
}
