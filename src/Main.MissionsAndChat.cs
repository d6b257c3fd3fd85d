/*
 * Holds the game's shared static settings and name tables, and handles missions, translation
 * lookup, controller buttons and online chat for Main. Missions live in flat arrays with three
 * entries per mission, and each mission's state in Missions.locked moves from 0 (open) to 1
 * (achieved, reward waiting) to 2 (claimed). loadMission builds the list rows, which
 * SetMissionComplete, GetMissionReward and setMissionLang then rewrite by mission number. Online
 * features send HTTP GET requests to a server script: position and chat are pushed, and endless
 * coroutines poll the chat log and other players' positions into UI text and ghost objects.
 * loadMultiLang must run before transLang can return any translation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System;
using System.Globalization;

using UnityEngine.UI;
using UnityEngine.Advertisements;
using iRobi;

namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		public static int ZombieSpawn = 1; //0:off

        public static float speed2 = 1;
        public static float speed3 = 1;
        public static float speed4 = 1;

        public static bool BloodOk=true;
        /// <summary>
        /// When true, SetMissionComplete returns at once, so no mission can be marked achieved.
        /// </summary>
        public static bool Auto = false;

        /// <summary>
        /// classMax and TeacherStartNo together locate the character who hands out rewards in
        /// GetMissionReward: index TeacherStartNo + classMax + 1, which is 48 + 6 + 1 = 55 with
        /// these defaults.
        /// </summary>
        public static int classMax = 6;
        public static int classStudentMax = 8;
        public static int TeacherStartNo = 48;

        /// <summary>
        /// Given names written in kana.
        /// </summary>
        public static string[] lnames = {
            "あい", "あいこ", "あいな", "あいみ", "あいり", "あかね", "あかり", "あきよ", "あきら", "あけみ", "あさこ", "あさみ", "あやか", "あやこ",
            "あやみ", "あゆこ", "あゆち", "あゆみ", "あり", "ありさ", "ありな", "あんり", "いと", "いぶき", "うた", "えいこ", "えま", "えみ", "えみか",
            "えり", "えりか", "えりこ", "えりな", "かおり", "かおる", "かすみ", "かずみ", "かな", "かなえ", "かなこ", "かほ", "かりん", "きこ", "きぬこ",
            "きみえ", "きみこ", "きょうこ", "きよか", "きよこ", "きよみ", "ぎんとき", "くみこ", "くるみ", "けい", "けいこ", "けいな", "こう", "こころ",
            "ことえ", "このみ", "さえこ", "さち", "さちえ", "さちこ", "さちよ", "さつき", "さとみ", "さなこ", "さほ", "さやか", "さゆり", "さわこ",
            "さわみ", "しおり", "しき", "しずか", "しづか", "しの", "しょうこ", "すみこ", "せいな", "せつこ", "せりな", "そのこ",
            "そんみ", "たえこ", "たかみ", "ただこ", "ちあき", "ちえ", "ちえこ", "ちえみ", "ちか", "ちかこ", "ちづる", "ちはる", "ちひろ", "ちほ",
            "つぐみ", "つやこ", "てるみ", "とき", "ともえ", "ともか", "ともこ", "なお", "なおえ", "なおこ", "なおみ", "なつき", "なつこ", "なつみ", "なつめ",
            "なな", "ななこ", "なみ", "なみえ", "なみこ", "なるみ", "ねね", "のどか", "のりえ", "のりこ", "はつえ", "はなこ", "はる", "はるか", "はるな", "はるみ",
            "ひさえ", "ひとみ", "ひな", "ひなた", "ひろこ", "ひろみ", "ひろよ", "ふき", "ふさこ", "ふみか", "ふみこ", "べに", "まい", "まいこ", "まいな", "まお",
            "まかな", "まきこ", "まさえ", "まさみ", "まさよ", "ますみ", "まなみ", "まみ", "まみこ", "まや", "まゆこ", "まゆみ", "まり", "まりえ", "まりか", "まりこ",
            "まりな", "まりん", "みえ", "みお", "みおこ", "みか", "みかこ", "みき", "みきこ", "みく", "みさえ", "みさき", "みずえ", "みずほ", "みちえ", "みちほ",
            "みちよ", "みつえ", "みつこ", "みづき", "みどり", "みな", "みなみ", "みのり", "みほ", "みむ", "みや", "みやこ", "みゆき", "みよ", "みわ", "みわこ",
            "むつみ", "めぐみ", "もえこ", "もとこ", "もとみ", "もな", "もなみ", "ももこ", "やすえ", "やすこ", "やよい", "ゆい", "ゆうき", "ゆうこ", "ゆうみ", "ゆうり",
            "ゆか", "ゆかこ", "ゆかり", "ゆき", "ゆきえ", "ゆきこ", "ゆきの", "ゆきほ", "ゆずか", "ゆに", "ゆみ", "ゆみえ", "ゆり", "ゆりえ", "ゆりか", "ゆりな",
            "ようこ", "よしえ", "よしこ", "よしみ", "らな", "りえ", "りえこ", "りおん", "りさ", "りさこ", "りな", "りほ", "りょうか", "るいこ", "るみこ", "るりこ", "れいな",
            "れな", "わか", "わかこ", "わかよ"
        };
        /// <summary>
        /// Romanized given names, laid out in the same order as lnames.
        /// </summary>
        public static string[] lnamesE ={
            "Ai", "Aiko", "Aina", "Aimi", "Airi", "Akane", "Akari", "Akiyo", "Akira", "Akemi", "Asako", "Asami", "Ayaka", "Ayako",
            "Ayami", "Ayuko", "Ayuchi", "Ayumi", "Ari", "Arisa", "Arina", "Anri", "Ito", "Ibuki", "Uta", "Eiko", "Ema", "Emi", "Emika",
            "Eri", "Erika", "Eriko", "Erina", "Kaori", "Kaoru", "Kasumi", "Kazumi", "Kana", "Kanae", "Kanako", "Kaho", "Karin", "Kiko", "Kinuko",
            "Kimie", "Kimiko", "Kyoko", "Kiyoka", "Kiyoko", "Kiyomi", "Gintoki", "Kumiko", "Kurumi", "Kei", "Keiko", "Keina", "Kou", "Kokoro",
            "Kotoe", "Konomi", "Saeko", "Sachi", "Sachie", "Sachiko", "Sachiyo", "Satuki", "Satomi", "Sanako", "Saho", "Sayaka", "Sayuri", "Sawako",
            "Sawami", "Siori", "Siki", "Sizuka", "Sizuka", "Sino", "Syoko", "Sumiko", "Seina", "Setuko", "Serina", "Sonoko",
            "Sonmi", "Taeko", "Takami", "Tadako", "Chiaki", "Chie", "Chieko", "Chiemi", "Chika", "Chikako", "Chizuru", "Chiharu", "Chihiro", "Chiho",
            "Tugumi", "Tuyako", "Terumi", "Toki", "Tomoe", "Tomoka", "Tomoko", "Nao", "Naoe", "Naoko", "Naomi", "Natuki", "Natuko", "Natumi", "Natume",
            "Nana", "Nanako", "Nami", "Namie", "Namiko", "Narumi", "Nene", "Nodoka", "Norie", "Noriko", "Hatue", "Hanako", "Haru", "Haruka", "Haruna", "Harumi",
            "Hisae", "Hitomi", "Hina", "Hinata", "Hiroko", "Hiromi", "Hiroyo", "Fuki", "Fusako", "Fumika", "Fumiko", "Beni", "Mai", "Maiko", "Maina", "Mao",
            "Makana", "Makiko", "Masae", "Masami", "Masayo", "Masumi", "Manami", "Mami", "Mamiko", "Maya", "Mayuko", "Mayumi", "Mari", "Marie", "Marika", "Mariko",
            "Marina", "Marin", "Mie", "Mio", "Mioko", "Mika", "Mikako", "Miki", "Mikiko", "Miku", "Misae", "Misaki", "Mizue", "Mizuho", "Michie", "Michiho",
            "Michiyo", "Mitue", "Mituko", "Mizuki", "Midori", "Mina", "Minami", "Minori", "Miho", "Mimu", "Miya", "Miyako", "Miyuki", "Miyo", "Miwa", "Miwako",
            "Mutumi", "Megumi", "Moeko", "Motoko", "Motomi", "Mona", "Monami", "Momoko", "Yasue", "Yasuko", "Yayoi", "Yui", "Yuhki", "Yuhko", "Yuhmi", "Yuhri",
            "Yuka", "Yukako", "Yukari", "Yuki", "Yukie", "Yukiko", "Yukino", "Yukiho", "Yuzuka", "Yuni", "Yumi", "Yumie", "Yuri", "Yurie", "Yurika", "Yurina",
            "Youko", "Yosie", "Yosiko", "Yosimi", "Rana", "Rie", "Rieko", "Rion", "Risa", "Risako", "Rina", "Riho", "Ryoka", "Ruiko", "Rumiko", "Ruriko", "Reina",
            "Rena", "Waka", "Wakako", "Wakayo",
        };
        /// <summary>
        /// Family names written in kanji.
        /// </summary>
        public static string[] fnames ={
            "三上", "三好", "三木", "三浦", "上原", "中原", "中尾", "中山", "中島", "中嶋", "中川", "中松", "中澤", "中谷",
            "丸谷", "久保", "久保田", "井上", "仁田脇", "今井", "今川", "今村", "今津", "伊東", "伊賀上", "佐伯", "佐野", "八木", "内山", "内田", "内藤",
            "冨田", "前原", "前田", "北川", "北村", "十川", "千葉", "南", "原", "原田", "友利", "吉川", "吉村", "吉澤", "吉田", "吉越", "吉野",
            "唐澤", "國本", "土屋", "土志田", "土田", "坂井", "坂口", "坂田", "堀", "堀内", "堂本", "堤", "増渕", "増田",
            "大", "大塚", "大宅", "大山", "大川", "大曽根", "大村", "大森", "大河原", "大澤", "大濱", "大石", "大西", "大谷",
            "天野", "太田", "奥山", "奥村", "奥田", "奥野", "安井", "安富", "安澤", "安田", "安藤", "安部", "安食", "室山", "宮森", "宮田",
            "寺", "寺師", "寺田", "小井土", "小倉", "小南", "小島", "小崎", "小川", "小泉", "小笠原", "小西", "小野", "小野寺", "尾崎", "尾本", "屋比久",
            "山内", "山口", "山崎", "山川", "山根", "山田", "山辺", "岡本", "岡村", "岡部", "岩井", "岩田", "岸", "嵩下", "川上", "川崎",
            "川村", "工藤", "市川", "平山", "平根", "平田", "平野", "御園", "徳永", "戸崎", "戸田", "斎藤", "新川", "新庄", "日沼", "明石",
            "星", "星名", "星野", "服部", "木下", "木島", "木嶋", "木村", "本多", "本間", "杉浦", "李", "村山", "村松", "東", "松原",
            "松尾", "松山", "松岡", "松崎", "松本", "松永", "松浦", "林", "枝元", "柳谷", "柴田", "栗原", "根本", "桐谷", "桑名", "梅宮",
            "梅田", "森", "森下", "森山", "森川", "楯", "横山", "横田", "橋本", "武田", "水口", "水谷", "水野", "永井", "江上", "江口", "江川",
            "河合", "泉", "津田", "浜岡", "浮谷", "清水", "清重", "渡辺", "渡部", "湯山", "濱田", "瀬野尾", "熊谷", "片山", "片岡", "牛込", "牧野",
            "田代", "田口", "田島", "田村", "田森", "町", "町田", "登丸", "白井", "白坂", "白石", "眞木", "矢野", "石原", "石塚", "石川", "石橋", "石田",
            "砂山", "神田", "福島", "福田", "秋元", "秋山", "稲光", "稲垣", "稲木", "竹内", "竹平", "笠原", "篠原", "細川", "綱川", "美澤", "羽深", "老田",
            "芦川", "花坂", "花本", "茶谷", "荒川", "荒木", "菅野", "菊池", "蓮本", "蓮沼", "藤原", "藤田", "西", "西原", "西尾", "西岡", "西川", "西村",
            "西田", "谷", "谷口", "豊田", "貞永", "辻", "近田", "近藤", "遠藤", "酒井", "野口", "野崎", "野村", "野津", "野田", "金井", "金光", "鈴木",
            "長南", "長尾", "長川", "長根", "長沢", "関口", "関根", "阿部", "陶山", "青山", "青木", "飯", "馬場", "高原", "高山", "高橋", "高田", "高野",
            "髙橋", "鳥谷部", "黒川", "黒田", "齊田", "齋藤",
        };
        /// <summary>
        /// Romanized family names, laid out in the same order as fnames.
        /// </summary>
        public static string[] fnamesE ={
            "Mikami", "Miyoshi", "Miki", "Miura", "Uehara", "Nakahara", "nakao", "Nakayama", "Nakasima", "Nakasima", "Nakagawa", "Nakamatu", "Nakasawa", "Nakatanani",
            "Marutani", "Kubo", "Kubota", "Inoue", "Nitawaki", "Imai", "Imagawa", "Imamura", "Imazu", "Itoh", "Igaue", "Saeki", "Sano", "Yagi", "Uchiyama", "Uchida", "naitoh",
            "Tomita", "Maehara", "maeda", "Kitagawa", "Kitamura", "Togawa", "Chiba", "Minami", "Hara", "Harada", "Tomori", "Yoshikawa", "Yoshimura", "Yosizawa", "Yoshida", "Yoshigosi", "Yosino",
            "Karasawa", "Kunimoto", "Tuchiya", "Toshida", "Shida", "Sakai", "Sakaguchi", "Sakata", "Hori", "Horiuchi", "Tsujimoto", "Tsumi", "Masubuchi", "Masuda",
            "Dai", "Ohtsuka", "Ohtani", "Ohyama", "Ohkawa", "Ohsone", "Ohmura", "Ohmori", "Ohgawara", "Ohsawa", "Ohhama", "Ohishi", "Ohnishi", "Ohtani",
            "Amano", "Ohta", "okuyama", "Okumura", "Okuta", "Okuno", "Yasui", "Yasutomi", "Anzawa", "yasuda", "Andoh", "Abe", "Azumi", "Muroyama", "Miyamori", "Miyata",
            "Tera", "Teraji", "Terada", "Koido", "Ogura", "Kominami", "Kojima", "Kozaki", "Ogawa", "Koizumi", "Ogasawara", "Konishi", "Ono", "Onodera", "Ozaki", "Bimoto", "Ebihisa",
            "Yamauchi", "Yamaguchi", "Yamazaki", "Yamakawa", "Yamane", "Yamada", "Yamabe", "Okamoto", "Okamura", "Okabe", "Iwai", "Iwata", "Kishi", "Takeshita", "Kawakami", "Kawasaki",
            "Kawamura", "Kudoh", "Ichikawa", "Hirayama", "Hirane", "Hirata", "Hirano", "Misono", "Tokunaga", "Tozaki", "Toda", "Saitoh", "Sinkawa", "Sinjoh", "Hinuma", "Akasi",
            "Hosi", "Hosina", "Hosino", "Hattori", "Kinosita", "Kizima", "Kizima", "Kimura", "Honda", "Honma", "Sugiura", "Ri", "Murayama", "Muramatu", "Azuma", "matubara",
            "matuo", "Matuyama", "Matuoka", "Matuzaki", "Matumoto", "Matunaga", "Matuura", "Hayasi", "Edamoto", "Yanagitani", "Sibata", "Kurihara", "Nemoto", "Kiritani", "Kuwana", "Umemiya",
            "Umeda", "Mori", "Morisita", "Moriyama", "Morikawa", "Tate", "Yokoyama", "Yokota", "Hasimoto", "Takeda", "Mizuguchi", "Mizutani", "Mizuno", "Nagai", "Egami", "Eguchi", "Egawa",
            "Kawai", "Izumi", "Tsuda", "Hamaoka", "Ukitani", "Shimizu", "Kiyosige", "Watanabe", "Watabe", "Yuyama", "Hamada", "Senoh", "Kumagaya", "Katayama", "Kataoka", "Usigome", "Makino",
            "Tasiro", "Taguchi", "Tajima", "Tamura", "Tamori", "Machi", "Machida", "Tomaru", "Sirai", "Sirosaka", "Siraisi", "Maki", "Yano", "Isihara", "Isizuka", "Isikawa", "Isibasi", "Isida",
            "Sayama", "Kanda", "Fukusima", "Fukuda", "Akimoto", "Akiyama", "Inabikari", "Inagaki", "Inagi", "Takeuci", "Takehira", "Kasahara", "Sinohara", "Hosogi", "Tunakawa", "Bisawa", "Habuka", "Rohta",
            "Asikawa", "Hanasaka", "Hanamoto", "Chatani", "Arakawa", "Araki", "Sugano", "Kikuchi", "Hasumoto", "Hasunuma", "Fujiawara", "Fujita", "Nishi", "Nisihara", "Nisio", "Nisioka", "Nisikawa", "Nisimura",
            "Nisida", "Tani", "Taniguchi", "Toyota", "Sadanaga", "Tsuji", "Chikada", "Kondoh", "Endoh", "Sakai", "Noguchi", "Nozaki", "Nomura", "Nozu", "Noda", "kanai", "Kanamitu", "Suzuki",
            "Chonan", "Nagao", "Nagakawa", "Nagane", "Nagasawa", "Sekiguchi", "Sekine", "Abe", "Tohyama", "Aoyama", "Aoki", "Ii", "Baba", "Takahara", "Takayama", "Takahasi", "Takada", "Takano",
            "Takahasi", "Toribe", "Kurokawa", "Kuroda", "Saita", "Saitoh",
        };

        /// <summary>
        /// Every line of the MultiLang resource split on commas, kept in file order by
        /// loadMultiLang.
        /// </summary>
        public static List<string[]> MultiLangRows = new List<string[]>();
        /// <summary>
        /// Maps field 0 of each MultiLang row to field 1 and is read by transLang; a later row with
        /// the same key overwrites an earlier one.
        /// </summary>
        public static Hashtable MultiLang = new Hashtable();

        /// <summary>
        /// The click-style helpers fire only on release: either the on-screen joypad button's
        /// onClicked or Input.GetKeyUp on the matching joystick button, here button 1.
        /// </summary>
        public bool buttonB()
        {
            return (_joypadB.onClicked||Input.GetKeyUp("joystick button 1"));
        }
        public bool buttonX()
        {
            return (_joypadX.onClicked || Input.GetKeyUp("joystick button 2"));
        }
        public bool buttonY()
        {
            return (_joypadY.onClicked || Input.GetKeyUp("joystick button 3"));
        }
        public bool buttonL()
        {
            return (_joypadL.onClicked || Input.GetKeyUp("joystick button 4"));
        }
        public bool buttonR()
        {
            return (_joypadR.onClicked || Input.GetKeyUp("joystick button 5"));
        }
        /// <summary>
        /// The down helpers report the held state instead, true on every frame the on-screen button
        /// or joystick button 0 stays pressed.
        /// </summary>
        public bool buttonAdown()
        {
            return (_joypadA.onDown || Input.GetKey("joystick button 0"));
        }
        public bool buttonLdown()
        {
            return (_joypadL.onDown || Input.GetKey("joystick button 4"));
        }
        public bool buttonRdown()
        {
            return (_joypadR.onDown || Input.GetKey("joystick button 5"));
        }
        public bool buttonXdown()
        {
            return (_joypadX.onDown || Input.GetKey("joystick button 2"));
        }

        /// <summary>
        /// Rewrites the text of every mission row already created by loadMission, for use after the
        /// language changes. The loop covers missionJ.Length / 3 missions, capped at missionMax,
        /// and reads mission[a], so loadMission must have filled the mission list first.
        /// </summary>
        void setMissionLang()
        {
            if (English)
            {
                GameObject.Find("/Canvas/Mission/Text").GetComponent<Text>().text = "Get the rewards from the principal in the teacher room";
            }
            else
            {
                GameObject.Find("/Canvas/Mission/Text").GetComponent<Text>().text = "達成報酬は職員室で校長より受け取れます";
            }
            for (int a = 0; a < missionJ.Length / 3; a++)
            {
                if (a >= missionMax) break;
                // A mission whose English title is empty gets a placeholder label in both
                // languages, and its reward fields are not parsed.
                if(missionE[a*3]==string.Empty)
                {
                    mission[a].transform.Find("Text").GetComponent<Text>().text = "[not equip]";
                }
                else
                {
                    // missionJ holds three strings per mission: title, reward in yen, reward in
                    // GP; missionE keeps the English title at the same a * 3 position. The reward
                    // strings must parse as integers or int.Parse throws.
                    int money = int.Parse(missionJ[a * 3 + 1]);
                    int GP = int.Parse(missionJ[a * 3 + 2]);
                    string text = "#" + (a + 1) + ". ";
                    if (English)
                    {
                        text += missionE[a * 3];
                        // Missions.locked[a] is 0 before the mission is achieved, 1 once achieved
                        // with the reward waiting, and any other value after the reward is taken.
                        if (Missions.locked[a] == 0) text += " [Not Achieved]";
                        else if(Missions.locked[a]==1)text += " [Get Reward Possible]";
                        else text += " [Complete]";
                        // The dollar figure is the yen amount divided by 100 with integer
                        // division: 15000 becomes $150 and 150 becomes $1, the remainder dropped.
                        text += " Reward:$" + (money / 100) + " " + GP + "GP";
                        mission[a].transform.Find("Text").GetComponent<Text>().text = text;
                    }
                    else
                    {
                        text += missionJ[a * 3];
                        if (Missions.locked[a] == 0) text += " [未達成]";
                        else if(Missions.locked[a]==1)text += " [達成:報酬受取可]";
                        else text += " [報酬受取済]";
                        text += " 報酬:" + money + "円 " + GP + "GP";
                        mission[a].transform.Find("Text").GetComponent<Text>().text = text;
                    }
                }
            }
        }
        /// <summary>
        /// Moves a mission from state 0 to 1, plays the mission sound, rewrites its row, announces
        /// it to character 2 by message and floating text, then saves. Calls while Auto is set,
        /// with missionNo at or past missionMax, or for a mission already at 1 or 2 do nothing, so
        /// repeated triggers announce it only once.
        /// </summary>
        public void SetMissionComplete(int missionNo)
        {
            if (Auto) return;
            if (missionNo >= missionMax) return;
            if (Missions.locked[missionNo] == 0)
            {
                playSound(MissionSound);
                Missions.locked[missionNo] = 1;
                string text = "#" + (missionNo + 1) + ". ";
                int money = int.Parse(missionJ[missionNo * 3 + 1]);
                int GP = int.Parse(missionJ[missionNo * 3 + 2]);
                if (English)
                {
                    text += missionE[missionNo * 3];
                    text += " [Get Reward Possible]";
                    text += " Reward:$" + (money / 100) + " " + GP + "GP";
                    mission[missionNo].transform.Find("Text").GetComponent<Text>().text = text;
                    Characters[2].showMessage("You achieved #" + (missionNo + 1) + " mission\"" + missionE[missionNo * 3] + "\"\nYou can get rewards from Principal");
                    Characters[2].pointText("#" + (missionNo + 1) + " Mission Complete", Color.yellow);
                }
                else
                {
                    text += missionJ[missionNo * 3];
                    text += " [達成:報酬受取可]";
                    text += " 報酬:" + money + "円 " + GP + "GP";
                    mission[missionNo].transform.Find("Text").GetComponent<Text>().text = text;
                    Characters[2].showMessage("#" + (missionNo + 1) + "ミッション『" + missionJ[missionNo * 3] + "』達成\n校長より報酬受け取り可能");
                    Characters[2].pointText("#" + (missionNo + 1) + " ミッション達成", Color.yellow);
                }

                missionSave();
                envSave();
            }
        }

        /// <summary>
        /// Pays out at most one mission per call: the first mission below missionMax whose state is
        /// 1. It sets that state to 2, relabels the row, plays greeting and joy animations with the
        /// two characters facing each other, adds the yen reward to character 2's money and the GP
        /// to Missions.GP, then saves mission state. With several rewards waiting, each call
        /// collects the next one in order; with none, nothing happens.
        /// </summary>
        public void GetMissionReward()
        {
            for (int a = 0; a < Missions.locked.Length; a++)
            {
                if (a >= missionMax) break;
                if (Missions.locked[a] == 1)
                {
                    playSound(MissionSound);
                    Missions.locked[a] = 2;
                    int money = int.Parse(missionJ[a * 3 + 1]);
                    int GP = int.Parse(missionJ[a * 3 + 2]);
                    string text = "#" + (a + 1) + ". ";
                    if (English)
                    {
                        text += missionE[a * 3];
                        text += " [Complete]";
                        text += " Reward:$" + (money / 100) + " " + GP + "GP";
                        mission[a].transform.Find("Text").GetComponent<Text>().text = text;
                    }
                    else
                    {
                        text += missionJ[a * 3];
                        text += " [完了]";
                        text += " 報酬:" + money + "円 " + GP + "GP";
                        mission[a].transform.Find("Text").GetComponent<Text>().text = text;
                    }
                    // Changing TeacherStartNo or classMax changes which character greets and
                    // congratulates here.
                    Characters[Main.TeacherStartNo + classMax + 1].anim.SetTrigger("Greet2");
                    Characters[Main.TeacherStartNo + classMax + 1].LookAtNow(2);
                    Characters[2].anim.SetTrigger("Joy");
                    Characters[2].LookAtNow(Main.TeacherStartNo + classMax + 1);
                    if (English)
                    {
                        Characters[Main.TeacherStartNo + classMax + 1].showTalkText("Congrats");
                        Characters[2].showMessage("You got #" + (a + 1) + "mission\"" + missionE[a * 3] + "\" \n achievement reward $" + (money / 100) + " and " + GP + "GP");
                        Characters[2].pointText("+$" + (money / 100), Color.yellow);
                    }
                    else
                    {
                        Characters[Main.TeacherStartNo + classMax + 1].showTalkText("おめでとう");
                        Characters[2].showMessage("#" + (a + 1) + "ミッション『" + missionJ[a * 3] + "』\nの達成報酬" + money + "円と" + GP + "GPを受け取りました");
                        Characters[2].pointText("+" + money + "円", Color.yellow);
                    }
                    Characters[2].pointText("+" + GP, Color.green);
                    // Money is added in yen even in English; only the displayed text divides it by
                    // 100.
                    Characters[2].money += money;
                    Missions.GP+=GP;
                    missionSave();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the translation from MultiLang only while Spanish is set and the exact text is a
        /// key; in every other case, including an empty table before loadMultiLang runs, the input
        /// comes back unchanged.
        /// </summary>
        public string transLang(string text)
        {
            if (Spanish)
            {
                if (MultiLang.ContainsKey(text))
                {
                    text = MultiLang[text].ToString();
                }
            }
            return text;
        }
        /// <summary>
        /// Creates one row per mission from the Node prefab in Resources, labels it with title,
        /// state and reward, and appends it to mission. Here a steps by 3 through missionJ, so the
        /// mission number is a / 3 + 1: for a = 6 the row is #3, with its rewards at missionJ[7]
        /// and missionJ[8]. Rows stop once a reaches missionMax * 3.
        /// </summary>
        void loadMission()
        {
            if (English)
            {
                GameObject.Find("/Canvas/Mission/Text").GetComponent<Text>().text = "Get the rewards from the principal in the teacher room";
            }
            else
            {
                GameObject.Find("/Canvas/Mission/Text").GetComponent<Text>().text = "達成報酬は職員室で校長より受け取れます";
            }

            // The Mission panel is activated before the Find on its Content, since GameObject.Find
            // only returns active objects.
            SetActive(canvas, "Mission", true);
            GameObject ins = GameObject.Find("/Canvas/Mission/ScrollView/Content");
            for (int a = 0; a < missionJ.Length; a += 3)
            {
                if (a >= missionMax * 3) break;
                // Each row is parented to the scroll view's Content, so the rows appear in mission
                // order.
                GameObject node = (GameObject)Instantiate(Resources.Load("Node"), ins.transform);
                Text texts = node.GetComponentInChildren<Text>();
                int money = int.Parse(missionJ[a + 1]);
                int GP = int.Parse(missionJ[a + 2]);
                //(1円=0.01$)
                if (English)
                {
                    texts.text = "#" + (a / 3 + 1) + ". " + missionE[a];
                    if (Missions.locked[a / 3] == 0) texts.text += " [Not Achieved]";
                    else if(Missions.locked[a/3]==1)texts.text += " [Get Award Possible]";
                    else texts.text += " [Complete]";
                    texts.text += " Reward:$" + (money / 100) + " " + GP + "GP";
                }
                else
                {
                    texts.text = "#" + (a / 3 + 1) + ". " + missionJ[a];
                    if (Missions.locked[a / 3] == 0) texts.text += " [未達成]";
                    else if(Missions.locked[a/3]==1)texts.text += " [達成:報酬受取可]";
                    else texts.text += " [報酬受取済]";
                    texts.text += " 報酬:" + money + "円 " + GP + "GP";
                }
                mission.Add(node);
            }
        }
        /// <summary>
        /// Reads the MultiLang text asset line by line, splits each line on commas and stores field
        /// 0 to field 1 in MultiLang. Each line needs at least two fields; fields past the second
        /// stay in MultiLangRows but play no part in translation, so a text containing a comma
        /// cannot be held in one field.
        /// </summary>
        void loadMultiLang()
        {
            int row = 0;
            TextAsset textAssets = Resources.Load("MultiLang") as TextAsset;
            StringReader reader = new StringReader(textAssets.text);
            while (reader.Peek() > -1)
            {
                string line = reader.ReadLine();
                MultiLangRows.Add(line.Split(','));
                // The resource writes line breaks as a backslash followed by n; converting them
                // lets keys match texts that contain real newlines.
                MultiLangRows[row][0] = MultiLangRows[row][0].Replace("\\n", "\n");
                MultiLangRows[row][1] = MultiLangRows[row][1].Replace("\\n", "\n");
                MultiLang[MultiLangRows[row][0]] = MultiLangRows[row][1];
                row++;
            }
        }

        /// <summary>
        /// Maps an item name to one number across three tables: foods give their index, weapons
        /// their index plus 100, items their index plus 200, so weapons[3] gives 103. The first
        /// match wins with foods checked first, and an unknown name gives -1. The ranges stay apart
        /// only while foods and weapons each hold fewer than 100 names.
        /// </summary>
        int getItemNo(string name)
        {
            for (int a = 0; a < foods.Length; a++)
            {
                if (foods[a] == name) return a + 0;
            }
            for (int a = 0; a < weapons.Length; a++)
            {
                if (weapons[a] == name) return a + 100;
            }
            for (int a = 0; a < items.Length; a++)
            {
                if (items[a] == name) return a + 200;
            }

            return -1;
        }
        /// <summary>
        /// Builds a ten-field comma list for character 2: x, y, z, yaw, sex, hairNo, cosNo, megane,
        /// isItemHave, speed, and sends it. Floats use one decimal and the invariant culture, so
        /// the decimal mark is always a period and never a comma that would split a field; 12.34 is
        /// sent as 12.3. UserUpdate reads fields 0 to 3 and field 8 of this layout back from the
        /// user list.
        /// </summary>
        public void webPosSendNow(string name)
        {
            string pos;
            pos = CharacterObjects[2].transform.position.x.ToString("F1", CultureInfo.InvariantCulture);
            pos += "," + CharacterObjects[2].transform.position.y.ToString("F1", CultureInfo.InvariantCulture);
            pos += "," + CharacterObjects[2].transform.position.z.ToString("F1", CultureInfo.InvariantCulture);
            pos += "," + CharacterObjects[2].transform.eulerAngles.y.ToString("F1", CultureInfo.InvariantCulture);
            pos += "," + Characters[2].sex;
            pos += "," + Characters[2].hairNo;
            pos += "," + Characters[2].cosNo;
            pos += "," + Characters[2].megane;
            pos += "," + Characters[2].isItemHave;
            pos += "," + Characters[2].speed.ToString("F1", CultureInfo.InvariantCulture);
            webPosSend(name,pos);
        }
        /// <summary>
        /// Posts a chat line to the current room as the escaped name, a literal &lt;&gt; separator,
        /// then the escaped uniqueStr and text joined by a colon. It goes through HttpGet2, so a
        /// successful post also refreshes ChatText at once instead of waiting for the next poll.
        /// </summary>
        public void webChat(string name, string text)
        {
            StartCoroutine(HttpGet2("http://game-share.example/share.cgi?act=add&no=" + Environment.chatRoomNo + "&val=" + WWW.EscapeURL(name) + "<>" + WWW.EscapeURL(Environment.uniqueStr + ":" + text)));
        }
        /// <summary>
        /// Stores this client's entry in the room's user list, keyed by name:uniqueStr. UserUpdate
        /// relies on that form: it skips entries with no colon and the one ending in this client's
        /// uniqueStr, and shows the part before the last colon as the name.
        /// </summary>
        public void webPosSend(string name, string pos)
        {
            StartCoroutine(HttpGet("http://game-share.example/share.cgi?act=pos&no=" + Environment.chatRoomNo + "&val=" + WWW.EscapeURL(name + ":" + Environment.uniqueStr) + "<>" + WWW.EscapeURL(pos)));
        }
        /// <summary>
        /// Sends a command naming sender, target and text, each escaped and separated by &lt;&gt;;
        /// unlike the other requests it carries no room number.
        /// </summary>
        public void webCmdSend(string myName, string targetName, string text)
        {
            StartCoroutine(HttpGet("http://game-share.example/share.cgi?act=set&val=" + WWW.EscapeURL(myName + ":" + Environment.uniqueStr) + "<>" + WWW.EscapeURL(targetName) + "<>" + WWW.EscapeURL(text)));
        }
        public void webApi(string act, string key, string value)
        {
        }
        public void webApiSet(string key, string value)
        {
        }
        public void webApiInc(string key, int value)
        {
        }
        public void webApiGet(string key)
        {
        }

        /// <summary>
        /// Request that only logs its outcome. It waits up to five seconds through CheckTimeOut;
        /// after a timeout isDone is still false, so the error branch logs, often with no error
        /// text.
        /// </summary>
        IEnumerator HttpGet(string url)
        {
            Debug.Log(url);
            WWW www = new WWW(url);
            yield return StartCoroutine(CheckTimeOut(www, 5.0f));
            if (www.isDone && www.error == null) Debug.Log("webApi success:" + www.text);
            else Debug.Log("webApi error:" + www.error);
        }
        /// <summary>
        /// Same as HttpGet, but on success also starts ChatUpdateNow to pull the chat log right
        /// away.
        /// </summary>
        IEnumerator HttpGet2(string url)
        {
            Debug.Log(url);
            WWW www = new WWW(url);
            yield return StartCoroutine(CheckTimeOut(www, 5.0f));
            if (www.isDone && www.error == null)
            {
                Debug.Log("webApi success:" + www.text);
                StartCoroutine(ChatUpdateNow());
            }
            else Debug.Log("webApi error:" + www.error);
        }
        /// <summary>
        /// Yields one frame at a time until the request finishes or timeout seconds of Time.time
        /// pass, then yields one more frame. With timeout 5, a request still pending five seconds
        /// after the start logs a timeout and ends the wait. Time.time is scaled time, so with
        /// Time.timeScale at 0 the limit never runs out.
        /// </summary>
        IEnumerator CheckTimeOut(WWW www, float timeout)
        {
            float requestTime = Time.time;
            while (false == www.isDone)
                if (Time.time - requestTime < timeout)
                    yield return null;
                else
                {
                    Debug.Log("webApi error:TimeOut");
                    break;
                }
            yield return null;
        }

        /// 即時update
        private IEnumerator ChatUpdateNow()
        {
            // Fetches the whole chat log for the room and replaces ChatText with it; it waits at
            // most about five seconds and leaves the text as it was on failure or timeout.
            string url = "http://game-share.example/share.cgi?act=chat&no=" + Environment.chatRoomNo;
            WWW www = new WWW(url);

            float requestTime = Time.time;
            while (false == www.isDone)
            {
                yield return null;
                if (Time.time > requestTime + 5.0f) break;
            }
            if (www.isDone && www.error == null)
            {
                ChatText.text = www.text;
            }
        }


        /// <summary>
        /// Sends an unset request for the escaped text in this room and yields one frame without
        /// reading the reply.
        /// </summary>
        private IEnumerator CmdUnsetUpdateNow(string text)
        {
            string url = "http://game-share.example/share.cgi?act=unset&no=" + Environment.chatRoomNo + "&val=" + WWW.EscapeURL(text);
            WWW www = new WWW(url);
            yield return null;
        }
        /// <summary>
        /// Endless poll that replaces ChatText with the room's chat log. Each pass waits three
        /// seconds and then up to about five for the reply, so updates come every three to eight
        /// seconds. It ends only when the coroutine is stopped or its GameObject is deactivated or
        /// destroyed.
        /// </summary>
        private IEnumerator ChatUpdate()
        {
            // The first yield defers the loop by one frame after StartCoroutine.
            yield return null;
            for (; ; )
            {
                yield return new WaitForSeconds(3);
                string url = "http://game-share.example/share.cgi?act=chat&no=" + Environment.chatRoomNo;
                WWW www = new WWW(url);

                float requestTime = Time.time;
                while (false == www.isDone)
                {
                    yield return null;
                    if (Time.time > requestTime + 5.0f) break;
                }
                if (www.isDone && www.error == null)
                {
                    ChatText.text = www.text;
                }

            }
        }

        /// <summary>
        /// Refreshes the ghost objects that stand for other players from the room's user list at a
        /// slow rate: timer counts passes, 119 passes wait 3 seconds each, and the 120th resets it,
        /// waits 2 seconds and fetches. Fetches therefore come about 119 × 3 + 2 = 359 seconds
        /// apart, plus request time.
        /// </summary>
        private IEnumerator UserUpdate()
        {
            yield return null;
            int timer = 0;
            for (; ; )
            {
                timer++;
                if (timer < 120)
                {
                    yield return new WaitForSeconds(3);
                }
                else
                {
                    timer = 0;

                    yield return new WaitForSeconds(2);

                    string url = "http://game-share.example/share.cgi?act=users&no=" + Environment.chatRoomNo;
                    WWW www = new WWW(url);
                    float requestTime = Time.time;
                    while (false == www.isDone)
                    {
                        yield return null;
                        if (Time.time > requestTime + 5.0f) break;
                    }
                    if (www.isDone && www.error == null)
                    {
                        // The reply has one user per line in the form name:uniqueStr<>fields,
                        // matching what webPosSend stores.
                        string[] users = www.text.Split('\n');
                        int g = 0;
                        // g counts ghosts filled. The loop stops at ghostMax or at the first null
                        // netGhost slot, and ghost slots at g and above keep their previous
                        // position and name.
                        for (int a = 0; a < users.Length && g < Environment.ghostMax && netGhost[g] != null; a++)
                        {
                            string[] user = users[a].Split(new string[] { "<>" }, StringSplitOptions.None);
                            // Lines without two parts or without a colon in the key are skipped,
                            // as is this client's own entry, found by its uniqueStr suffix.
                            if (user.Length < 2 || user[0].IndexOf(':') < 0 || user[0].EndsWith(":" + Environment.uniqueStr)) continue;
                            string[] pos = user[1].Split(',');
                            // Nine fields are required because isItemHave sits at index 8; speed
                            // at index 9 is not read.
                            if (pos.Length < 9) continue;
                            // Numbers are parsed with the invariant culture, matching how
                            // webPosSendNow formats them; a field that is not a number makes
                            // float.Parse throw, which ends this coroutine.
                            netGhost[g].transform.position = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
                            netGhost[g].transform.rotation = Quaternion.Euler(0, float.Parse(pos[3], CultureInfo.InvariantCulture), 0);
                            // The label is everything before the last colon, so a name that itself
                            // contains a colon keeps it: for a:b:xyz the label is a:b.
                            netGhostName[g].text = user[0].Substring(0, user[0].LastIndexOf(':'));
                            netGhostNameOutline[g].text = netGhostName[g].text;
                            netGhostIsItemHave[g] = int.Parse(pos[8]);
                            g++;
                        }
                    }
                }
            }
        }
        private IEnumerator CmdUpdate()
        {
            yield return null;
            int timer2 = 0;
            for (; ; )
            {
                timer2++;
                if (timer2 < 15)
                {
                    yield return new WaitForSeconds(2);
                }
                else
                {
                    timer2 = 0;

                    yield return new WaitForSeconds(1);
                }
            }

        }
    }
}
