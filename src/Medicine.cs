/*
 * Holds data only: a medicine's name, number and empty flag.
 */
using UnityEngine;

namespace Yandere {
	// 薬
	public class Medicine : MonoBehaviour {
		public new string name;
		public int no;
		public bool empty;
	}
}
