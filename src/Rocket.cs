/*
 * The rocket flies like a bullet. On its first contact that passThrough does not ignore, it
 * detonates any bomb or mine it touched, then blasts 0.2 fw behind its position. NPCbullet also
 * uses the two static helpers.
 */
using UnityEngine;

namespace Yandere {
	// ロケット弾: 当たると爆発
	public class Rocket : MonoBehaviour {
		public Vector3 fw;
		public int owner;
		float timer = 16;
		bool firstFlag = true;

		void Update () {
			transform.position += fw * Time.deltaTime * 18;
			if (timer > 0) { timer -= Time.deltaTime; } else { Destroy(gameObject); }
		}

		void OnTriggerEnter (Collider other) {
			if (!firstFlag || passThrough(other, owner)) return;
			firstFlag = false;
			hitBomb(other);
			TimeBomb.Blast(transform.position - fw * 0.2f);
			Destroy(gameObject);
		}

		// 撃った本人、弾、水などはすり抜ける (bullet.cs)
		public static bool passThrough (Collider other, int owner) {
			string n = other.name;
			if (n == "Explosion(Clone)" || n == "GunFire(Clone)" || n == "cartridge" || n == "Bullet" || n == "NPCBullet" || n == "PoliceBullet" || n == "Rocket") return true;
			if (n == "swimCollider" || n == "waterCollider" || n == "poolInTrigger" || n == "poolNavMesh") return true;
			// owner indexes Main.CharacterObjects, so it must be in range. If the slot is null,
			// the collider is never ignored for being the shooter.
			GameObject shooter = Main.CharacterObjects[owner];
			return shooter != null && other.transform.root == shooter.transform.root;
		}

		// 時限爆弾・地雷に当たったら爆発させる (bullet.cs)
		public static bool hitBomb (Collider other) {
			if (other.name == "TimeBomb" || other.name == "BigTimeBomb") {
				other.GetComponent<TimeBomb>().Explore();
				return true;
			}
			if (other.name == "Mine" || other.name == "BigMine") {
				Mime mime = other.GetComponent<Mime>();
				// Explore does nothing while the safety timer runs, so the timer is zeroed first
				// to force the blast even on a mine that is not yet armed.
				mime.safetyTimer = 0;
				mime.Explore();
				return true;
			}
			return false;
		}
	}
}
