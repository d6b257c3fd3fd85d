/*
 * Sets up the game's main component when the scene loads. Awake reads the saved settings and
 * missions, picks a language from the system language, loads the character prefabs, looks up scene
 * objects by path, and spawns three characters, giving the saved appearance to the player entry.
 * Start, which Unity runs after every Awake, hooks the UI buttons to onButtonClick with a menu
 * number and an event number. The canvas panels are switched on before any lookup because
 * GameObject.Find skips inactive objects; at the end of Start every panel except TopMenu is
 * switched off again. OnApplicationQuit calls envSave, and getBloodFlush paints a throttled decal
 * in front of character 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using iRobi;
using UnityStandardAssets.ImageEffects;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
namespace Yandere
{
	public partial class Main : MonoBehaviour {
		private void Awake()
		{
			iOS = false;
			// The iOS flag decides below which chat and debug buttons are hidden, whether chat
			// fields and routines are set up, and whether the early-launch limits apply.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				iOS = true;
			}
			// The physics step is 0.03 s, about 33 physics updates per second, while rendering
			// aims for 60 frames per second.
			Time.fixedDeltaTime = 0.03f;
			Application.targetFrameRate = 60;

			canvas = GameObject.Find ("/Canvas");
			canvas.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;

			shadow = GameObject.Find ("shadow");
			Lang = 0;

			// Lang stays 0 for any system language other than Japanese or Spanish. Spanish sets
			// both English and Spanish to true, so it also takes the setupEnglish path further
			// down; only Japanese leaves English false.
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				Lang=1;
			}
			if (Application.systemLanguage == SystemLanguage.Spanish) {
				Lang=2;
			}
			if (Lang == 0) { //eng
				English = true;
				Spanish = false;
			}
			if (Lang == 1) { //jap
				English = false;
				Spanish = false;
			}
			if (Lang == 2) { //spanish
				English = true;
				Spanish = true;
			}

			isAdOK = true;

			// Environment2 is read from the save key "env1", with a new envData as the default.
			// Every read of Environment below comes after envCopy, so this order has to stay.
			Environment = new envData ();
			Environment2 = SaveData.GetClass ("env1", new envData ());
			envCopy ();

			Debug.Log ("unique=" + Environment.uniqueStr);
			axis=Environment.axis;

			BloodOk=Environment.BloodOK;
			ZombieSpawn = Environment.ZombieSpawn;

			uuid = Environment.uuid;
			catCount=Environment.isCat;

			// The count is only raised in memory here; OnApplicationQuit is the point where
			// envSave is called.
			Environment.playCount++;

			appTime = 3600;
			isZombie = false;
			// These four arrays have 15 slots each and are indexed together, one slot per entry.
			netGhost = new GameObject[15];
			netGhostName = new TextMesh[15];
			netGhostNameOutline = new TextMesh[15];
			netGhostIsItemHave = new int[15];
			// Resources.Load returns null when no asset exists at a path, and the cast then leaves
			// the prefab field null.
			PlayerPrefab= (GameObject)Resources.Load ("Yandere/f02_h_tomoka");
			MalePlayerPrefab=(GameObject)Resources.Load ("Yandere/m01_h_satosi");
			AltPlayerPrefab=(GameObject)Resources.Load ("Yandere/f05_h_satomi");
			ZomOyajiPrefab= (GameObject)Resources.Load ("Yandere/ZomOyaji");
			MalePrefab=(GameObject)Resources.Load ("Yandere/m01_h");
			FemalePrefab=(GameObject)Resources.Load ("Yandere/f02_h");
			SakuraPrefab=(GameObject)Resources.Load ("Yandere/sakura");
			NaokoPrefab=(GameObject)Resources.Load ("Yandere/naoko");
			Spawn = GameObject.Find ("/WayPoint/Spawn");
			Spawn2 = GameObject.Find ("/WayPoint/Spawn2");
			SpawnZ = GameObject.Find ("/WayPoint/SpawnZ");
			SpawnZ2 = GameObject.Find ("/WayPoint/SpawnZ2");
			SpawnZ3 = GameObject.Find ("/WayPoint/SpawnZ3");
			spawnZ3flag = false;

			// There is one row of 20 strings per player, and timeLineIndex holds one int per
			// player.
			timeLine = new string[maxPlayer, 20];
			timeLineIndex = new int[maxPlayer];
			loadMultiLang ();

			// Only the MeshRenderer of Respawn-tagged objects is turned off, so the markers are
			// invisible but their transforms stay in the scene. Objects without a MeshRenderer are
			// skipped.
			GameObject[] respawn = GameObject.FindGameObjectsWithTag ("Respawn");
			foreach (GameObject go in respawn) {
				if(go.GetComponent<MeshRenderer> ()){
					go.GetComponent<MeshRenderer> ().enabled = false;
				}
			}
			// This throws if the main camera has no child named "Camera".
			subCamera = Camera.main.transform.Find ("Camera").gameObject;
			subCamera.SetActive (false);

			unknown = false;
			paintTimer = 0;
			isGunUse = false;
			isDebug = false;
			isTopMenu = true;
			pause = false;
			// Each panel is switched on here so that the GameObject.Find calls below can reach the
			// buttons, fields and text under them, since Find does not return inactive objects.
			SetActive (canvas, "TopMenu", true);
			SetActive (canvas, "SetupMenu", true);
			SetActive (canvas, "Move", true);
			SetActive (canvas, "Game", true);
			SetActive (canvas, "Mission", true);
			SetActive (canvas, "Kakunin", true);
			SetActive (canvas, "SmartPhone", true);
			SetActive (canvas, "Chat", true);
			SetActive (canvas, "Ghost", true);

			liftStart = GameObject.Find ("/liftStart");
			liftGoal = GameObject.Find ("/liftGoal");
			// This button is hidden on every platform.
			GameObject.Find ("/Canvas/SetupMenu/Button20").SetActive (false);

			// On iOS the chat fields are never looked up and the three routine fields are never
			// assigned here, so code that uses them has to respect the same iOS check.
			if (iOS) {
				// for ios
				Environment.chatOnOff = false;
				GameObject.Find ("/Canvas/Game/Button8").SetActive (false);
				GameObject.Find ("/Canvas/Game/Button9").SetActive (false);
				GameObject.Find ("/Canvas/SetupMenu/Button51").SetActive (false); //chat
				GameObject.Find ("/Canvas/SetupMenu/Button50").SetActive (false); //debug
			}
			else{
				ChatNameField = GameObject.Find("/Canvas/Chat/NameField").GetComponent<InputField>();
				ChatTextField = GameObject.Find("/Canvas/Chat/TextField").GetComponent<InputField>();
				ChatText= GameObject.Find("/Canvas/Chat/Text").GetComponent<Text>();
				preChatText = string.Empty;
				GhostNameField = GameObject.Find("/Canvas/Ghost/NameField").GetComponent<InputField>();
				// Only the returned values are stored; nothing in this file starts them.
				chatRoutine= ChatUpdate ();
				ghostRoutine = UserUpdate ();
				cmdRoutine = CmdUpdate ();
			}
			// playCount has already been raised above. With a stored count of 0, the first launch
			// sees 1. Counts 1 to 9 take this stricter branch, counts 10 to 12 take the lighter
			// one, and 13 and above take neither.
			if (iOS && Environment.playCount < 10) {
				BloodOk = false;			
				Environment.BloodOK2 = false;
				GameObject.Find ("/Items").SetActive (false);
				GameObject.Find ("/ShopItems").SetActive (false);
				GameObject.Find ("/Canvas/SetupMenu/Button13").SetActive (false); //homura
				GameObject.Find ("/Canvas/SetupMenu/Button37").SetActive (false); //blood
				GameObject.Find ("/Canvas/SetupMenu/Button49").SetActive (false); //zombie spawn
				// Entries 36, 39 and 42 of both mission string tables are overwritten before
				// loadMission and the language setup run, so those later steps see the new values.
				missionJ [36] = "1";
				missionJ [39] = "5";
				missionJ [42] = "30";
				missionE [36] = "1";
				missionE [39] = "5";
				missionE [42] = "30";
			}
			else if (iOS && Environment.playCount < 13) {
				BloodOk = false;			
				Environment.BloodOK2 = false;
				GameObject.Find ("/Canvas/SetupMenu/Button13").SetActive (false); //homura
				GameObject.Find ("/Canvas/SetupMenu/Button37").SetActive (false); //blood
				GameObject.Find ("/Items").SetActive (false);
			}
			MobileView = GameObject.Find("/Canvas/SmartPhone/ScrollView/Content");
			PlayerNameField = GameObject.Find("/Canvas/SetupMenu/UserName");
			LoverNameField = GameObject.Find("/Canvas/SetupMenu/LoverName");
			GreenTimerText = GameObject.Find("/Canvas/Game/Timer").GetComponent<Text>();
			GreenTimerText.text = string.Empty;

			// Lock Item
			Debug.Log ("lockitem=" + Environment.lockItem.Length);
			Debug.Log ("lockitems=" + LockItems.Length);
			// The loop runs over LockItems.Length and indexes Environment.lockItem with the same
			// i, so lockItem must be at least that long or this throws IndexOutOfRangeException.
			// Any value other than 0 or 1 leaves the sprite unchanged.
			for (int i = 0; i < LockItems.Length; i++) {
				if (Environment.lockItem [i] == 0) {
					LockItems [i].sprite = LockSprite;
				}
				if (Environment.lockItem [i] == 1) {
					LockItems [i].sprite = UnLockSprite;
				}
			}

			// mission
			mission = new List <GameObject> ();
			// Mission progress is loaded from the save key "mis1", with a new missionData as the
			// default when nothing is stored.
			Missions = SaveData.GetClass ("mis1", new missionData ());
			loadMission ();

			// English is false only for Lang 1, so only Japanese gets setupJapanese.
			if (!English) {
				setupJapanese (); //japanese ver
			} else {
				setupEnglish ();
			}

			SunLight = GameObject.Find ("Directional light").GetComponent<Light> ();

			loadComplete = false;
			isGameOver = false;
			// The main camera must carry at least two AudioSource components, or the index [1]
			// throws.
			audioSource = Camera.main.GetComponents<AudioSource>()[0];
			audioSource2 = Camera.main.GetComponents<AudioSource>()[1];
			
			usedNames = new Hashtable ();
			CharacterObjects = new List<GameObject> ();
			Characters = new List<Character> ();
			home = new List<GameObject> ();
			chIndex = 0;
			
			bodyParts = new List < GameObject >();
			studentChair = new List < GameObject >();
			// The fixed seed makes the random draws inside the spawn calls repeat on every launch.
			// Later UnityEngine.Random users, such as getUniqueStr, continue from this same
			// sequence.
			UnityEngine.Random.seed = 2;
			// The code after these three calls reads Characters[playerNo] and index 2 of both
			// lists, so those entries must exist once the calls return.
			spawn (0);
			spawn (0);
			spawn (0);
			// The saved appearance is written to the playerNo entry, but setupHair and Body below
			// use index 2 directly, so they show these values only when playerNo is 2.
			Characters [playerNo].cosNo = Environment.cosNo;
			Characters [playerNo].sex = Environment.sex;
			Characters [playerNo].rev = Environment.rev;
			Characters [playerNo].hairNo = Environment.hairNo;
			Characters [playerNo].megane = Environment.megane;
			Characters [playerNo].eyeColor = Environment.eyeColor;
			Characters [playerNo].hairColor = Environment.hairColor;
			Characters [playerNo].clubNo = Environment.clubNo;
			// Height is set to 1.0 here and is not taken from the save.
			Characters [playerNo].height = 1.0f;
			setupHair (2, Characters [2].hairNo, Characters [2].rev, Characters [2].hairColor, Characters [2].eyeColor, Characters [2].megane, Characters [2].cosNo);
			Body = CharacterObjects [2].GetComponent<Rigidbody> ();
			// Each of the 37 seats starts at -1 in both int arrays. The chair objects are found by
			// the names "Chair (0)" through "Chair (36)".
			freeSeat = new GameObject[37];
			FreeSeats = new int[37];
			sittingSeat = new int[37];
		
			for (int i = 0; i < FreeSeats.Length; i++) {
				FreeSeats[ i ] =  sittingSeat[ i ] = -1;
				freeSeat[ i ]= GameObject.Find ("/School/FreeSeat/Chair ("+i+")");
			}
			waypoint = new GameObject[15];
			for (int i = 0; i < waypoint.Length; i++) {
				// For i from 0 to 14 the lookup path is "/Waypoint/ (i)", and a missing object
				// leaves that slot null.
				waypoint [ i ] = GameObject.Find ("/Waypoint/ ("+i+")");
			}
		
		
			// Both toilet slots start at -1, like the seat arrays.
			Toilet01 = -1;
			Toilet02 = -1;
			Toilet01Pos = GameObject.Find ("/School/Toilet/Toilet01");
			Toilet02Pos = GameObject.Find ("/School/Toilet/Toilet02");
		
			startStudy=new bool[6];
			fpsText = GameObject.Find ("/Canvas/FPS").GetComponent<Text>();
			frameCount = 0;
			// The FPS counter starts from zero frames, with the first check half a second of real
			// time from now.
			nextTime=  Time.realtimeSinceStartup+0.5f;
			// The simulation starts in the NIGHT state on day 0, with datetime at 25200 and
			// timeSchedule at 0.
			state = (int)State.NIGHT;
			day = 0;
			datetime=25200f;
			timeSchedule=0f;

			// Both indices start at -1, and leaders has 10 slots.
			shopperNo = -1;
			nurseNo = -1;
			leaders = new int[10];

		
			humanKillerCount= 0;
			teacherKillCount= 0;
			safeTimer= 0f;

			// FindGameObjectsWithTag only returns active objects, so cafe chairs or food that are
			// inactive at this point are left out.
			CafeChair = GameObject.FindGameObjectsWithTag ("CafeChair");
			CafeFood = GameObject.FindGameObjectsWithTag ("CafeFood");

		}
		/// <summary>
		/// envSave runs when the application quits, and this is the only save call in this file.
		/// </summary>
		void OnApplicationQuit () {
			envSave ();
		}
		// Use this for initialization
		void Start () {
			// Start runs after Awake, so the canvas, Environment and the character lists set up
			// there are already in place.
			KakuninMode = 0;
			RenderSettings.skybox = skyboxMorning;
			GameObject.Find("/SCHOOL_ALL/pool/poolNavMesh").GetComponent<MeshRenderer> ().enabled = false;
			StatusText = GameObject.Find("/Canvas/Game/StatusText").GetComponent<Text>();
			text= GameObject.Find("/Canvas/Game/Text").GetComponent<Text>();
			busStop = GameObject.Find("/WayPoint/busStop");

			// Six slots each are filled in scene order from every "clock01" child of every child
			// named exactly "CLASSROOM". A seventh hand of either kind would throw
			// IndexOutOfRangeException.
			ClockLong2= new GameObject[6];
			ClockShort2= new GameObject[6];
			int longNo=0,shortNo=0;
			foreach (Transform ro in GameObject.Find("/CLASSROOMS").transform) {
				if(ro.name == "CLASSROOM"){
					foreach (Transform r in ro) {
						if(r.name == "clock01"){
							foreach (Transform o in r) {
								if(o.name == "long") ClockLong2[longNo++] = o.gameObject;
								if(o.name == "short") ClockShort2[shortNo++] = o.gameObject;
							}
						}
					}
				}
			}
			
			
			// The panels are switched on again so that the button lookups below succeed, in case
			// something between Awake and Start has hidden them.
			SetActive (canvas, "TopMenu", true);
			SetActive (canvas, "SetupMenu", true);
			SetActive (canvas, "Move", true);
			SetActive (canvas, "Game", true);
			SetActive (canvas, "Kakunin", true);
			SetActive (canvas, "Mission", true);
			SetActive (canvas, "SmartPhone", true);
			SetActive (canvas, "Chat", true);
			SetActive (canvas, "Ghost", true);

			setButton ();
			setOutline();

			//topmenu
			for (int i = 1; i <= 20; i++) {
				// Numbers without a matching button are skipped. The lookup is done twice, once to
				// test for null and once to get the Button.
				if(GameObject.Find("/Canvas/TopMenu/Button"+i)==null)continue;
				Button buttonTopMenu = GameObject.Find("/Canvas/TopMenu/Button"+i).GetComponent<Button>();
				int menu=1;
				// A C# for loop shares one i across all iterations, so without the per-iteration
				// copies every listener would read the final value of i. Copying into menu and
				// eventNo gives each closure its own values.
				int eventNo=i;
				buttonTopMenu.onClick.AddListener(() => {onButtonClick(menu,eventNo);});
			}

			//SetupMenu
			for (int i = 1; i <= maxPlayer; i++) {
				// This loop stops at maxPlayer, so setup buttons numbered above maxPlayer never
				// get a listener.
				if(GameObject.Find("/Canvas/SetupMenu/Button"+i)==null)continue;
				Button buttonSetupMenu = GameObject.Find("/Canvas/SetupMenu/Button"+i).GetComponent<Button>();
				int menu=2;
				int eventNo=i;
				buttonSetupMenu.onClick.AddListener(() => {onButtonClick(menu,eventNo);});
			}
			
			
			// top game
			for (int i = 1; i <= 10; i++) {
				if(GameObject.Find("/Canvas/Game/Button"+i)==null)continue;
				Button buttonTopGame= GameObject.Find("/Canvas/Game/Button"+i).GetComponent<Button>();
				int menu=0;
				int eventNo=i;
				buttonTopGame.onClick.AddListener(() => {onButtonClick(menu,eventNo);});
			}
			
			//game kakunin
			for (int i = 1; i <= 10; i++) {
				if(GameObject.Find("/Canvas/Kakunin/Button"+i)==null)continue;
				Button buttonTopKakunin = GameObject.Find("/Canvas/Kakunin/Button"+i).GetComponent<Button>();
				int menu=3;
				int eventNo=i;
				buttonTopKakunin.onClick.AddListener(() => {onButtonClick(menu,eventNo);});
			}

			// mission
			{
				// Unlike the loops, this lookup has no null check and throws if Button1 is
				// missing. Menu numbers used in this file are 0 Game, 1 TopMenu, 2 SetupMenu, 3
				// Kakunin, 4 Mission, 5 SmartPhone, 8 special items, 10 Chat, 11 Ghost and 12
				// Move.
				Button buttonTopKakunin = GameObject.Find("/Canvas/Mission/Button1").GetComponent<Button>();
				int menu=4;
				int eventNo=1;
				buttonTopKakunin.onClick.AddListener(() => {onButtonClick(menu,eventNo);});
			}

			//smartphone
			for (int i = 1; i <= 10; i++) {
				if(GameObject.Find("/Canvas/SmartPhone/Button"+i)==null)continue;
				Button buttonSmartPhone = GameObject.Find("/Canvas/SmartPhone/Button"+i).GetComponent<Button>();
				int menu=5;
				int eventNo=i;
				buttonSmartPhone.onClick.AddListener(() => {onButtonClick(menu,eventNo);});
			}


			// special charcter

			{
				// The special item buttons use menu 8 with event numbers 2 to 30 in the order
				// listed. None of them is null-checked, so renaming any of these scene objects
				// throws here.
				Button buttonDevchan = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NekoMimi01/Button").GetComponent<Button>();
				buttonDevchan.onClick.AddListener(() => {onButtonClick(8,2);});
			}
			{
				Button buttonLovechan = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NekoMimi02/Button").GetComponent<Button>();
				buttonLovechan.onClick.AddListener(() => {onButtonClick(8,3);});
			}
			{
				Button buttonSatomiHair01 = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SatomiHair01/Button").GetComponent<Button>();
				buttonSatomiHair01.onClick.AddListener(() => {onButtonClick(8,4);});
			}
			{
				Button buttonBlackBlue = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/BlackBlue/Button").GetComponent<Button>();
				buttonBlackBlue.onClick.AddListener(() => {onButtonClick(8,5);});
			}
			{
				Button buttonBlack = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Black/Button").GetComponent<Button>();
				buttonBlack.onClick.AddListener(() => {onButtonClick(8,6);});
			}
			{
				Button buttonBlackPink = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/BlackPink/Button").GetComponent<Button>();
				buttonBlackPink.onClick.AddListener(() => {onButtonClick(8,7);});
			}
			{
				Button buttonBlackWhite = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/BlackWhite/Button").GetComponent<Button>();
				buttonBlackWhite.onClick.AddListener(() => {onButtonClick(8,8);});
			}
			{
				Button buttonPinkBlue = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/PinkBlue/Button").GetComponent<Button>();
				buttonPinkBlue.onClick.AddListener(() => {onButtonClick(8,9);});
			}
			{
				Button buttonPink = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Pink/Button").GetComponent<Button>();
				buttonPink.onClick.AddListener(() => {onButtonClick(8,10);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/GreenPanty/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,11);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/PinkPanty/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,12);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SimaPan_B/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,13);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SimaPan_B&W/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,14);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SkyBlue/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,15);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,16);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (1)/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,17);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (2)/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,18);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (3)/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,19);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (4)/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,20);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (5)/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,21);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/KohakuHair/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,22);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/helmet/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,23);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/HairBand/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,24);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SakuraHair/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,25);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NaokoHair/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,26);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/LongSkirt/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,27);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/zHair1/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,28);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/zHair2/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,29);});
			}
			{
				Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/PoliceCap/Button").GetComponent<Button>();
				button.onClick.AddListener(() => {onButtonClick(8,30);});
			}

			// The chat and ghost buttons are wired only where Awake set up the chat fields and
			// routines, that is, when not on iOS.
			if (!iOS) {
				// chat
				{
					Button button = GameObject.Find("/Canvas/Chat/Button").GetComponent<Button>();
					button.onClick.AddListener(() => {onButtonClick(10,1);});
				}
				{
					Button button = GameObject.Find("/Canvas/Chat/Button (1)").GetComponent<Button>();
					button.onClick.AddListener(() => {onButtonClick(10,2);});
				}
				{
					Button button = GameObject.Find("/Canvas/Chat/Button (2)").GetComponent<Button>();
					button.onClick.AddListener(() => {onButtonClick(10,3);});
				}
				
				// ghost
				{
					Button button = GameObject.Find("/Canvas/Ghost/Button").GetComponent<Button>();
					button.onClick.AddListener(() => {onButtonClick(11,1);});
				}
				{
					Button button = GameObject.Find("/Canvas/Ghost/Button (1)").GetComponent<Button>();
					button.onClick.AddListener(() => {onButtonClick(11,2);});
				}
				{
					Button button = GameObject.Find("/Canvas/Ghost/Button (2)").GetComponent<Button>();
					button.onClick.AddListener(() => {onButtonClick(11,3);});
				}
			}


			// Move
			for (int i = 1; i <= maxPlayer; i++) {
				if(GameObject.Find("/Canvas/Move/Button"+i)==null)continue;
				Button button = GameObject.Find("/Canvas/Move/Button"+i).GetComponent<Button>();
				int menu=12;
				int eventNo=i;
				button.onClick.AddListener(() => {onButtonClick(menu,eventNo);});
			}
			

			// TopMenu is not in this list, so after startup it is the only panel still active.
			SetActive (canvas, "SetupMenu", false);
			SetActive (canvas, "Move", false);
			SetActive (canvas, "Mission", false);
			SetActive (canvas, "Game", false);
			SetActive (canvas, "Kakunin", false);
			SetActive (canvas, "SmartPhone", false);
			SetActive (canvas, "Chat", false);
			SetActive (canvas, "Ghost", false);
			
		}
		public string getUniqueStr(){

			// UnityEngine.Random.Range with ints excludes the upper bound, so each index is
			// between 0 and 61. This gives 62 × 62 = 3844 possible two-character results. For
			// example, indices 0 and 61 give "a9".
			string text = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			return (text.Substring(UnityEngine.Random.Range(0, text.Length), 1)+text.Substring(UnityEngine.Random.Range(0, text.Length), 1));
		}
		public void getBloodFlush(Vector3 pos, GameObject man){

			// Nothing is painted unless both blood flags are true and paintTimer is at 0 or below.
			// A successful call sets the timer to 0.3, so another paint happens only after
			// something lowers it again.
			if (!BloodOk)
				return;
			if(!Environment.BloodOK2)return;
			if (paintTimer > 0)return;
			paintTimer = 0.3f;

			float pan = 0.2f;
			float panY = 0.2f;
			// Each axis gets its own random shift in the range -0.2 to 0.2.
			Vector3 offset = new Vector3 (UnityEngine.Random.Range (-pan, pan), UnityEngine.Random.Range (-panY, panY), UnityEngine.Random.Range (-pan, pan));
			// Character 2's Baloon is inactive during the UVPaint.Create call and is switched back
			// on right after it.
			Characters[2].Baloon.SetActive (false);

			Quaternion rota = Quaternion.Euler (-CharacterObjects[2].transform.rotation.eulerAngles); // 回転

			// For a torso at (0, 1, 0) on a character facing +z, with zero offset, the point is
			// (0, 1.1, 1.5): 1.5 units ahead and 0.1 units up.
			Vector3 vec = Characters[2].playerTorso.transform.position + CharacterObjects[2].transform.forward * 1.5f + Vector3.up*0.1f  + offset;

			UVPaint.Create (
				CharacterObjects[2].gameObject, // 貼り付けツールを持っているGameObject
				vec, 	// デカールを貼り付ける座標
				rota, 	// デカールの貼り付け方向と回転
				Decal,	// 貼り付けデカールプレハブ（描く内容を含んだプレハブ）
				new UVPaint_Options[0]);
			Characters[2].Baloon.SetActive (true);

		}
	}
}
