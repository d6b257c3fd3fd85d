/*
 * Fields shared by every part of Character: identity numbers, relationship and reputation values,
 * timers, navigation targets, combat counters, cached bone, renderer and UI references, and fixed
 * phrase tables for talk, lessons and clubs. Characters refer to one another by index into
 * Main.Characters and Main.CharacterObjects, and fields such as murderNo, deadNo and
 * targetedTeacher are written by other characters as well as by their owner. setupNPC2 fills in
 * missing bone and UI references of another character by searching its hierarchy for children by
 * name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Yandere{

	public partial class Character : MonoBehaviour {
		public Transform gunTarget;
		public GameObject mecanim;
		public GameObject GreetingMarker;
		public GameObject LessonStartMarker;
		/// <summary>
		/// Holds a CharacterState value cast to int; -1 until a state is assigned.
		/// </summary>
		public int state=-1;
		/// <summary>
		/// Compared numerically across Character: 45, 47 and values from 50 up take their own
		/// branches in combat, healing and hair setup, and makeZombie rewrites it to 51, 52 or 53.
		/// </summary>
		public int type;
		/// <summary>
		/// This character's own index in Main.Characters, written into another character's
		/// targetedTeacher when claiming that body.
		/// </summary>
		public int CharNo;
		/// <summary>
		/// 0 or 1 choose between the two body mesh names in setupNPC2 and between voice lines.
		/// </summary>
		public int sex;	
		public int model;
		public int fname;
		public int lname;
		public int character;
		public int clubNo;
		public int taikuNo;
		public int isItemHave=-1;
		public int isItemHave2=-1;
		public int isStraddle=-1;
		public GameObject kasa;
		public float[] reputation;
		public float emotion;
		/// <summary>
		/// Movement target as an object, a character index in goalNo or a position in goalPos; the
		/// coroutines clear goal, and set goalNo to -1, before relying on goalPos, then call
		/// calcPath.
		/// </summary>
		public GameObject goal;
		public Vector3 goalPos;
		public int goalNo;
		/// <summary>
		/// Both are cleared after each calcPath and the coroutines wait until either turns true;
		/// isGoal counts as arrival, isGoal2 as the other way a walk ends.
		/// </summary>
		public bool isGoal;
		public bool isGoal2;
		public Vector3 NextPos;
		public bool isRendere;
		public bool isDead;
		/// <summary>
		/// Set when a body is buried; such characters are skipped as attack targets and end a body
		/// investigation.
		/// </summary>
		public bool isExit;
		public bool isSurprise;
		public int isBarabara;
		public int lover = -1;		// Lover_Yandere_Yomikomi 好きな人　参照
		public int LoveMaxNo = -1;	// Lover_Yandere_Yomikomi 好きな人  参照
		public int HateMaxNo = -1;	// Lover_Yandere_Yomikomi 嫌いな人  参照
		public int LovedMaxNo = -1;	// Lover_Yandere_Yomikomi 好かれてる人  参照
		public int HatedMaxNo = -1;	// Lover_Yandere_Yomikomi 嫌われてる人  参照
		public int money;
		public float power;
		/// <summary>
		/// makeZombie sets it to 100; ZombieAttack halves it at the start of eating and zeroes it
		/// at the end.
		/// </summary>
		public float hungry;
		public float hp;
		public float hpMax;
		public float urine;
		public float inteli;
		public int shoes;
		/// <summary>
		/// Heal resets it to 100 together with hp to hpMax.
		/// </summary>
		public float oxygen;
		public int nekoMimi;
		public int headphone;
		public int kickCombo;
		public bool isCommunicate;
		public int talkingNo;
		public int informationNo;
		int lastCommunicateNo;
		public bool nowMurder;
		/// <summary>
		/// While set, stateEscape2 takes its swing branch and freezes the character for a few
		/// seconds.
		/// </summary>
		public bool nowSwing;
		/// <summary>
		/// Character indices, -1 for none: deadNo the body, murderNo the killer, targetNo the
		/// current target; the escape routine copies murderNo and deadNo into characters it warns.
		/// </summary>
		public int deadNo;
		public int murderNo;
		public int reportNo;
		public int targetNo;
		GameObject[] mobiles;
		public int preNo;
		/// <summary>
		/// A target with isMobile set triggers the dodge branch of stateEscape2, where mobileNo 1
		/// and 3 each have their own speed threshold for collision damage.
		/// </summary>
		public bool isMobile;
		public bool isSki;
		public int mobileNo;
		public int weaponNo;
		public float timer;
		public float timer2;
		public float timer3;
		/// <summary>
		/// Attack cooldown: an attack happens only once it has dropped below zero (at or below zero
		/// for capture shots), then it is reset to a random few seconds.
		/// </summary>
		public float timer4;
		public float ztimer;	// 授業サボリ  生成を防ぐタイマー
		public float timer5;
		public float kissTimer;
		public float mesTimer;
		public float ballonTalkTimer;
		public float talkTimer;
		public float sleepTimer;
		public float pointTimer;
		public float LoveMax;	// Lover_Yandere_Yomikomi 好きな人  参照
		public float HateMax;	// Lover_Yandere_Yomikomi 嫌いな人  参照
		public float LovedMax;	// Lover_Yandere_Yomikomi 好かれてる人  参照
		public float HatedMax;	// Lover_Yandere_Yomikomi 嫌われてる人  参照
		public float TotalEval; // Evaluation_Yandere_Yomikomi 総合評価  参照
		public float AVGEval;	// Evaluation_Yandere_Yomikomi 関心度+評価/2  参照
		public NavMeshAgent agent;
		public int index;
		public int length;
		public bool sleep;
		/// <summary>
		/// Raised to hold a character during a reaction or a bite and cleared afterwards;
		/// makeZombie clears it only for a victim that is not dead.
		/// </summary>
		public bool freeze=false;
		public bool wait;
		public Animator anim;
		public Rigidbody PhysicsBody;
		public Rigidbody skiRb;
		public int hairNo;
		public bool rev;
		public int hairColor;
		public int eyeColor;
		public int megane;
		public float height;	// Character_Setup  身長設定  参照
		public int cosNo;
		public int hatNo;
		public bool isRagDoll;
		/// <summary>
		/// Burial disables it, and a body without one is not buried.
		/// </summary>
		public SkinnedMeshRenderer skinRender;
		public bool inWater;
		public bool isSwim;
		public bool inPool;
		int sitType;
		public bool isCrouch;
		public bool isSleep;
		public bool isBath;
		/// <summary>
		/// Set to 3.5 for retreat and 2 for approach in stateAttack; stateEscape2 compares another
		/// character's speed with 2 and 3 to decide on looking and collision damage.
		/// </summary>
		public float speed;
		public float upspeed;
		public GameObject playerHead;
		public GameObject playerTorso;
		public GameObject playerHipmaster;
		public GameObject playerRightHand;
		public GameObject playerLeftHand;
		public Transform RIK;
		public Transform LIK;
		public bool isJump;
		public bool isGround;
		public AudioSource audioSource;
		public MeshRenderer armBand;
		public string cafeOrder;
		public int cafeState;
		public int cafeTargeted;
		public TrailRenderer skiTrail;
		/// <summary>
		/// On the player, the index of a body being dragged in each of two slots, -1 for none;
		/// healing and burial release it, and Heal moves a revived body from isDrag to isDrag2.
		/// </summary>
		public int isDrag;
		public int isDrag2;
		public string dragPart;
		public NavMeshPath path;
		public GameObject Baloon;
		TextMesh fukidasi;
		public TextMesh StatusText;
		public TextMesh StatusTextOutline;
		Image crosshair;
		Image crosshair2;
		float AimX, AimY, SecondAimX, SecondAimY;    // カメラ操作用変数
		Main main;
		GameObject BloodEffect;
		GameObject SmokeEffect2;
		GameObject MuzzleFlash;
		public int lookTarget;    // 向ける方向
		public float lookWeight;
		public int lookCount;
		private Vector3 input = Vector3.zero;
		Text ActionText;        // 行動文章
		Text ActionText1;        // 行動文字
		Text ActionText2;        // 行動文字
		Text ActionStatic;        // ActionText保持
		Text Text;        // 行動文字
		Text StatusText2;
		bool speechFlag;
		Text gameMessage;		// ゲームメッセージ表示
		bool messageWindow;		// 生徒手帳開くフラグ
		bool informationWindow; // 情報ウィンドウ開くフラグ
		bool setupWindow;		// ゲーム設定ウィンドウ開くフラグ
		bool lockerWindow;		// ロッカーウィンドウ開くフラグ
		bool itemWindow;		// アイテムウィンドウ開くフラグ
		bool LookTargetBackFlag;
		Vector3 bias;
		float ReputationTransRate = 0.2f ;
		Vector3 goalBias;
		RaycastHit hit;
		/// <summary>
		/// Fixed at 2, so every playerNo test in Character looks at index 2.
		/// </summary>
		private int playerNo = 2;    // Main script参照
		public GameObject Mobile;
		public CharacterController MobileCC;
		Rigidbody MobileRb;
		GameObject eyeRight, eyeLeft, mayuRight, mayuLeft, jaw;
		GameObject Fukidasi;
		public SpriteRenderer FukidasiImage;
		Transform SmileTransform; SpriteRenderer SmileImage;
		Transform NamidaTransform; SpriteRenderer NamidaImage;
		Transform WarnTransform; SpriteRenderer WarnImage;
		private bool isEmotioneMarkMoving;
		private bool isHeartMoving;
		int emotionFace;
		float bikeAngle;
		private bool existHead=true;
		private bool existRightArm=true;
		private bool existLeftArm=true;
		private bool existRightLeg=true;
		private bool existLeftLeg=true;
		GameObject BikePedal, BikeHandle, BikeZenrin, BikeKourin, BikeRightGrip, BikeLeftGrip,BikeRightFoot,BikeLeftFoot;
		GameObject gravity, BikeLookAt;
		GameObject CarZenrinL,CarZenrinR,CarKourinL,CarKourinR;
		IEnumerator mabatakiRoutine;
		IEnumerator routine;
		Image PanelImage;
		/// <summary>
		/// Raised with each return to freetime so a new goal gets chosen.
		/// </summary>
		bool newGoalTanomu;
		int RagDollIndex;
		public MeshRenderer myHair;
        public SkinnedMeshRenderer myHair2;
        public GameObject myHairObj;
        public MeshRenderer myMegane;
		GameObject toilet03;
		GameObject mirrorCamera;
		public int useLOD = 0;
        public float timerFast = 0;
        private float timerFast2;
		Camera mainCamera;
		Transform cameraTransform;
		RectTransform BaloonRectTransform;
		int lookableNearestNo;

		// 処理用
		Vector3 transformForward;
		AnimatorStateInfo _stateInfo;
		AnimatorTransitionInfo _transitionInfo;
		public float distCamera;

		// 前回のテキスト表示用
		string preStatus;
		string preAction;
		string preAction1;
		string preAction2;
		string preActionStatic;
		public int shakeCount;
		Vector3 prePos;
		bool isCollide;
		Vector3 prePosition;
		string[] foods = new string[]{
			"Cola","water_bottle","Cake","Donuts","Hambuger","HamEgg","IceCream","Milk","Waffle","conserv","fish","Cauldron","Pumpkin","medicine","Tuna","Shark"
		};
		int[] foodsValue = new int[]{
			50,30,50,50,30,30,30,20,20
		};
		string[] weapons = new string[]{
			"Sword","chair","Knife","Axe","Bat","tacticKnife","katana","M4_Rifle","Pistol","Broom","Rock","Neko01","Neko02","lowball","Lighter","Mine","BigMine","TimeBomb","BigTimeBomb","RocketLauncher","trashbox","syringe","Anbumask","shield","cart","notepc","UZI","Ak-47","Shotgun","Revolver"
		};
		/// <summary>
		/// Relationship labels: rank runs from the strongest romantic tier down, rank2 from closest
		/// friend to worst enemy.
		/// </summary>
		string[] rank = new string[]{
			"究極の恋人","最愛の恋人","恋人","気になる相手"
		};
		string[] rank2 = new string[]{
			"大親友","親友","友だち","知り合い","苦手","嫌い","かなり嫌い","天敵"
		};
		/// <summary>
		/// Japanese replies to compliments and insults, then the compliments and insults
		/// themselves; each E array holds English lines in the same count and order.
		/// </summary>
		string[] good = new string[]{
			"またまたあ","ほんとにい？","うれしい","もっと言って","ありがとう"
		};
		string[] bad = new string[]{
			"ひどい","まじで言ってる？","なにそれ？","うざ","きも","いいかげんにして"
		};
		string[] good2 = new string[]{
			"かわいいね","かわいい髪型ね","やせた？","君かわいいね","美人","素敵ね","きれい","好き","・・・好き","頭良いね"
		};
		string[] bad2 = new string[]{
			"ブス","きもい","ださ","大飯ぐらい","あっち行ってよ","うざ","寝ぐせついてるよ","きらい","バカ","あほ","ばーか","ださだだじゃん"
		};
		string[] goodE = new string[]{
			"No such thing.","Really?\nThank you","I'm happy.","Say more.","Thank you."
		};
		string[] badE = new string[]{
			"Terrible.","Are you serious?","What is that?","annoying.","disgusting.","That's enough."
		};
		string[] good2E = new string[]{
			"You look cute","You have \na cute hairstyle.","You look thinner","You're so cute","You look beauty","You're lovely","You look nice\n today","I like you","...I love you","You're smart"
		};
		string[] bad2E = new string[]{
			"You're Ugly","disgusting","It's unreasonable.","You're getting bigger.","Go away","That's annoying","You have bed hair","I hate you","You're Fool","You're stupid","You're idiot","unreasonable"
		};
		/// <summary>
		/// The same lines as good, bad, good2 and bad2, in the same counts and order, with
		/// different sentence endings.
		/// </summary>
		string[] b_good = new string[]{
			"またまた","ほんとに？","うれしいな","もっと言ってよ","ありがとう"
		};
		string[] b_bad = new string[]{
			"ひでえ","まじで言ってる？","なにそれ？","うざ","きも","いいかげんにしろ"
		};
		string[] b_good2 = new string[]{
			"かわいいね","かわいい髪型だね","やせた？","君かわいいね","美人","素敵だね","きれいだよ","好きだよ","・・・好きだ","頭良いね"
		};
		string[] b_bad2 = new string[]{
			"ブス","きもい","ださ","大飯ぐらい","あっち行けよ","うざ","寝ぐせついてるぜ","きらいだ","バカ","あほ","ばーか","ださだだじゃん"
		};
		/// <summary>
		/// Lesson lines, six each, English and Japanese in the same order.
		/// </summary>
		string[] teach = new string[]{
			"E=mc^2","F=ma","f'=3x^2+x","Nutrition is \nabsorbed \nin the\n small intestine","Antibiotics are \nnot valid\n for virus","Edison was born\n on 1847 "
		};
		string[] teachJ = new string[]{
			"E=mc^2","F=ma","f'=3x^2+x","栄養は小腸で\n吸収される","抗生物質は\nウイルスには\n効かない","エジソンは\n1847年に\n生まれた"
		};
		/// <summary>
		/// Index 0 is an empty name; indices 1 to 4 name the same clubs in both arrays.
		/// </summary>
		string[] clubNameJ = new string[]{
			"","テニス部","水泳部","ゲーム部","空手部"
		};
		string[] clubNameE = new string[]{
			"","tennis club","swimming club","game club","karate club"
		};
	        private bool skipFlag=true;
	        public float dropPositionY;
		public int pickupItem = -1;
		public GameObject pickupItemObj;
		public Medicine pickupMed;
		public chair pickupChair;
		public buy pickupBuy;
		public chair lastSittingChair;
		public GameObject myDesk;
		public GameObject myChair;
		public GameObject ob1;
		public bool isArmBand;
		public int HandShakeNo;
		public Vector3 RightHandPos;
		public Vector3 LeftHandPos;
		private bool isSakamichi = false;
		private bool isHandShake;
		public bool isBus = false;
		public string busName;
		private bool isStateEat;
		public GameObject holdItem;
		public GameObject holdItem2;
		public int zombieKillCount;
		public Syringe syr;
		/// <summary>
		/// Index of the character that has claimed this body, -1 when none; a claim makes other
		/// characters defer, and Heal and burial clear it.
		/// </summary>
		public int targetedTeacher;//情報の場所を知らせる
		public GameObject myBag;
		int NPCfireTarget;
		string preTalkText;
		float cameraRotateSpeed = 90f;
		float ragDrag = 1f;
		GameObject ball;
		GameObject ball2;
		GameObject ball3;
		GameObject home;
		GameObject spawnp;
		GameObject dress;
		GameObject way3;
		GameObject principalDesk;
		/// <summary>
		/// Reset to 0 as the escape, capture and investigation routines start.
		/// </summary>
		public int stackPoint;
		stateInfo[] stateStack;
		GameObject drink, drink2, drink3;
		GameObject shop;
		GameObject myLocker;
		GameObject nurse,nurse2,nurse3,nurse4;
		public CharacterController controller; // キャラクター移動変数.
		LineRenderer lineRenderer;//Mine点線
		ParticleSystem heart;
		//Attack_PickUparms射撃中の腕の位置
		public Transform gunfire;
		/// <summary>
		/// In stateAttack, a type below 45 whose reload is 0 or less only complains instead of
		/// firing.
		/// </summary>
		public int reload;
		public int magazine;
		public int reload2;
		public int magazine2;

		/// <summary>
		/// Works on Main.Characters[no2], not on this instance, and only for model 0 characters
		/// whose type is below 50 and not 45 or 47. Each reference is searched for only while still
		/// null, so repeated calls cost only null checks. Children are found by name with FindDeep
		/// under the character's object.
		/// </summary>
		public void setupNPC2(int no2,bool flag){
			if(Main.Characters[no2].type!=45 && Main.Characters[no2].type!=47 &&  Main.Characters[no2].model == 0 && Main.Characters[no2].type < 50 ){
				if (Main.Characters[no2].mecanim == null) {
					// The animator's object is tried under four names in turn and the first one
					// found wins; anim is taken from it only when anim is still missing.
					Main.Characters[no2].mecanim = FindDeep (Main.CharacterObjects[no2], "f02_h_noRag");
				}
				if (Main.Characters[no2].mecanim == null) {
					Main.Characters[no2].mecanim = FindDeep (Main.CharacterObjects[no2], "f02_h_rag");
				}
				if (Main.Characters[no2].mecanim == null) {
					Main.Characters[no2].mecanim = FindDeep (Main.CharacterObjects[no2], "m01_h_noRag");
				}
				if (Main.Characters[no2].mecanim == null) {
					Main.Characters[no2].mecanim = FindDeep (Main.CharacterObjects[no2], "m01_h_rag");
				}
				if(Main.Characters[no2].anim == null && Main.Characters[no2].mecanim != null){
					Main.Characters[no2].anim = Main.Characters[no2].mecanim.GetComponent<Animator> ();
				}
				if (Main.Characters[no2].playerHead == null) {
					Main.Characters[no2].playerHead = FindDeep (Main.CharacterObjects[no2], "Head");
				}
				if (Main.Characters[no2].playerTorso == null) {
					Main.Characters[no2].playerTorso = FindDeep (Main.CharacterObjects[no2], "Spine");
				}
				if (Main.Characters[no2].playerHipmaster == null) {
					Main.Characters[no2].playerHipmaster = FindDeep (Main.CharacterObjects[no2], "Hips");
				}
				if (Main.Characters[no2].playerRightHand == null) {
					Main.Characters[no2].playerRightHand = FindDeep (Main.CharacterObjects[no2], "RightHand");
				}
				if (Main.Characters[no2].playerLeftHand == null) {
					Main.Characters[no2].playerLeftHand = FindDeep (Main.CharacterObjects[no2], "LeftHand");
				}
				// sex 0 and 1 use different mesh names; any other value leaves skinRender unset.
				if (Main.Characters[no2].sex == 0 && Main.Characters[no2].skinRender == null) {
					Main.Characters[no2].skinRender = FindDeep (Main.CharacterObjects[no2], "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
				}
				if (Main.Characters[no2].sex == 1 && Main.Characters[no2].skinRender == null) {
					Main.Characters[no2].skinRender = FindDeep (Main.CharacterObjects[no2], "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
				}

				if (Main.Characters[no2].Baloon == null) {
					Main.Characters[no2].Baloon = FindDeep (Main.CharacterObjects[no2], "characterUI");
				}
				// Searched under Baloon rather than the whole character, so Baloon has to be
				// resolved first.
				if (Main.Characters[no2].Fukidasi == null){
					Main.Characters[no2].Fukidasi = FindDeep (Main.Characters[no2].Baloon, "FukidasiImage");
				}
				if (Main.Characters[no2].FukidasiImage == null) {
					Main.Characters[no2].FukidasiImage = FindDeep (Main.CharacterObjects[no2], "FukidasiImage").GetComponent<SpriteRenderer> ();
				}
				// The Smile, Namida and Warn marks each take their sprite renderer and transform
				// from the same named child.
				if (Main.Characters[no2].SmileImage == null) {
					Main.Characters[no2].SmileImage = FindDeep (Main.CharacterObjects[no2], "SmileImage").GetComponent<SpriteRenderer> ();
				}
				if (Main.Characters[no2].SmileTransform == null) {
					Main.Characters[no2].SmileTransform = FindDeep (Main.CharacterObjects[no2], "SmileImage").GetComponent<Transform> ();
				}
				if (Main.Characters[no2].NamidaImage == null) {
					Main.Characters[no2].NamidaImage = FindDeep (Main.CharacterObjects[no2], "NamidaImage").GetComponent<SpriteRenderer> ();
				}
				if (Main.Characters[no2].NamidaTransform == null) {
					Main.Characters[no2].NamidaTransform = FindDeep (Main.CharacterObjects[no2], "NamidaImage").GetComponent<Transform> ();
				}
				if (Main.Characters[no2].WarnImage == null) {
					Main.Characters[no2].WarnImage = FindDeep (Main.CharacterObjects[no2], "WarnImage").GetComponent<SpriteRenderer> ();
				}
				if (Main.Characters[no2].WarnTransform == null) {
					Main.Characters[no2].WarnTransform = FindDeep (Main.CharacterObjects[no2], "WarnImage").GetComponent<Transform> ();
				}
				// fukidasi, StatusText and StatusTextOutline are TextMesh components found by
				// child name as well.
				if (Main.Characters[no2].fukidasi == null) {
					Main.Characters[no2].fukidasi = FindDeep (Main.CharacterObjects[no2], "FukidasiText").GetComponent<TextMesh> ();
				}
				if (Main.Characters[no2].StatusText == null) {
					Main.Characters[no2].StatusText = FindDeep (Main.CharacterObjects[no2], "StatusText").GetComponent<TextMesh> ();
				}
				if (Main.Characters[no2].StatusTextOutline == null) {
					Main.Characters[no2].StatusTextOutline = FindDeep (Main.CharacterObjects[no2], "StatusTextOutline").GetComponent<TextMesh> ();
				}
				if (Main.Characters[no2].heart == null) {
					Main.Characters[no2].heart = FindDeep (Main.CharacterObjects[no2], "HeartParticle").GetComponent<ParticleSystem> (); //Effect_Layout particle
				}
			}
		}
	}
}
