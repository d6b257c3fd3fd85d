/*
 * The bullet moves 18 times fw each second and removes itself after 16 seconds. Its first contact
 * that passThrough does not ignore does one of three things: it sets off a bomb or mine, deals 20
 * damage to a character, or spawns an explosion effect.
 */
using UnityEngine;

namespace Yandere {
	// NPCの弾 (bullet.csと同じ)
	public class NPCbullet : MonoBehaviour {
		public Vector3 fw;
		public int owner;
		float timer = 16;
		float damage = 20f;		// ピストル
		bool firstFlag = true;

		void Update () {
			transform.position += fw * Time.deltaTime * 18;
			if (timer > 0) { timer -= Time.deltaTime; } else { Destroy(gameObject); }
		}

		void OnTriggerEnter (Collider other) {
			if (!firstFlag || Rocket.passThrough(other, owner)) return;
			if (Rocket.hitBomb(other)) { firstFlag = false; Destroy(gameObject); return; }
			Character c = other.transform.root.GetComponent<Character>();
			if (c != null && other.name != "shield") {
				// A mobile character is skipped without clearing firstFlag, so the bullet flies on
				// and can still hit something else.
				if (c.isMobile) return;
				c.timer3 = 0;
				c.getDamage2(owner, other.name, transform.position, fw, damage, damage);
				firstFlag = false;
				// The bullet lingers for 0.2 seconds, but firstFlag already blocks a second hit.
				Destroy(gameObject, 0.2f);
				return;
			}
			firstFlag = false;
			Destroy(gameObject);
			GameObject clone = (GameObject)Instantiate(Resources.Load("Explosion"), transform.position - transform.forward * 0.2f, transform.rotation);
			Destroy(clone, 2f);
		}
	}
}
