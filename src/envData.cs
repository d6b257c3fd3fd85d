/*
 * A serializable settings record whose defaults serve a first start. It covers fresh identifiers,
 * gameplay, camera, avatar, chat and volume options, and per-character and per-item arrays.
 */
using System;

namespace Yandere {
	// 環境設定 (SaveData "env1")
	[Serializable]
	public class envData {
		/// <summary>
		/// Each new instance draws a fresh Guid for both identifiers.
		/// </summary>
		public string uuid = Guid.NewGuid().ToString();
		public string uniqueStr = Guid.NewGuid().ToString();
		public int axis;
		public bool BloodOK = true;			// Main.BloodOk
		public bool BloodOK2 = true;
		public int ZombieSpawn = 1;			// Main.ZombieSpawn 0:off
		public int isCat;
		public int playCount;
		public float rotateSpeed;
		public float cameraSpeed = 1f;		// 0.2 .. 1.5
		public float autoCameraSpeed;
		public int sex;
		public int hairNo;
		public bool rev;
		public int hairColor;
		public int megane;
		public int eyeColor;
		public int cosNo;
		public int clubNo;
		public int model;
		public bool Fps;
		public int zombieKillerCount;
		/// <summary>
		/// One entry for each character number from 0 to 69.
		/// </summary>
		public int[] email = new int[70];		// キャラ番号ごと 1:連絡先あり
		/// <summary>
		/// Index 0 stands for button 2, so button n is lockItem[n - 2]; for example, button 30 is
		/// index 28.
		/// </summary>
		public int[] lockItem = new int[29];	// ロックアイテム(ボタン2..30) 0:ロック 1:解除
		public string userName = string.Empty;
		public string chatUserName = string.Empty;
		public string loverName = string.Empty;
		public float greenTimer;
		public bool autoTalk;
		public int quality = 2;				// 0:Low 1:Middle 2:High
		public bool autoCam;
		public bool shadow = true;
		public bool outline;
		public int polMax = 1;				// 0..5
		public int ghostMax = 3;				// 3..10
		public int chatRoomNo;				// 0..4
		public bool chatOnOff = true;
		public float vol1 = 1f;				// BGM 1,0.7,0.3,0
		public float vol2 = 1f;				// SE 1,0.7,0.3,0
	}
}
