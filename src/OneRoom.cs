/*
 * Holds references to a flat's home, bed and chair objects.
 */
using UnityEngine;

namespace Yandere {
	// ワンルーム (/OneRooms/OneRoomM|L|R + キャラ番号)
	public class OneRoom : MonoBehaviour {
		public GameObject home;
		public GameObject bed;
		public GameObject chair;
	}
}
