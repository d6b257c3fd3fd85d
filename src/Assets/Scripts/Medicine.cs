using UnityEngine;

namespace Yandere {
	// 薬
	public class Medicine : MonoBehaviour {
		public int no;
		public bool empty;
	}
}
