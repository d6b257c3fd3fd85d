/*
 * Once triggered, the mine counts down its safety frames. After that, the first character that
 * enters its trigger makes it explode, as long as that character is not dead or exited and the
 * mine is not being carried. The exploded flag stops a second blast.
 */
using UnityEngine;

namespace Yandere {
	// 地雷 (Mine/BigMine): triggerが入り安全時間が過ぎたら、近づいたキャラで爆発
	public class Mime : MonoBehaviour {
		public bool trigger;
		public int safetyTimer = 180;	// フレーム
		bool exploded;

		void Update () {
			if (trigger && safetyTimer > 0) safetyTimer--;
		}

		void OnTriggerEnter (Collider other) {
			if (!trigger || safetyTimer > 0) return;
			// If the mine's root is a character, someone is carrying it, so it stays inert.
			if (transform.root.GetComponent<Character>() != null) return;	// 持たれている
			Character c = other.transform.root.GetComponent<Character>();
			if (c == null || c.isDead || c.isExit) return;
			Explore();
		}

		public void Explore () {
			if (safetyTimer > 0 || exploded) return;
			exploded = true;
			TimeBomb.Blast(transform.position);
			Destroy(gameObject);
		}
	}
}
