/*
 * Holds a gun's ammunition counts: bullets, magazine and maxBullets.
 */
using UnityEngine;

namespace Yandere {
	// 銃の弾
	public class weapon : MonoBehaviour {
		public int bullets;
		public int magazine;
		public int maxBullets;
	}
}
