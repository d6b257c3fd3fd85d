/*
 * Holds scene-wide game state as fields of one MonoBehaviour: inspector-assigned assets such as
 * audio clips, materials, meshes, clock hands, skyboxes, joystick controls and the cafe chairs and
 * foods, plus static fields that Character coroutines read and write directly. The static lists
 * CharacterObjects and Characters are walked together by index, so entry i in one belongs to entry
 * i in the other, and a character's CharNo is that index. Static integers such as mesure1, mesure2
 * and nurseNo act as shared slots. The measuring coroutines use -1 for a free station, -2 while
 * the station is not yet ready, and a character number while it is taken. English chooses the
 * language for every spoken line.
 */
namespace Yandere{using System;using System.Collections;using System.Collections.Generic;using System.IO;using System.Text;using System.Linq;using iRobi;using UnityEngine;using UnityEngine.Advertisements;using UnityEngine.SceneManagement;using UnityEngine.UI;/// <summary>メイン スクリプト</summary>
public partial class Main:MonoBehaviour{public int whether;public Material rainSkyBox;public GameObject whether1;public GameObject whether2;public AudioClip BellSound;public AudioClip SoundEffect2;public AudioClip SoundEffect3;public AudioClip SoundEffect4;public AudioClip SoundEffect5;public AudioClip SoundEffect6;public AudioClip SoundEffect7;public AudioClip SoundEffect8;public AudioClip SoundEffect9;public AudioClip SoundEffect10;public AudioClip SoundEffect11;public AudioClip SoundEffect12;public AudioClip SoundEffect13;public AudioClip SoundEffect14;public AudioClip SoundEffect15;public AudioClip SoundEffect16;public AudioClip SoundEffect17;public AudioClip SoundEffect18;public AudioClip SoundEffect19;public AudioClip BgmClip;public AudioClip SoundEffect21;public AudioClip SoundEffect22;public AudioClip SoundEffect23;public AudioClip SoundEffect24;public AudioClip SoundEffect25;public AudioClip SoundEffect26;public AudioClip SoundEffect27;public AudioClip SoundEffect28;public AudioClip SoundEffect29;public AudioClip MissionSound;public AudioClip SoundEffect31;public AudioClip SoundEffect32;public AudioClip ChaseBgm;public AudioClip SoundEffect34;public AudioClip SoundEffect35;public AudioClip SoundEffect36;public Mesh LODMESH;public Mesh LODMESH_L;public Material LODFaceMat;public float attackTimer;public bool inAttack;public bool FirstAttack;public static bool iOS;public bool loadComplete;public static bool isTopMenu;public static bool setupWindow;public static bool missionWindow;public static bool pause;public static bool isDebug;public static bool isGunUse;public bool noZombie;public static int Lang;public static bool English;public static bool Spanish;public static int axis;public static int VrMode;public static int footStep;public Joystick _joystickL;public JoystickR _joystickR;public Joypad _joypadA;public Joypad _joypadB;public Joypad _joypadX;public Joypad _joypadY;public Joypad _joypadL;public Joypad _joypadR;public Material[]hairMaterials;public Material[]NakahairMaterials;public Material[]hair01;public Material[]hair02;public Material[]costuneMaterials;public Material[]faceMaterials;public Material[]maleHairFace;public Material[]maleCos;public Mesh[]maleMesh;public Mesh[]humanoidMeshes;public Mesh[]humanoidMeshesLOD;public Mesh[]humanoidMeshesLOD2;public Mesh[]humanoidMeshes2;public Material[]syringeMat;
/// <summary>プレイヤーuuid</summary>
public static string uuid;
/// <summary>キャラクターリスト</summary>
public static List<GameObject>CharacterObjects;
/// <summary>キャラクターコンポーネントリスト</summary>
public static List<Character>Characters;
/// <summary>ホームリスト</summary>
public static List<GameObject>home;
/// <summary>ミッションリスト</summary>
public static List<GameObject>mission;public int chIndex;public GameObject spawnPos;public GameObject spawnPos2;public GameObject spawnP;
/// <summary>バス停</summary>
public static GameObject busStop;
/// <summary>ゲームオーバーフラグ</summary>
public static bool isGameOver;public GameObject ClockLong;public GameObject ClockShort;public GameObject[]ClockLong2;public GameObject[]ClockShort2;public Material skyboxMorning;public Material skyboxDay;public Material skyboxEvening;public Material skyboxNight;
/// <summary>ゾンビ人数</summary>
public static int zomCount;
/// <summary>生徒人数</summary>
public static int stuCount;
/// <summary>先生人数</summary>
public static int teaCount;
/// <summary>警官人数</summary>
public static int polCount;
/// <summary>可視判定人数</summary>
public static int visibleCount;
/// <summary>描画判定人数</summary>
public static int renderCount;
/// <summary>アニメーター人数</summary>
public static int meshAnimatorCount;public AudioSource audioSource;public AudioSource audioSource2; private Text StatusText;private float talkEraseTimer;
/// <summary>勉強フラグリスト</summary>
public static bool[]startStudy;
/// <summary>ショップ店員コード</summary>
public static int shopperNo;
/// <summary>ナースコード</summary>
public static int nurseNo;
/// <summary>ボディーパーツリスト</summary>
public static List<GameObject>bodyParts; private Rigidbody Body;public bool isZombie;public int BGMmode;
// 下腹部隠し
public GameObject[]points;
/// <summary>虎耳フラグ</summary>
/// <remarks>0～1=NoCat 2～3=IsCat</remarks>
public static int catCount; public Material[]armBands;
/// <summary>人殺し人数</summary>
public static int humanKillerCount;
/// <summary>生徒計測値(1)</summary>
public static int mesure1;
/// <summary>生徒計測値(2)</summary>
public static int mesure2;
/// <summary>焼却炉</summary>
public incinerator incinerator;public float paintTimer;
/// <summary>教師殺害数</summary>
public static int teacherKillCount;public Material black;public GameObject liftStart;public GameObject liftGoal;
/// <summary>雨インナー</summary>
public static ParticleSystem RainInner;
/// <summary>雨アウター</summary>
public static ParticleSystem RainOuter;public int state;
/// <summary>日</summary>
public int day;public float datetime;public float timeSchedule;public static GameObject Toilet01Pos;public static GameObject Toilet02Pos;
/// <summary>トイレ付近の女１</summary>
public static int Toilet01;
/// <summary>トイレ付近の女２</summary>
public static int Toilet02;
/// <summary>経路ポイントリスト</summary>
public static GameObject[]waypoint;
/// <summary>空席リスト</summary>
public static int[]FreeSeats;
/// <summary>座席キャラ番号リスト</summary>
public static int[]sittingSeat;
/// <summary>空席リスト</summary>
public static GameObject[]freeSeat;
/// <summary>学生用の椅子リスト</summary>
public static List<GameObject>studentChair;
/// <summary>キャンバスオブジェクト</summary>
public static GameObject canvas;public GameObject subCamera;
// 広告関係
public bool isAdOK;public float appTime;

/// <summary>
/// Advertising state sits here: this UnityAdsScript reference and the AdMob field that follows,
/// next to the isAdOK flag and appTime declared above.
/// </summary>
public UnityAdsScript AdsController;



public AdMob admob;public bool unknown;private Hashtable usedNames;private int frameCount;private float nextTime;
// FPSカウンター用
private Text fpsText;

// 画面情報
private Text text;private Light SunLight;private GameObject[]houses;public int[]leaders;

/// <summary>
/// CafeChair and CafeFood, declared below, are what the maid coroutine uses: a random chair index
/// for its post, and the food whose object name equals a customer's cafeOrder string, which is also
/// the prefab name loaded under foods/ in Resources.
/// </summary>
public Texture2D Decal;public GameObject shadow;
/// <summary>カフェテーブル椅子</summary>
public GameObject[]CafeChair;
/// <summary>カフェテーブル食べ物</summary>
public GameObject[]CafeFood; private Character CurrentCharacter;private int preHour;private const int maxPlayer=70;/// <summary>環境１</summary>
/// <summary>
/// Environment and Environment2 are two separate envData fields, followed by a single missionData
/// field, Missions.
/// </summary>
public envData Environment;
/// <summary>環境２</summary>
public envData Environment2;
/// <summary>ミッション１</summary>
public missionData Missions;
/// <summary>各プレイヤー</summary>
private PlayerData Player;private PlayerData Player2;private GameObject Prefab;private GameObject PlayerPrefab;private GameObject MalePlayerPrefab;private GameObject AltPlayerPrefab;private GameObject ZomOyajiPrefab;private GameObject MalePrefab;private GameObject FemalePrefab;private GameObject SakuraPrefab;private GameObject NaokoPrefab;private GameObject Spawn;private GameObject Spawn2;private GameObject SpawnZ;private GameObject SpawnZ2;
/// <summary>ゾンビバス降車場所</summary>
public GameObject SpawnZ3;
/// <summary>降車完了フラグ</summary>
public bool spawnZ3flag;private GameObject MobileView;private GameObject PlayerNameField;private GameObject LoverNameField;private Text GreenTimerText;
/// <summary>チャット名</summary>
public InputField ChatNameField;private InputField ChatTextField;
/// <summary>ゴースト名</summary>
public InputField GhostNameField;private Text ChatText;private string preChatText;private string[,]timeLine;private int[]timeLineIndex;
/// <summary>ミッションロック</summary>
public Image[]LockItems;
/// <summary>ミッションロック解除</summary>
public Sprite UnLockSprite;
/// <summary>ミッションロック</summary>
public Sprite LockSprite;
/// <summary>セーフティーゾーン</summary>
public float safeTimer;
/// <summary>ネットゴースト</summary>
public GameObject[]netGhost;
/// <summary>ネットゴースト名(0:プレイヤー 1:セイント  2:昂)</summary>
public TextMesh[]netGhostName;private TextMesh[]netGhostNameOutline;
/// <summary>ゴースト所持品フラグ(0:バケツ所持 1:バケツ使用 2:お弁当 3:スコップ所持 4:スコップ使用)</summary>
public int[]netGhostIsItemHave;private IEnumerator chatRoutine;private IEnumerator ghostRoutine;private IEnumerator cmdRoutine;private int KakuninMode;private int KakuninVAR;private string socialText;private string socialURL;
}}
