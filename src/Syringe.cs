/*
 * A syringe starts empty; mname and no record what it holds.
 */
using UnityEngine;

namespace Yandere {
	// 注射器 (吸った薬)
	public class Syringe : MonoBehaviour {
		public bool empty = true;
		public string mname;
		public int no;
	}
}
