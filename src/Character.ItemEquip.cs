/*
 * Attaches a picked-up object to a body part of this character at a fixed local pose, chosen by
 * the object's exact name. itemEquipRightHand first detaches the character if it sits under that
 * object's hierarchy root and freezes any Rigidbody on the object. It then picks one of two pose
 * tables: one for model 2 or 3 and one for every other model value. Each table maps a name to a
 * parent (torso, head, right hand, or the character itself for "cart") plus a local position and
 * rotation, with a right-hand default for unlisted names. itemEquipTorso sends three names through
 * that same path and pins everything else at the torso origin.
 */
using UnityEngine;

namespace Yandere {
	public partial class Character : MonoBehaviour {

		/// <summary>
		/// Name matching is exact and case-sensitive, so "chair" and "Chair" each need their own
		/// branch, and a name like "knife" lands in the default pose. Every branch calls SetParent
		/// with world position kept, which makes the earlier world pose irrelevant once
		/// localPosition and localRotation are overwritten. Local scale is still recalculated to
		/// preserve world scale under the new parent.
		/// </summary>
		public void itemEquipRightHand(GameObject ob, GameObject rhand) {			
			// When the character's root is the object being equipped, the character is a
			// descendant of that object. The character is detached to the scene root first, before
			// the object is re-parented onto the character. isBus is cleared only when the
			// object's name also equals busName.
			if (transform.root.gameObject == ob) {
				transform.parent = null;
				if (isBus && ob.name == busName) isBus = false;
			}
			// A kinematic Rigidbody is not moved by the physics simulation, so the object keeps
			// the local pose set below instead of falling away from its parent.
			if (ob.GetComponent<Rigidbody>()) ob.GetComponent<Rigidbody>().isKinematic = true;			
			// rhand is reassigned here, so every hand-parented branch below attaches to
			// playerRightHand. "Anbumask" gets no branch of its own and falls through to the
			// default hand pose after the status name update.
			rhand = playerRightHand; if (ob.name == "Anbumask") UpdateStatusName();
			
			// Only models 2 and 3 use this table. Any other value, including 0 or a negative
			// number, takes the else table. "cart" is handled only there, so with model 2 or 3 a
			// cart gets the default right-hand pose.
			if (model == 2 || model == 3)
			{
				if (ob.name == "bag") 
				{
					ob.transform.SetParent(playerTorso.transform);
					ob.transform.localPosition = new Vector3(0.387f, -0.087f, -0.238f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(5.42f, -172.18f, -88.5f));
				}
				else if (ob.name == "Ski") 
				{
					ob.transform.SetParent(playerTorso.transform);
					ob.transform.localPosition = new Vector3(0.012f, 0.03f, -0.195f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-83.6f, -29.6f, 39.06f));
				}
				else if (ob.name == "shield") 
				{
					ob.transform.SetParent(playerTorso.transform);
					ob.transform.localPosition = new Vector3(-0.119f, 0.173f, 0.176f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-38.4f, -5.31f, -88.14f));
				}
				else if (ob.name == "Rock") 
				{
					// The rock goes on the head, not the hand. In this table it is offset sideways
					// by 0.94 along local x and turned 90 degrees about z.
					ob.transform.SetParent(playerHead.transform);
					ob.transform.localPosition = new Vector3(-0.94f, 0.28f, 0.19f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
				}
				else if (ob.name == "notepc") 
				{
					// Euler angles are applied Z, then X, then Y in Unity. The values in these
					// tables can be read modulo 360, so the -189.6 used for the knives equals
					// 170.4.
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.235f, 0.293f, 0.237f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-4.3f, 155.6f, -8.29f));
				}
				else if (ob.name == "Sword")
				{		
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.062f, -0.049f, -0.015f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-81.4f, -131, -74.2f));
				}
				else if (ob.name == "chair")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.226f, 0.652f, 0.113f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-179.8f, 165.5f, -5.175f));
				}
				else if (ob.name == "Chair")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.226f, 0.652f, 0.113f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-179.8f, 165.5f, -5.175f));
				}					
				else if (ob.name == "Knife")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.1224f, 0.1f, 0.013f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-26.2f, -189.6f, 76.6f));
				}					
				else if (ob.name == "Axe")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.197f, 0.240f, -0.040f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-6.7f, -200f, 75.29f));
				}					
				else if (ob.name == "Bat")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.155f, 0.393f, -0.030f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(77.15f, 93.2f, -197.1f));
				}
				else if (ob.name == "tacticKnife")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.091f, 0.106f, -0.06f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-26.2f, -189.6f, 76.6f));
				}
				else if (ob.name == "katana")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.0709f, -0.25f, -0.052f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-95.7f, 180f, 0f));
				}
				else if (ob.name == "UZI")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.0176f, 0.0177f, -0.0133f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(4.73f, -96f, -9.89f));
				}
				else if (ob.name == "Revolver")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.1036f, 0.0382f, -0.0071f);
					// 262.7, 141.4 and 227.7 are equivalent to -97.3, 141.4 and -132.3.
					ob.transform.localRotation = Quaternion.Euler(new Vector3(262.7f, 141.4f, 227.7f));
				}
				else if (ob.name == "Pistol")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.0513f, 0.0098f, -0.0184f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(6.12f, -82.9f, -13.06f));
				}
				else if (ob.name == "M4_Rifle")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.0354f, 0.0093f, -0.0236f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(22.2f, 289f, 6.926f));
					// In this table only the M4_Rifle branch writes localScale. It sets an
					// absolute 0.9 relative to the hand, replacing the scale that SetParent
					// computed.
					ob.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				}
				else if (ob.name == "Ak-47")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.183f, -0.02f, 0.022f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(22.2f, -71f, 6.926f));
				}
				else if (ob.name == "Shotgun")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.279f, -0.08f, 0.06f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(22.2f, -71f, 6.926f));
				}
				else if (ob.name == "Broom")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.094f, -0.0107f, -0.018f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-115, 125.9f, -156.2f));
				}
				else if (ob.name == "Neko01" || ob.name == "Neko02")
				{
					// Both Neko01 and Neko02 share one pose. It sits 0.675 below the hand's origin
					// along local y with no rotation.
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.0936f, -0.675f, -0.373f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}
				else if (ob.name == "Lighter")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.0806f, -0.093f, -0.09f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-24.8f, 161.9f, -9.45f));
				}
				else if (ob.name == "RocketLauncher")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.169f, -0.217f, 0.0326f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-15f, -257.5f, -4.98f));
				}
				else if (ob.name == "syringe")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.089f, 0.1135f, -0.02f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(4.73f, -29.5f, 6.7f));
				}
				else 
				{
					// The fallback for every name not listed above, including an empty name.
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(-0.0958f , 0.0068f, -0.0094f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}
			}
			else 
			{				
				if (ob.name == "cart") {
					// The grips are looked up by child name inside the cart before it is parented,
					// and they are stored in fields that outlive this call. If FindDeep finds no
					// such child, the fields get whatever it returns for that case.
					BikeRightGrip = FindDeep(ob,"RightGrip");
					BikeLeftGrip = FindDeep(ob,"LeftGrip");
					// Unlike every other branch, the cart is parented to the character's own
					// transform, not to a body part. It rides at a fixed offset of 0.75 along
					// local z and is turned -90 degrees about y.
					ob.transform.SetParent(transform);
					ob.transform.localPosition = new Vector3(-0.29f, 0.152f, 0.75f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, -90f, 2.4f));
				} 
				else if (ob.name == "bag") 
				{
					ob.transform.SetParent(playerTorso.transform);
					ob.transform.localPosition = new Vector3(0.274f, -0.21f, -0.1f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(26.9f, -87.6f, -5.36f));
				} 
				else if (ob.name == "Ski") 
				{
					ob.transform.SetParent(playerTorso.transform);
					ob.transform.localPosition = new Vector3(0.198f, 0.076f, -0.096f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-17.837f, 17.4f, -82.5f));
				}
				else if (ob.name == "shield") 
				{
					ob.transform.SetParent(playerTorso.transform);
					ob.transform.localPosition = new Vector3(-0.216f, 0.065f, 0.2f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, -39.5f, 0));
				}
				else if (ob.name == "Rock") 
				{
					ob.transform.SetParent(playerHead.transform);
					// Here the rock sits one unit straight up along the head's local y axis with
					// no rotation.
					ob.transform.localPosition = new Vector3(0.0f, 1, 0);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}
				else if (ob.name == "notepc") 
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.442f, 0.003f, 0.217f);
					// -456.829 about y is the same as -96.829, since -456.829 + 360 = -96.829.
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-43.558f, -456.829f, -37.477f));
				}				
				else if (ob.name == "Sword")
				{		
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.0724f, -0.0093f, -0.049f);
					// The sword keeps the hand's orientation except for a 191-degree roll about z,
					// which is the same as -169.
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 191f));
				}
				else if (ob.name == "chair")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.78f, 0.145f, -0.194f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-87.8f, 199.4f, -94.68f));
				}
				else if (ob.name == "Chair")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.78f, 0.145f, -0.194f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-87.8f, 199.4f, -94.68f));
				}				
				else if (ob.name == "Knife")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.1132f, 0.0036f, 0.105f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(75f, -26.763f, 49.873f));
				}				
				else if (ob.name == "Axe")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.095f, 0.009f, 0.315f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(52.637f, -64.62f, 24.749f));
				}				
				else if (ob.name == "Bat")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.152f, -0.033f, 0.284f);
					// 257.7 about z equals -102.3.
					ob.transform.localRotation = Quaternion.Euler(new Vector3(3.606f, 199.939f, 257.7f));
				}				
				else if (ob.name == "tacticKnife")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.0673f, -0.0996f, 0.0761f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(53.932f, -78.283f, -15.862f));
				}				
				else if (ob.name == "katana")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.036f, 0.008f, -0.252f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(5.171f, 6.75f, -14.138f));
				}
				else if (ob.name == "UZI")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.0283f, -0.0174f, 0.0198f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-12.449f, 93.23f, 83.08f));
				}
				else if (ob.name == "Revolver")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.1046f, -0.0042f, 0.0441f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0.133f, 2.19f, 194.79f));
				}
				else if (ob.name == "Pistol")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.0574f, -0.0114f, 0.0162f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-11.385f, 94.729f, 92.856f));
				}
				else if (ob.name == "M4_Rifle")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.0441f, -0.0292f, -0.0016f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-19.291f, 101f, 83.984f));
					// Same absolute scale override as the rifle branch in the other table. No
					// branch sets localScale back.
					ob.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				}
				else if (ob.name == "Ak-47")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.218f, 0.029f, -0.01f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-14.221f, 105.561f, 82.5f));
				}
				else if (ob.name == "Shotgun")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.304f, 0.031f, -0.041f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-12f, 101.6f, 83.7f));
				}
				else if (ob.name == "Broom")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.151f, -0.062f, -0.148f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, -29f, 0f));
				}
				else if (ob.name == "Neko01" || ob.name == "Neko02")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.101f, -0.6f, 0f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, -65f, 0f));
				}
				else if (ob.name == "Lighter")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.052f, -0.03f, -0.109f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(33f, -60f, -100f));
				}
				else if (ob.name == "RocketLauncher")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.1756f, 0.0233f, -0.1906f);
					// 285 about y equals -75.
					ob.transform.localRotation = Quaternion.Euler(new Vector3(9.98f, 285f, -86f));
				}
				else if (ob.name == "syringe")
				{
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.0686f, -0.014f, 0.0181f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(72.3f, 0f, -106.6f));
				}
				else 
				{
					// The fallback pose for this table, used for any name not matched above.
					ob.transform.SetParent(rhand.transform);
					ob.transform.localPosition = new Vector3(0.086f, -0.048f, 0.007f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}
			}
		}

		// 胴体(2つ目の持ち物): カバン・スキー・盾は右手と同じ位置、他は胴体に付ける
		public void itemEquipTorso(GameObject ob) {
			// These three names take the full right-hand path, including the root detach, the
			// kinematic switch and the model-specific torso pose. The return keeps the
			// torso-origin placement below from overwriting that pose.
			if (ob.name == "bag" || ob.name == "Ski" || ob.name == "shield") { itemEquipRightHand(ob, playerRightHand); return; }
			// Unlike the right-hand path, no root check is done here. Only the kinematic switch is
			// repeated, so that physics leaves the object at its torso pose.
			if (ob.GetComponent<Rigidbody>()) ob.GetComponent<Rigidbody>().isKinematic = true;
			if (ob.name == "Anbumask") UpdateStatusName();
			// The object lands exactly on the torso's origin with the torso's orientation. Any
			// visual offset must therefore come from the object's own child geometry.
			ob.transform.SetParent(playerTorso.transform);
			ob.transform.localPosition = Vector3.zero;
			ob.transform.localRotation = Quaternion.identity;
		}
	}
}
