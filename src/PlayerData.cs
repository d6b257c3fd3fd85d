/*
 * A serializable save slot holds the player's look, club and day, plus per-character arrays sized
 * for character numbers 0 to 69.
 */
using System;

namespace Yandere {
	// セーブスロット (SaveData "p1"/"p2") キャラ番号 0..69
	[Serializable]
	public class PlayerData {
		public int day;
		public int ZombieSpawn = 1;
		public bool noZombie;
		public int sex;
		public int hairNo;
		public int hairColor;
		public int megane;
		public int eyeColor;
		public int cosNo;
		public int clubNo;
		public int model;
		public bool rev;
		public bool[] isDead = new bool[70];
		public bool[] isExit = new bool[70];
		public int[] money = new int[70];
		public float[] inteli = new float[70];
		public int[] lover = newLover();
		/// <summary>
		/// A flattened 70 by 70 table: for example, the entry for character 3 toward character 5 is
		/// at 3*70+5 = 215.
		/// </summary>
		public float[] reputation = new float[70 * 70];	// i*70+j
		public int[] type = new int[70];

		/// <summary>
		/// Sets every lover to -1, unlike the other arrays, which start at zero.
		/// </summary>
		static int[] newLover() {
			int[] a = new int[70];
			for (int i = 0; i < a.Length; i++) a[i] = -1;
			return a;
		}
	}
}
