/*
 * Drives the menus by invoking UI button onClick handlers, found by path under the root Canvas,
 * then checks the game fields, labels, saved records and opened links that each click changes.
 * Every test first builds a fresh game through Started, which uses a new save folder, runs the
 * loading frames and reseeds Random. The helpers resolve a path (Ui), press a button and step
 * frames (Click), read a label or a panel's own active flag (Label, Shown), walk a setting button
 * through all its values (Cycle) and search a hierarchy by name (Deep). Each test ends by
 * asserting that EngineLoop recorded no exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public class MenuTests
{
	/// <summary>
	/// Game.Start points the persistent-data path at a new random temp folder, so saves from
	/// earlier tests are not seen. Game.Load then finishes loading and reseeds Random with 1, so
	/// later random choices repeat from run to run.
	/// </summary>
	static Main Started()
	{
		Main main = Game.Start();
		Game.Load(main);
		return main;
	}

	static Transform Ui(string path) { return GameObject.Find("/Canvas").transform.Find(path); }

	/// <summary>
	/// Calling onClick directly skips input handling. The two frames let any effect that the
	/// handler leaves to later updates take place before the caller asserts.
	/// </summary>
	static void Click(string path)
	{
		Ui(path).GetComponent<Button>().onClick.Invoke();
		EngineLoop.Frames(2);
	}

	static string Label(string path) { return Ui(path).GetComponent<Text>().text; }

	/// <summary>
	/// activeSelf is the object's own flag, so a panel counts as shown even if a parent were
	/// inactive.
	/// </summary>
	static bool Shown(string panel) { return Ui(panel).gameObject.activeSelf; }

	// Clicks the setup button once round its cycle (back to the setting it had): each click shows the next label.
	static void Cycle(int b, params string[] labels)
	{
		Click("SetupMenu/Button" + b);
		// The first click fixes where the button is in its cycle, so the check does not depend on
		// the default setting. The label's index in the list is the starting point.
		int i = Array.IndexOf(labels, Label("SetupMenu/Button" + b + "/Text"));
		// The label that was read is passed as the failure message, so an unexpected text shows in
		// the report.
		Assert.True(i >= 0, Label("SetupMenu/Button" + b + "/Text"));
		// With three labels and the first click showing index 2, the next two clicks expect
		// indices 0 and 1. The total of labels.Length clicks leaves the setting as it was before
		// the call.
		for (int k = 1; k < labels.Length; k++) {
			Click("SetupMenu/Button" + b);
			Assert.Equal(labels[(i + k) % labels.Length], Label("SetupMenu/Button" + b + "/Text"));
		}
	}

	/// <summary>
	/// Depth-first search that includes t itself and returns the first match in child order, or
	/// null. `if (f)` uses Unity's Object truth test, which is false for null.
	/// </summary>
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
		// Costumes wrap over 14 values. One step forward and two steps back leave cos - 1, written
		// as (cos + 13) % 14 so it stays non-negative. For example, 0 goes to 1, then 0, then 13.
		Assert.Equal((cos + 1) % 14, p.cosNo);
		Click("TopMenu/Button4");
		Click("TopMenu/Button4");
		Assert.Equal((cos + 13) % 14, p.cosNo);
		Click("TopMenu/Button5");
		Assert.Equal((hc + 1) % 10, p.hairColor);
		Click("TopMenu/Button7");
		int h1 = p.hairNo;
		// Hair numbers run from 1 to 16 and wrap at both ends: forward from 16 gives 1, and back
		// from 1 gives 16.
		Assert.Equal(hn >= 16 ? 1 : hn + 1, h1);
		Click("TopMenu/Button6");
		Assert.Equal(h1 <= 1 ? 16 : h1 - 1, p.hairNo);
		Click("TopMenu/Button8");
		Assert.Equal((eye + 1) % 7, p.eyeColor);
		Click("TopMenu/Button9");
		Assert.Equal((meg + 1) % 4, p.megane);
		float y = p.transform.eulerAngles.y;
		Click("TopMenu/Button13");
		// eulerAngles reports y in 0..360, so a 25 degree turn from 350 is expected as 15.
		// Button14 turns the same amount back.
		Assert.Equal((y + 25f) % 360f, p.transform.eulerAngles.y, 2);
		Click("TopMenu/Button14");
		Assert.Equal(y, p.transform.eulerAngles.y, 2);
		Click("TopMenu/Button19");
		Assert.Equal(1, p.hatNo);
		Assert.NotNull(Deep(p.transform, "ArmyHat"));
		Click("TopMenu/Button10");
		// Each link button is checked by the last URL recorded in Application.openedURL.
		Assert.Equal("market://details?id=com.Almetix.SchoolGirlsSimulator", Application.openedURL);
		Click("TopMenu/Button11");
		Assert.Equal("http://twitter.com/almetix", Application.openedURL);
		Click("TopMenu/Button17");
		Assert.Equal("http://www.youtube.com/user/examplechannel/", Application.openedURL);

		// body model: the player is made again for another body
		Click("TopMenu/Button18");
		// The old character object is destroyed. Unity's == treats a destroyed object as null, so
		// the player must be fetched again from Main.Characters.
		Assert.True(p == null);
		p = Main.Characters[2];
		Assert.Equal(new[] { 1, 0 }, new[] { p.sex, p.model });
		Assert.Equal(1, main.Environment.sex);
		Click("TopMenu/Button18");
		// A second press moves to sex 0 with model 1, and Environment keeps the chosen model.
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
		EngineLoop.Seconds(60f);                       // left alone for a minute: no one turns on her, no arrest
		Assert.False(Main.isGameOver);
		Assert.DoesNotContain(Main.Characters, c => c != null && c.type >= 1 && c.type <= 4 && c.state == 4);
		Assert.Empty(EngineLoop.exceptions);

		// new game with zombies, load slot 1 and 2 (time goes back to the morning)
		main = Started();
		// The home waypoint is moved to a known spot, so the start can be checked to place the
		// player there within 1 unit.
		GameObject.Find("WayPoint/home").transform.position = new Vector3(40f, 0f, 40f);
		Click("TopMenu/Button1");
		Assert.False(main.noZombie);
		Assert.Contains(Main.Characters, c => c != null && (c.type == 50 || c.type == 54));
		Assert.True(Vector3.Distance(new Vector3(40f, 0f, 40f), Main.CharacterObjects[2].transform.position) < 1f);
		foreach (string b in new[] { "TopMenu/Button2", "TopMenu/Button16" }) {
			// datetime is pushed to 40000 before each load, so the reset is visible. 25200 seconds
			// is 07:00, and the range allows up to 100 seconds of frames.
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
		// The env reference is taken once, and later asserts read the fields that the menu buttons
		// change through it.
		envData env = main.Environment;
		Cycle(49, "Police 0", "Police 1", "Police 2", "Police 3", "Police 4", "Police 5");
		Cycle(50, "Ghost 3", "Ghost 4", "Ghost 5", "Ghost 6", "Ghost 7", "Ghost 8", "Ghost 9", "Ghost 10");
		Cycle(42, "AutoTalk On", "AutoTalk Off");
		Cycle(43, "Low\nQuality", "Middle\nQuality", "High\nQuality");
		Assert.Equal(new[] { 1280, 720 }, new[] { Screen.width, Screen.height });   // high quality: the full screen again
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
		// After the cycle returns BGM to its start, the main audio source volume equals env.vol1.
		// The sound setting does the same with vol2 on the player's audio source.
		Assert.Equal(env.vol1, main.audioSource.volume);
		Cycle(52, "Sound:100%", "Sound:70%", "Sound:30%", "Sound:Mute");
		Assert.Equal(env.vol2, Main.Characters[2].audioSource.volume);
		Cycle(12, "AutoMode", "ManualMode");
		Assert.Equal(Label("SetupMenu/Button12/Text") == "AutoMode", Main.Auto);
		// The language button steps through three values, so three presses come back round.
		// Main.English and Main.Spanish follow the last choice.
		foreach (string lang in new[] { "Japanese", "Spanish", "English" }) {
			Click("SetupMenu/Button23");
			Assert.Equal(lang, Label("SetupMenu/Button23/Text"));
		}
		Assert.True(Main.English && !Main.Spanish);
		Assert.True(Shown("SetupMenu") && Main.pause);        // still open, the game paused under it
		Click("SetupMenu/Button26");
		// VR on hides the joypad and narrows the main camera's viewport to half width; VR off
		// shows the joypad again.
		Assert.Equal("VR On", Label("SetupMenu/Button26/Text"));
		Assert.False(Shown("Game/Joypad"));
		Assert.Equal(0.5f, Camera.main.rect.width);
		Click("SetupMenu/Button26");
		Assert.Equal("VR Off", Label("SetupMenu/Button26/Text"));
		Assert.True(Shown("Game/Joypad"));
		// The chat toggle flips env.chatOnOff and the Game/Button8 visibility together. Pressing
		// it twice leaves both as they were.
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
		// One step up from the 0.5 floor gives 1 in Main.speed4.
		Assert.Equal(1f, Main.speed4);

		// revive everyone
		Character dead = Main.Characters[10];
		// Character 10 is marked dead by hand. Button44 clears isDead and sets state 0.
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
		// With a null default, a non-null result means that Button1 wrote the "p1" key; Button40
		// writes "p2". Each save also closes the setup menu.
		Assert.NotNull(SaveData.GetClass<PlayerData>("p1", null));
		Click("Game/Button1");
		Click("SetupMenu/Button40");
		Assert.NotNull(SaveData.GetClass<PlayerData>("p2", null));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M8_GameHud_SetupDialogMissionsAndWindows()
	{
		// Maps the game's web host to a local address for the ghost and chat windows. It is read
		// at start, so it is set before Started and cleared at the end.
		System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", "game-share.example=127.0.0.1:9");
		Main main = Started();
		Click("TopMenu/Button1");
		// Each pair is a HUD button number and its panel. The same button opens the panel with the
		// game paused and closes it with the game running again.
		foreach (var w in new[] { (1, "SetupMenu"), (4, "Mission"), (7, "SmartPhone"), (10, "Move") }) {
			Click("Game/Button" + w.Item1);
			Assert.True(Shown(w.Item2) && Main.pause, w.Item2);
			Click("Game/Button" + w.Item1);
			Assert.False(Shown(w.Item2) || Main.pause, w.Item2);
		}
		Click("Game/Button4");
		Click("Mission/Button1");
		Assert.False(Shown("Mission") || Main.pause);

		// back to the top menu through the dialog: no, then yes (the scene is loaded again)
		Click("Game/Button2");
		Assert.True(Shown("Kakunin") && Main.pause);
		Assert.Equal("Are you sure?\ngo back to TopMenu?", Label("Kakunin/Text"));
		Click("Kakunin/Button2");
		Assert.False(Shown("Kakunin") || Main.pause);
		// SceneManager.loads counts scene loads. "No" must leave it unchanged, and "yes" raises it
		// by exactly one.
		int loads = UnityEngine.SceneManagement.SceneManager.loads;
		Click("Game/Button2");
		Click("Kakunin/Button1");
		Assert.Equal(loads + 1, UnityEngine.SceneManagement.SceneManager.loads);

		// wash clothes, help hint
		GameObject player = Main.CharacterObjects[2];
		// One paint mark is put on the player, so washing (Button5) can be seen bringing the count
		// to 0.
		iRobi.UVPaint.Create(player, Vector3.zero, Quaternion.identity, null, null);
		Click("Game/Button5");
		Assert.Equal(0, iRobi.UVPaint.Count(player));
		// The message is cleared first, so a non-empty text proves that Button6 wrote a hint.
		Ui("Game/Message").GetComponent<Text>().text = "";
		Click("Game/Button6");
		Assert.NotEqual("", Label("Game/Message"));

		// chat and ghosts
		main.Environment.chatUserName = "Ayano";
		Click("Game/Button8");
		Assert.True(Shown("Chat"));
		Assert.Equal("Ayano", main.ChatNameField.text);
		Click("Chat/Button (1)");
		Assert.False(Shown("Chat"));
		Click("Game/Button9");
		Assert.True(Shown("Ghost"));
		// Opening the ghost window fills the first ghostMax slots of netGhost.
		Assert.All(main.netGhost.Take(main.Environment.ghostMax), g => Assert.True(g != null));
		Click("Ghost/Button (2)");
		Assert.False(Shown("Ghost"));
		System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", null);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M9_MoveMenu_WarpsTimeAndWeather()
	{
		Main main = Started();
		Click("TopMenu/Button12");
		Transform player = Main.CharacterObjects[2].transform;
		// Pairs a Move button number with the object it warps the player to.
		var warps = new[] { (2, Main.studentChair[2]), (3, GameObject.Find("/WayPoint/way")), (4, GameObject.Find("/WayPoint/way2")),
			(5, GameObject.Find("/WayPoint/pool")), (22, GameObject.Find("/School/shop2")), (24, GameObject.Find("/WayPoint/SpawnP")),
			(27, GameObject.Find("/WayPoint/home")), (32, GameObject.Find("/WayPoint/game")), (33, GameObject.Find("/WayPoint/karate")),
			(34, GameObject.Find("/WayPoint/dress")), (35, GameObject.Find("/WayPoint/teachers")), (41, GameObject.Find("/WayPoint/Gym1")),
			(47, GameObject.Find("/WayPoint/Cafe")), (48, GameObject.Find("/WayPoint/nurse4")), (50, GameObject.Find("WayPoint/Sea")),
			(51, GameObject.Find("liftStart")), (56, GameObject.Find("WayPoint/Fire")) };
		foreach (var w in warps) {
			// Each target goes to its own spot (x = 3 × button, z 100; button 22 gives (66, 0,
			// 100)). A warp that lands elsewhere or does not move fails the 0.5 check.
			w.Item2.transform.position = new Vector3(w.Item1 * 3f, 0f, 100f);
			Click("Game/Button10");
			Click("Move/Button" + w.Item1);
			Assert.True(Vector3.Distance(w.Item2.transform.position, player.position) < 0.5f, "warp " + w.Item1);
			Assert.False(Shown("Move") || Main.pause);
		}

		float t = main.datetime;
		// Button16 advances the clock by one hour: 3600 seconds plus up to 100 seconds of frames.
		Click("Move/Button16");
		Assert.InRange(main.datetime - t, 3600f, 3700f);
		EngineLoop.Seconds(3f);                        // 08:00, the first lesson: every pupil in class sits at the desk
		// FindAll keeps pupils other than character 2 that are in state 11 after the bell. The
		// count check rules out an empty or single-class list passing the All check trivially.
		var pupils = Main.Characters.FindAll(c => c.type == 0 && c.CharNo != 2 && c.state == 11);
		Assert.True(pupils.Count > Main.classStudentMax);
		Assert.All(pupils, c => Assert.True(c.anim.GetBool("SitDown") || c.anim.GetBool("SitDown2")));
		Assert.Empty(EngineLoop.exceptions);
		// Button49 takes the clock back to within 100 seconds of t.
		Click("Move/Button49");
		Assert.InRange(main.datetime - t, 0f, 100f);
		// Buttons 28, 29 and 30 set main.state directly to 16, 15 and 13.
		Click("Move/Button28");
		Assert.Equal(16, main.state);
		Click("Move/Button29");
		Assert.Equal(15, main.state);
		Click("Move/Button30");
		Assert.Equal(13, main.state);
		int day = main.day;
		// Button19 starts the next day and resets the clock to 07:00 (25200 s).
		Click("Move/Button19");
		Assert.Equal(day + 1, main.day);
		Assert.InRange(main.datetime, 25200f, 25300f);

		// weather: thunderstorm, rain, sun shower, sunny
		Click("Move/Button53");
		// whether 1 with both objects means thunderstorm, and rain keeps only whether1. Sun shower
		// is whether 0 with whether1, and sunny clears both.
		Assert.True(main.whether == 1 && main.whether1 != null && main.whether2 != null);
		Click("Move/Button54");
		Assert.True(main.whether == 1 && main.whether1 != null && main.whether2 == null);
		Click("Move/Button55");
		Assert.True(main.whether == 0 && main.whether1 != null);
		Click("Move/Button52");
		Assert.True(main.whether == 0 && main.whether1 == null && main.whether2 == null);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M10_SmartPhone_ContactsCallTimelineDelete()
	{
		Main main = Started();
		Click("TopMenu/Button1");
		// Email entries 5 and 9 make characters 5 and 9 contacts, listed in that order. Index 5
		// shows as " Class1 #6 ", a number one higher.
		main.Environment.email[5] = 1;
		main.Environment.email[9] = 1;
		Transform view = Ui("SmartPhone/ScrollView/Content");
		Click("Game/Button7");
		Click("SmartPhone/Button2");
		Assert.Equal(2, view.childCount);
		Assert.Contains(" Class1 #6 ", view.GetChild(0).GetComponentInChildren<Text>().text);

		// calling a free contact: she comes (state 21); a busy one says sorry
		Character c5 = Main.Characters[5];
		// The first button of a row calls the contact. A free contact (state 0) gets state 21 and
		// reportNo 2, replies in the message, and the phone closes unpaused.
		c5.state = 0;
		view.GetChild(0).GetComponentsInChildren<Button>()[0].onClick.Invoke();
		EngineLoop.Frames(2);
		Assert.Equal(21, c5.state);
		Assert.Equal(2, c5.reportNo);
		Assert.EndsWith("\"I'm comming\"", Label("Game/Message"));
		Assert.False(Shown("SmartPhone") || Main.pause);
		// Character 9, set to state 12 and listed second, answers busy.
		Main.Characters[9].state = 12;
		Click("Game/Button7");
		Click("SmartPhone/Button2");
		view.GetChild(1).GetComponentsInChildren<Button>()[0].onClick.Invoke();
		EngineLoop.Frames(2);
		Assert.EndsWith("\"I'm sorry,I'm busy\"", Label("Game/Message"));

		// timelines: the contact's and the player's own
		Click("Game/Button7");
		Click("SmartPhone/Button2");
		// The second button of a row replaces the list with that contact's timeline: a header row,
		// then the call entry. Button3 shows the player's own timeline with three rows.
		view.GetChild(0).GetComponentsInChildren<Button>()[1].onClick.Invoke();
		EngineLoop.Frames(2);
		Assert.EndsWith(" timeline", view.GetChild(0).GetComponentInChildren<Text>().text);
		Assert.StartsWith("I'm comming to:", view.GetChild(1).GetComponentInChildren<Text>().text);
		Click("SmartPhone/Button3");
		Assert.Equal(3, view.childCount);
		Assert.StartsWith("Come here to:", view.GetChild(1).GetComponentInChildren<Text>().text);

		// deleting a contact: gone from the list and the saved settings
		Click("SmartPhone/Button2");
		// The third button deletes the contact. The list keeps one row, and the "env1" record
		// already has email[5] at 0.
		view.GetChild(0).GetComponentsInChildren<Button>()[2].onClick.Invoke();
		EngineLoop.Frames(2);
		Assert.Equal(1, view.childCount);
		Assert.Equal(0, SaveData.GetClass<envData>("env1", null).email[5]);
		Click("SmartPhone/Button1");
		Assert.False(Shown("SmartPhone"));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M11_LockItems_UnlockedPutOnLockedAsksForAd()
	{
		Main main = Started();
		Character p = Main.Characters[2];
		// lockItem[0] at 0 keeps the NekoMimi01 item locked. Clicking it opens the dialog, and
		// confirming closes the dialog without unlocking or wearing the item.
		Assert.Equal(0, main.Environment.lockItem[0]);
		Click("TopMenu/ScrollView/Content/NekoMimi01/Button");
		Assert.True(Shown("Kakunin"));
		Assert.Equal("You can get the item\nif you watch a ad video", Label("Kakunin/Text"));
		Assert.Equal(0, p.nekoMimi);
		Click("Kakunin/Button1");
		Assert.False(Shown("Kakunin"));
		Assert.Equal(0, main.Environment.lockItem[0]);

		// Once unlocked, the item button toggles it: nekoMimi 1 with a Neko01 object under the
		// player, then 0 with the object gone.
		main.Environment.lockItem[0] = 1;
		Click("TopMenu/ScrollView/Content/NekoMimi01/Button");
		Assert.Equal(1, p.nekoMimi);
		Assert.NotNull(Deep(p.transform, "Neko01"));
		Click("TopMenu/ScrollView/Content/NekoMimi01/Button");
		Assert.Equal(0, p.nekoMimi);
		Assert.Null(Deep(p.transform, "Neko01"));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void M14_Languages_LabelsAndNames()
	{
		// Each entry gives a system language and the expected texts of three labels in that
		// language.
		var langs = new[] {
			(SystemLanguage.English, "<< Costume", "Lunch Time", "Return to Game"),
			(SystemLanguage.Japanese, "<< 服装", "昼休み", "ゲームに戻る"),
			(SystemLanguage.Spanish, "<< Ropa", "Hora del almuerzo", "Volver al juego") };
		string[] names = new string[3];
		try {
			for (int i = 0; i < langs.Length; i++) {
				// The language is set before Started because the game picks its texts at start.
				// The finally block restores English for the tests that follow.
				Application.systemLanguage = langs[i].Item1;
				Started();
				Assert.Equal(langs[i].Item2, Label("TopMenu/Button4/Text"));
				Assert.Equal(langs[i].Item3, Label("Move/Button28/Text"));
				Assert.Equal(langs[i].Item4, Label("SetupMenu/Button18/Text"));
				// Character 5's status text is kept per language for the comparisons after the
				// loop.
				names[i] = Main.Characters[5].StatusText.text;
				Assert.Empty(EngineLoop.exceptions);
			}
		} finally { Application.systemLanguage = SystemLanguage.English; }
		Assert.EndsWith("\n(Class1 #6)", names[0]);
		Assert.EndsWith("(1組#6)", names[1]);
		// English and Spanish give the same name text, while the Japanese name part differs from
		// the English first line.
		Assert.Equal(names[0], names[2]);
		Assert.NotEqual(names[0].Split('\n')[0], names[1].Split('(')[0]);
	}
}
