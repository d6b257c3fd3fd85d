using UnityEngine;

namespace Yandere {
	// Sakuraの狙撃弾 (NPCの弾と同じ、盾で防げる)
	public class PoliceBullet : NPCbullet {
	}
}
