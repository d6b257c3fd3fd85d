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
			Blast(transform.position, name.StartsWith("Big") ? 6f : 3f, 2);	// 置いたのはプレイヤー
			Destroy(gameObject);
		}

		// 爆発: 爆風の中のキャラにダメージ (近いほど大きい)
		public static void Blast (Vector3 pos, float range, int owner) {
			GameObject clone = (GameObject)Instantiate(Resources.Load("Explosion"), pos, Quaternion.identity);
			Destroy(clone, 2f);
			if (Main.Characters == null) return;
			for (int i = 0; i < Main.Characters.Count; i++) {
				Character c = Main.Characters[i];
				if (c == null || c.isExit || c.isMobile) continue;
				float dist = Vector3.Distance(pos, c.transform.position);
				if (dist >= range) continue;
				c.timer3 = 0;
				c.getDamage2(owner, "Explosion", c.transform.position, (c.transform.position - pos).normalized, 30f, 100f * (1f - dist / range));
			}
		}
	}
}
