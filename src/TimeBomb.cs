/*
 * Once triggered, the bomb burns a 5-second fuse and explodes once. Blast spawns the Explosion
 * resource and removes it after 2 seconds; rockets and mines share it.
 */
using UnityEngine;

namespace Yandere {
	// 時限爆弾: triggerが入ると数秒後に爆発
	public class TimeBomb : MonoBehaviour {
		public bool trigger;
		float timer = 5f;
		bool exploded;

		void Update () {
			if (!trigger) return;
			if (timer > 0) { timer -= Time.deltaTime; } else { Explore(); }
		}

		public void Explore () {
			if (exploded) return;
			exploded = true;
			Blast(transform.position);
			Destroy(gameObject);
		}

		// 爆発 (bullet.csと同じ)
		public static void Blast (Vector3 pos) {
			GameObject clone = (GameObject)Instantiate(Resources.Load("Explosion"), pos, Quaternion.identity);
			Destroy(clone, 2f);
		}
	}
}
