using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Yandere;

public class ChatAdsTests
{

	/// <summary>
	/// Transform.Find also finds inactive children, which GameObject.Find does not, so windows not
	/// yet open can be reached.
	/// </summary>
	static GameObject Ui(string path) { return GameObject.Find("/Canvas").transform.Find(path).gameObject; }
	static void Click(string path) { Ui(path).GetComponent<Button>().onClick.Invoke(); }

	[Fact]
	public void M15_ChatAndGhostsThroughTheChatServer()
	{
		using (ChatServer server = new ChatServer()) {
			// Set before Game.Start, so every request to game-share.example from the game reaches
			// this server.
			System.Environment.SetEnvironmentVariable("WWW_HOST_MAP", "game-share.example=127.0.0.1:" + server.Port);
			Main main = Game.Start();
			Game.Load(main);
			Click("TopMenu/Button12");   // new game without zombies: the player waits minutes for the ghosts
			EngineLoop.Frames(2);
			Main.CharacterObjects[2].transform.position = new Vector3(1500f, 0f, 0f);   // numbers of four digits
			// The key the player's position is stored under: the name typed plus ":" and
			// uniqueStr.
			string me = "Me:" + main.Environment.uniqueStr;
			Text chat = Ui("Chat/Text").GetComponent<Text>();

			// The chat window shows the room's lines at once; a sent line comes back with the room.
			Click("Game/Button8");
			EngineLoop.Frames(2);
			server.Lines["0"].Add("Ann<>a:hi");
			Ui("Chat/NameField").GetComponent<InputField>().text = "Me";
			Ui("Chat/TextField").GetComponent<InputField>().text = "hello";
			Click("Chat/Button");
			EngineLoop.Frames(3);
			// The server's line comes first, then the player's line as name<>uniqueStr:text.
			Assert.Equal("Ann<>a:hi\nMe<>" + main.Environment.uniqueStr + ":hello", chat.text);
			Assert.StartsWith("1500.0,0.0,0.0,", server.Positions["0"][me]);
			// ChatUpdate polls every 3 seconds.
			server.Lines["0"].Add("Bob<>b:yo");
			// Four seconds is more than one 3-second poll, so at least one poll happens.
			EngineLoop.Seconds(4f);
			Assert.EndsWith("\nBob<>b:yo", chat.text);
			// The next room.
			Click("Chat/Button (2)");
			EngineLoop.Frames(2);
			Assert.Equal(1, main.Environment.chatRoomNo);
			Assert.Equal("", chat.text);
			// Closing the chat stops the polling.
			Click("Chat/Button (1)");
			server.Lines["1"].Add("Cid<>c:late");
			EngineLoop.Seconds(4f);
			Assert.Equal("", chat.text);

			// The ghost window sends the position; food given to a ghost sends a command.
			Click("Game/Button9");
			EngineLoop.Frames(2);
			Ui("Ghost/NameField").GetComponent<InputField>().text = "Me";
			Click("Ghost/Button");
			EngineLoop.Frames(2);
			Assert.True(server.Positions["1"].ContainsKey(me));
			// Other players send their positions: one a short record (skipped); Ann beside the player, empty-handed; Bob
			// away, holding item 3.
			string[] others = { "Cid:c<>1.0,2.0", "Ann:a<>1500.5,0.0,0.0,0.0,1,0,0,0,-1,0.0", "Bob:b<>5.0,0.0,7.0,90.0,0,1,1,0,3,0.0" };
			foreach (string val in others)
				new WWW("http://game-share.example/share.cgi?act=pos&no=1&val=" + WWW.EscapeURL(val));
			// UserUpdate asks for the room's users after 119 waits of 3 s and one of 2 s: the two ghosts, not the player.
			EngineLoop.Seconds(360f);
			Assert.Equal(new[] { "Ann", "Bob", "" }, new[] { main.netGhostName[0].text, main.netGhostName[1].text, main.netGhostName[2].text });
			Assert.Equal(new Vector3(5f, 0f, 7f), main.netGhost[1].transform.position);
			Assert.Equal(90f, main.netGhost[1].transform.eulerAngles.y, 3);
			Assert.Equal(new[] { -1, 3 }, new[] { main.netGhostIsItemHave[0], main.netGhostIsItemHave[1] });
			Main.Characters[2].holdItem = new GameObject("Cake");
			// A click lasts one frame, so it is cleared after one frame; two more frames let the
			// command be sent.
			main._joypadA.onClicked = true;
			EngineLoop.Frame();
			main._joypadA.onClicked = false;
			EngineLoop.Frames(2);
			Assert.Equal(new[] { me + "<>Ann<>give,Cake" }, server.Commands);
			Assert.Null(Main.Characters[2].holdItem);
			Click("Ghost/Button (2)");
			EngineLoop.Frames(2);
			// Unity's == reports a destroyed object as null; Assert.Null would see the object as
			// still there.
			Assert.True(main.netGhost[0] == null);
			Assert.Empty(EngineLoop.exceptions);
		}
	}

	[Fact]
	public void M16_AdsGiveTheirRewardOnlyWhenFinished()
	{
		Main main = Game.Start();
		// The host wires the inspector's ad scripts.
		Assert.True(main.AdsController != null && main.AdsController.admob != null);
		Game.Load(main);

		// A locked item asks for an ad: none ready (AdMob asked), skipped: nothing; finished: unlocked.
		ShowResult[] ends = { ShowResult.Failed, ShowResult.Skipped, ShowResult.Finished };
		for (int i = 0; i < 3; i++) {
			// First pass: no ad ready; then ready, ending Skipped and then Finished. The check at
			// the top of each pass shows nothing was unlocked before the finished ad.
			Advertisement.SetReadyForTest(i > 0, ends[i]);
			Assert.Equal(0, main.Environment.lockItem[0]);
			Click("TopMenu/ScrollView/Content/NekoMimi01/Button");
			Click("Kakunin/Button1");
		}
		Assert.Contains("Log: AdMob: no rewarded ad (2)", EngineLoop.log);
		Assert.Equal(1, main.Environment.lockItem[0]);
		Assert.Same(main.UnLockSprite, main.LockItems[0].sprite);
		Assert.Equal(1, Main.Characters[2].nekoMimi);

		// One interstitial a session.
		Click("TopMenu/Button1");
		EngineLoop.Seconds(3f);
		Assert.Single(EngineLoop.log, l => l == "Log: UnityAds inter show.");

		// The boost: a failed ad gives nothing, a finished one 30 minutes.
		Advertisement.SetReadyForTest(true, ShowResult.Failed);
		Click("SetupMenu/Button39");
		EngineLoop.Frame();
		Assert.Equal(0f, main.Environment.greenTimer);
		Advertisement.SetReadyForTest(true, ShowResult.Finished);
		Click("SetupMenu/Button39");
		EngineLoop.Frame();
		// 30 minutes is 1800 s; a frame has run since, so the timer is a little lower.
		Assert.InRange(main.Environment.greenTimer, 1799f, 1800f);
		// 1799.x seconds shows as 29: the minutes are cut down, not rounded.
		Assert.Equal("Boost 29min", Ui("Game/Timer").GetComponent<Text>().text);

		// Continuing after game over: the player is back on their feet.
		Main.Characters[2].isDead = true;
		Main.isGameOver = true;
		main._joypadB.onClicked = true;
		EngineLoop.Frame();
		main._joypadB.onClicked = false;
		Advertisement.SetReadyForTest(false, ShowResult.Failed);
		Assert.False(Main.Characters[2].isDead || Main.isGameOver);
		Assert.Equal(Main.Characters[2].hpMax, Main.Characters[2].hp);
		Assert.Empty(EngineLoop.exceptions);
	}
}
