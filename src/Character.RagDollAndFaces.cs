using System;
using UnityEngine;

namespace Yandere {
	public partial class Character : MonoBehaviour {
	
		/// <summary>
		/// The numbers are set by hand and do not follow the order of declaration. For example,
		/// toGameClub is 23 while gotoClassRoom is 11, and the special states start at 99. Any
		/// state kept as an int depends on these exact values, so a new member needs a number no
		/// other member uses, and existing numbers must not change.
		/// </summary>
		private enum CharacterState {
			freetime = 0,
			escape = 1,
			escape2 = 2,
			gotoAccident = 3,
			gotoCapture = 4,
			gotoLocker = 5,
			gotoLocker2 = 6,
			gotoGate = 7,
			gotoGate2 = 8,
			toTennisClub = 9,
			toSwimmingClub = 10,
			toGameClub = 23,
			toKarateClub = 25,
			toBaskeClub = 29,
			gotoClassRoom = 11,
			gotoSchool = 12,
			afterSchool = 13,
			finStudy = 14,
			finStudyAll = 15,
			allSchoolMeetings = 30,
			physicalMeasure = 31,
			gotoShop = 16,
			waitShop = 17,
			gotoShop2 = 26,
			waitShop2 = 27,
			cafe = 34,
			cafeMaid = 35,
			attack = 28,
			actToilet = 18,
			talking = 19,
			FollowMe = 20,
			Call = 21,
			zombie = 22,
			home = 24,
			home2 = 32,
			zombie2 = 36,
			sakura = 33,
			isDead = 100, isNoHumanoid = 101, ToiletEnd = 102,
			idle = 99
		}
		/// <summary>
		/// Pairs an integer state code with a target given three ways: a world position, a
		/// GameObject and an index. The state is a plain int rather than CharacterState, so any
		/// cast between the two relies on the enum's hand-set numbers.
		/// </summary>
		struct stateInfo {
			public int state ;
			public Vector3 goalPos ;
			public GameObject goal ;
			public int goalNo ;
		}
	
		/// <summary>
		/// Switches character no2 between its animated form (isKinematic true) and a physics
		/// ragdoll (false). The model-swap branches below handle non-player characters that have a
		/// mecanim model and return early. Every other character falls through to the bone-level
		/// code. That code picks one of three rigs by the name of its root bone and toggles the
		/// bones' rigidbodies and colliders to match.
		/// </summary>
		public void restoreRagDoll( int no2, bool isKinematic, bool isTrigger) {
			// ch2 comes from Main.CharacterObjects and comm2 from Main.Characters, both by index
			// no2, so the two arrays must refer to the same character at each index.
			GameObject ch2 = Main.CharacterObjects[no2] .gameObject ;
			Character comm2 = Main.Characters[no2] ;
			comm2.PhysicsBody.isKinematic = isKinematic ;
			GameObject newMecanim = null ;
			// The overlay images hidden here are this component's own fields, not comm2's. The
			// null checks let characters without an image pass.
			if ( isKinematic) {
				if (SmileImage) {
					SmileImage.enabled = false ;
				}
				if (NamidaImage) {
					NamidaImage.enabled = false ;
				}
				if (WarnImage) {
					WarnImage.enabled = false ;
				}
			}
			// The player and types 45, 47, 52 and 53 never get their model swapped. They go
			// straight to the bone-level handling after this block.
			if ( comm2.CharNo != playerNo &&
				comm2.type != 45 &&
				comm2.type != 47 &&
				comm2.type != 52 &&
				comm2.type != 53) {
				if ( comm2.type == (int)CType.isGirl3 &&
					comm2.mecanim != null) {	// zonbieOyaji
					// A swap happens only when the current model name is the opposite form of the
					// one requested. If the model is already in the requested form, or has another
					// name, the else below returns early. At that point only the body's
					// isKinematic from above has changed.
					if ( isKinematic == false &&
						comm2.mecanim.name == "ZomOyaji_noRag") {
						// Destroy is deferred until the end of the frame, so the old model still
						// exists while the replacement is being set up.
						Destroy( comm2.mecanim);
						// Instantiate with a parent treats the given position as world space. The
						// two localPosition and localRotation resets that follow are what put the
						// new model on this transform's origin.
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/ZomOyaji_rag"),
							Vector3.zero,
							Quaternion.identity,
							transform);
						// Stripping "(Clone)" keeps the instance name equal to the resource name.
						// Without this, the name tests on the next call would never match, and no
						// swap back could happen.
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						comm2.mecanim = newMecanim.gameObject ;
						// setupNPC gets false after switching to the rag model and true after
						// switching back to noRag, the same value as isKinematic.
						comm2.setupNPC( no2, false);
					}
					else if ( isKinematic == true &&
						comm2.mecanim.name == "ZomOyaji_rag") {
						Destroy( comm2.mecanim);
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/ZomOyaji_noRag"),
							Vector3.zero,
							Quaternion.identity,
							transform);
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						// The Animator reference is refreshed and enabled only on the way back to
						// the animated noRag model.
						comm2.anim = newMecanim.GetComponent<Animator>() ;
						comm2.anim.enabled = true ;
						comm2.mecanim = newMecanim.gameObject ;
						comm2.setupNPC( no2, true);
					}
					else return ;
					// When kinematic, the character's FixedJoint is disconnected. Otherwise it is
					// tied to the new rag model's Rigidbody. Both branches assume the character
					// carries a FixedJoint.
					if ( isKinematic) comm2.GetComponent<FixedJoint>().connectedBody = null ;
					else comm2.GetComponent<FixedJoint>().connectedBody =
							newMecanim.GetComponent<Rigidbody>() ;
					return ;
				}
				// This follows the same swap pattern as the isGirl3 branch, with the zgirl model
				// pair.
				if ( comm2.type == (int)CType.isGirl3B &&
					comm2.mecanim != null) {
					if ( isKinematic == false &&
						comm2.mecanim.name == "zgirl_noRag") {
						Destroy( comm2.mecanim);
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/zgirl_rag"),
							Vector3.zero,
							Quaternion.identity,
							transform);
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						comm2.mecanim = newMecanim.gameObject ;
						comm2.setupNPC( no2, false);
					}
					else if ( isKinematic == true &&
						comm2.mecanim.name == "zgirl_rag") {
						Destroy( comm2.mecanim);
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/zgirl_noRag"),
							Vector3.zero,
							Quaternion.identity,
							transform);
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						comm2.anim = newMecanim.GetComponent<Animator>() ;
						comm2.anim.enabled = true ;
						comm2.mecanim = newMecanim.gameObject ;
						comm2.setupNPC( no2, true);
					}
					else return ;
					if ( isKinematic) comm2.GetComponent<FixedJoint>().connectedBody = null ;
					else comm2.GetComponent<FixedJoint>().connectedBody =
							newMecanim.GetComponent<Rigidbody>() ;
					return ;
				}
				if ( comm2.type != 45 &&
					comm2.type != 47 &&
					comm2.mecanim != null) {
					// Two model pairs, f02_h and m01_h, are tested in turn. Any other model name
					// returns without changing anything else.
					if ( isKinematic == false &&
						comm2.mecanim.name == "f02_h_noRag") {
						Destroy( comm2.mecanim);
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/f02_h_rag"),
							Vector3.zero,
							Quaternion.identity,
							transform );
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						comm2.mecanim = newMecanim.gameObject ;
						comm2.setupNPC( no2, false);
					}
					else if ( isKinematic == true &&
						comm2.mecanim.name == "f02_h_rag") {
						Destroy( comm2.mecanim);
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/f02_h_noRag"),
							Vector3.zero,
							Quaternion.identity,
							transform );
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						comm2.anim = newMecanim.GetComponent<Animator>() ;
						comm2.anim.enabled = true ;
						comm2.mecanim = newMecanim.gameObject ;
						comm2.setupNPC( no2, true);
					}
					else if ( isKinematic == false &&
						comm2.mecanim.name == "m01_h_noRag") {
						Destroy( comm2.mecanim);
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/m01_h_rag"),
							Vector3.zero,
							Quaternion.identity,
							transform );
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						comm2.mecanim = newMecanim.gameObject ;
						comm2.setupNPC( no2, false);
					}
					else if ( isKinematic == true &&
						comm2.mecanim.name == "m01_h_rag") {
						Destroy( comm2.mecanim);
						newMecanim = (GameObject) Instantiate(
							Resources.Load( "Yandere/m01_h_noRag"),
							Vector3.zero,
							Quaternion.identity,
							transform );
						newMecanim.name = newMecanim.name.Replace( "(Clone)", string.Empty);
						newMecanim.transform.localPosition = Vector3.zero ;
						newMecanim.transform.localRotation = Quaternion.identity ;
						comm2.anim = newMecanim.GetComponent<Animator>() ;
						comm2.anim.enabled = true ;
						comm2.mecanim = newMecanim.gameObject ;
						comm2.setupNPC( no2, true);
					}
					else return ;
					if ( isKinematic) comm2.GetComponent<FixedJoint>().connectedBody = null ;
					else comm2.GetComponent<FixedJoint>().connectedBody =
							newMecanim.GetComponent<Rigidbody>() ;
					return ;
				}
			}
			// Only characters that took no swap branch reach this point. The Animator runs exactly
			// when the bones are kinematic.
			if ( comm2.anim) comm2.anim.enabled = isKinematic ;
			GameObject g ;
			// The rig is chosen by bone name. An isGirl3 character with a joint_HipMaster bone
			// goes to restoreRagDoll2. Model 2 or 3, or types 45, 47, 52 and 53, with an exact
			// Root_M bone go to restoreRagDoll3. All others use the Hips rig below.
			if ( comm2.type == (int)CType.isGirl3 ) {
				g = FindDeep( ch2, "joint_HipMaster");
				if ( g != null) {
					restoreRagDoll2( no2, isKinematic, isTrigger);
					return;
				}
			}
			if ( comm2.model == 2 ||
				comm2.model == 3 ||
				comm2.type == 45 ||
				comm2.type == 47 ||
				comm2.type == 52 ||
				comm2.type == 53) {
				g = FindDeep2( ch2, "Root_M");
				if ( g != null) {
					restoreRagDoll3( no2, isKinematic, isTrigger);
					return;
				}
			}
			// The fallback rig needs Hips and Spine each to carry a Rigidbody and a BoxCollider,
			// as setCollider adds them. A missing Hips bone is logged and skipped, but Spine is
			// not null-checked.
			g = FindDeep2( ch2, "Hips");
			if ( g == null) {
				Debug.Log( "not found Hips");
				return;
			}
			g.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			g.GetComponent<Rigidbody>().drag = ragDrag ;
			g.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			GameObject g2 = FindDeep2( ch2, "Spine");
			g2.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			g2.GetComponent<Rigidbody>().drag = ragDrag ;
			g2.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			// These limb calls search this component's own hierarchy, not ch2's. The left side and
			// legs match by substring, while the two right-arm bones use ResetSpring2 and need an
			// exact name.
			ResetSpring( "Head", isKinematic, isTrigger);
			ResetSpring( "LeftUpLeg", isKinematic, isTrigger);
			ResetSpring( "LeftLeg", isKinematic, isTrigger);
			ResetSpring( "LeftFoot", isKinematic, isTrigger);
			ResetSpring( "RightUpLeg", isKinematic, isTrigger);
			ResetSpring( "RightLeg", isKinematic, isTrigger);
			ResetSpring( "RightFoot", isKinematic, isTrigger);
			ResetSpring( "LeftArm", isKinematic, isTrigger);
			ResetSpring( "LeftForeArm", isKinematic, isTrigger);
			ResetSpring2( "RightArm", isKinematic, isTrigger);
			ResetSpring2( "RightForeArm", isKinematic, isTrigger);
		}
		/// <summary>
		/// Finds the first bone in this object's hierarchy whose name contains name and sets its
		/// drag, kinematic flag and trigger flag. If no bone matches, nothing changes. A matched
		/// bone must carry a Rigidbody.
		/// </summary>
		void ResetSpring( string name , bool isKinematic, bool isTrigger) {
			GameObject g = FindDeep( this.gameObject,   name);
			if ( g == null) return ;
			g.GetComponent( typeof( Rigidbody));
			g.GetComponent<Rigidbody>().drag = ragDrag ;
			g.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			// Colliders are optional: only those present are changed. A bone with both a capsule
			// and a sphere collider gets both set.
			if ( g.GetComponent<CapsuleCollider>()) {
				g.GetComponent<CapsuleCollider>().isTrigger = isTrigger ;
			}
			if ( g.GetComponent<SphereCollider>()) {
				g.GetComponent<SphereCollider>().isTrigger = isTrigger ;
			}
		}
		/// <summary>
		/// Works like ResetSpring, except the bone name must match exactly.
		/// </summary>
		void ResetSpring2( string name , bool isKinematic, bool isTrigger) {
			GameObject g = FindDeep2( this.gameObject ,   name);
			if ( g == null) return ;
			g.GetComponent( typeof( Rigidbody));
			g.GetComponent<Rigidbody>().drag = ragDrag ;
			g.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			if ( g.GetComponent<CapsuleCollider>()) {
				g.GetComponent<CapsuleCollider>().isTrigger = isTrigger ;
			}
			if ( g.GetComponent<SphereCollider>()) {
				g.GetComponent<SphereCollider>().isTrigger = isTrigger ;
			}
		}
		/// <summary>
		/// This overload searches under pa instead of this object. It skips a matched bone that has
		/// no Rigidbody instead of touching it.
		/// </summary>
		void ResetSpring( string name ,  GameObject pa, bool isKinematic, bool isTrigger) {
			GameObject g = FindDeep( pa,   name);
			if ( g == null) return ;
			if ( g.GetComponent<Rigidbody>() == null) return ;
			g.GetComponent<Rigidbody>().drag = ragDrag ;
			g.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			if ( g.GetComponent<CapsuleCollider>()) {
				g.GetComponent<CapsuleCollider>().isTrigger = isTrigger ;
			}
			if ( g.GetComponent<SphereCollider>()) {
				g.GetComponent<SphereCollider>().isTrigger = isTrigger ;
			}
		}
		/// <summary>
		/// Handles the rig whose bones are named joint_*. The root body, hip and torso are set
		/// directly, then each limb. Every parent lookup chains .GetComponent on the FindDeep
		/// result, so all the named parent joints must exist in ch2. ResetSpring2 itself tolerates
		/// a missing target bone.
		/// </summary>
		void restoreRagDoll2( int no2, bool isKinematic, bool isTrigger) {
			GameObject ch2 = Main.CharacterObjects[no2] .gameObject ;
			ch2.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			GameObject g = FindDeep( ch2, "joint_HipMaster");
			g.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			g.GetComponent<Rigidbody>().drag = ragDrag ;
			g.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			GameObject g2 = FindDeep( ch2, "joint_Torso");
			g2.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			g2.GetComponent<Rigidbody>().drag = ragDrag ;
			g2.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			ResetSpring2( "joint_Head", FindDeep( ch2, "joint_Torso").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_LeftHip", FindDeep( ch2, "joint_HipMaster").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_LeftKnee", FindDeep( ch2, "joint_LeftHip").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_LeftFoot", FindDeep( ch2, "joint_LeftKnee").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_RightHip", FindDeep( ch2, "joint_HipMaster").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_RightKnee", FindDeep( ch2, "joint_RightHip").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_RightFoot", FindDeep( ch2, "joint_RightKnee").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_LeftArm", FindDeep( ch2, "joint_Torso").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_LeftElbow", FindDeep( ch2, "joint_LeftArm").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_RightArm", FindDeep( ch2, "joint_Torso").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "joint_RightElbow", FindDeep( ch2, "joint_RightArm").GetComponent<Rigidbody>(), isKinematic, isTrigger);
		}
		/// <summary>
		/// Despite the exact-match naming of the other ResetSpring2, this overload finds its bone
		/// by substring through FindDeep in this object's hierarchy. The found bone must have a
		/// Rigidbody.
		/// </summary>
		void ResetSpring2( string name , Rigidbody parent , bool isKinematic, bool isTrigger) {
			GameObject g = FindDeep( this.gameObject ,   name);
			if ( g == null) return ;
			g.GetComponent<Rigidbody>().drag = ragDrag ;
			g.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			if ( g.GetComponent<CapsuleCollider>()) {
				g.GetComponent<CapsuleCollider>().isTrigger = isTrigger ;
			}
			if ( g.GetComponent<SphereCollider>()) {
				g.GetComponent<SphereCollider>().isTrigger = isTrigger ;
			}
		}
		/// <summary>
		/// Handles the rig rooted at Root_M, using exact-name lookups throughout. Root_M, Spine1_M
		/// and Chest_M must all exist in ch2, or the chained GetComponent calls fail.
		/// </summary>
		void restoreRagDoll3( int no2, bool isKinematic, bool isTrigger) {
			GameObject ch2 = Main.CharacterObjects[no2] .gameObject ;
			ch2.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			GameObject g = FindDeep2( ch2, "Root_M");
			g.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			g.GetComponent<Rigidbody>().drag = ragDrag ;
			g.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			GameObject g2 = FindDeep2( ch2, "Spine1_M");
			g2.GetComponent<Rigidbody>().isKinematic = isKinematic ;
			g2.GetComponent<Rigidbody>().drag = ragDrag ;
			g2.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			ResetSpring2( "Head_M", FindDeep2( ch2, "Chest_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Hip_L", FindDeep2( ch2, "Root_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Knee_L", FindDeep2( ch2, "Root_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Hip_R", FindDeep2( ch2, "Root_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Knee_R", FindDeep2( ch2, "Root_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Shoulder_L", FindDeep2( ch2, "Chest_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Elbow_L", FindDeep2( ch2, "Chest_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Shoulder_R", FindDeep2( ch2, "Chest_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
			ResetSpring2( "Elbow_R", FindDeep2( ch2, "Chest_M").GetComponent<Rigidbody>(), isKinematic, isTrigger);
		}
		/// <summary>
		/// Builds the colliders for the Hips rig on this object. Each call adds new components, so
		/// a second call leaves two colliders per bone, and GetComponent then configures only the
		/// first one. FindDeep matches substrings with parents first, so "Spine" returns the
		/// highest bone whose name contains it.
		/// </summary>
		void setCollider( bool isTrigger) {
			GameObject go = this.gameObject;
			GameObject g = FindDeep( go, "Hips");
			g.AddComponent( typeof( BoxCollider));
			g.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			// Both boxes are 0.18 by 0.2 by 0.2 in local units. The Hips box is shifted 0.096 down
			// and the Spine box 0.1 up, both 0.016 back.
			g.GetComponent<BoxCollider>().size = new Vector3( 0.18f, 0.2f, 0.2f);
			g.GetComponent<BoxCollider>().center = new Vector3( 0, -0.096f, -0.016f);
			GameObject g2 = FindDeep( go, "Spine");
			g2.AddComponent( typeof( BoxCollider));
			g2.GetComponent<BoxCollider>().isTrigger = isTrigger ;
			g2.GetComponent<BoxCollider>().size = new Vector3( 0.18f, 0.2f, 0.2f);
			g2.GetComponent<BoxCollider>().center = new Vector3( 0, 0.1f, -0.016f);
			setPartsCollider( "Head", FindDeep( go, "Spine").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "LeftUpLeg", FindDeep( go, "Hips").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "LeftLeg", FindDeep( go, "LeftUpLeg").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "LeftFoot", FindDeep( go, "LeftLeg").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "RightUpLeg", FindDeep( go, "Hips").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "RightLeg", FindDeep( go, "RightUpLeg").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "RightFoot", FindDeep( go, "RightLeg").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "LeftArm", FindDeep( go, "Spine").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "LeftForeArm", FindDeep( go, "LeftArm").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "RightArm", FindDeep( go, "Spine").GetComponent<Rigidbody>(), isTrigger);
			setPartsCollider( "RightForeArm", FindDeep( go, "RightArm").GetComponent<Rigidbody>(), isTrigger);
		}
		/// <summary>
		/// Head gets a sphere of radius 0.1 raised 0.1. Every other part first gets an X-axis
		/// capsule (direction 0) of height 0.2 and radius 0.1, which the branches below then
		/// adjust. For example, "LeftForeArm" does not contain "LeftArm", so it skips the first
		/// branch and gets height 0.3 and radius 0.07, still along X.
		/// </summary>
		void setPartsCollider( string name, Rigidbody parent, bool isTrigger) {
			GameObject g = FindDeep( this.gameObject, name);
			if ( name.IndexOf( "Head") >= 0) {
				g.AddComponent( typeof( SphereCollider));
				g.GetComponent<SphereCollider>().center = new Vector3( 0, 0.1f, 0);
				g.GetComponent<SphereCollider>().radius = 0.1f;
				g.GetComponent<SphereCollider>().isTrigger = isTrigger;
			}
			else {
				g.AddComponent( typeof( CapsuleCollider));
				g.GetComponent<CapsuleCollider>().direction = 0;
				g.GetComponent<CapsuleCollider>().height = 0.2f;
				g.GetComponent<CapsuleCollider>().radius = 0.1f;
				g.GetComponent<CapsuleCollider>().isTrigger = isTrigger;
			}
			// No later test matches "Head", so the capsule lookups below never run on the head,
			// which has only a sphere.
			if ( name.IndexOf( "RightArm") >= 0 ||
				name.IndexOf( "LeftArm") >= 0) {
				g.GetComponent<CapsuleCollider>().height = 0.2f;
				g.GetComponent<CapsuleCollider>().radius = 0.06f;
			}
			else if ( name.IndexOf( "ForeArm") >= 0) {
				g.GetComponent<CapsuleCollider>().height = 0.3f;
				g.GetComponent<CapsuleCollider>().radius = 0.07f;
			}
			else if ( name.IndexOf( "UpLeg") >= 0) {
				g.GetComponent<CapsuleCollider>().direction = 1;
				// The center at -0.159 is half the 0.318 height, so the upper-leg capsule runs
				// from the bone origin straight down along Y.
				g.GetComponent<CapsuleCollider>().center = new Vector3( 0, -0.159f, 0);
				g.GetComponent<CapsuleCollider>().height = 0.318f;
				g.GetComponent<CapsuleCollider>().radius = 0.095f;
			}
			else if ( name.IndexOf( "RightLeg") >= 0 ||
				name.IndexOf( "LeftLeg") >= 0) {
				g.GetComponent<CapsuleCollider>().direction = 1;
				g.GetComponent<CapsuleCollider>().center = new Vector3( 0, -0.1f, 0);
				g.GetComponent<CapsuleCollider>().height = 0.4f;
				g.GetComponent<CapsuleCollider>().radius = 0.08f;
			}
			else if ( name.IndexOf( "RightFoot") >= 0 ||
				name.IndexOf( "LeftFoot") >= 0) {
				// Direction 2 lays the foot capsule along Z, shifted 0.04 down and 0.03 forward.
				g.GetComponent<CapsuleCollider>().direction = 2;
				g.GetComponent<CapsuleCollider>().height = 0.3f;
				g.GetComponent<CapsuleCollider>().radius = 0.04f;
				g.GetComponent<CapsuleCollider>().center = new Vector3( 0, -0.04f, 0.03f);
			}
		}
		/// <summary>
		/// Walks self and its active descendants in GetComponentsInChildren order, with parents
		/// before children. It returns the first object whose name contains name, or null if none
		/// does.
		/// </summary>
		GameObject FindDeep( GameObject self, string name) {
			Transform[] all = self.GetComponentsInChildren<Transform>();
			foreach ( Transform a in all) {
				if ( a.name.IndexOf( name) >= 0) {
					return a.gameObject ;
				}
			}
			return null ;
		}
		/// <summary>
		/// Uses the same walk as FindDeep but needs an exact, case-sensitive name, so "Spine"
		/// cannot match a bone like "Spine1_M".
		/// </summary>
		GameObject FindDeep2( GameObject self, string name) {
			Transform[] all = self.GetComponentsInChildren<Transform>();
			foreach ( Transform a in all) {
				if ( a.name == name) {
					return a.gameObject ;
				}
			}
			return null ;
		}
		void updateEmotionFace() {
		}
		/// <summary>
		/// The four setters below only record a code in emotionFace: 0 is normal, 1 angry, 2 scared
		/// and 3 dead.
		/// </summary>
		void DeadFace() {
			emotionFace = 3 ;
		}
		void AngryFace() {
			emotionFace = 1 ;
		}
		void ScaredFace() {
			emotionFace = 2 ;
		}
		void NormalFace() {
			emotionFace = 0 ;
		}
		void NormalFace0() {
		}
		void AngryFace0() {
		}
		void ScaredFace0() {
		}
		void DeadFace0() {
		}
		void JoyFace( int no2) {
		}
		void SadFace( int no2) {
		}
		/// <summary>
		/// Looks only at direct children of parent, not deeper. It toggles the first child whose
		/// name matches exactly, then stops. If no child matches, nothing changes.
		/// </summary>
		void SetActive(GameObject parent, string name,bool active) {
			foreach(Transform child in parent.transform) {
				if ( child.name == name) {
					child.gameObject.SetActive(active);
					return;
				}
			}
		}
		/// <summary>
		/// The volume is set from main.Environment.vol2 even when nothing plays. The clip is heard
		/// only while distCamera is under 20, otherwise the call is silently skipped. PlayOneShot
		/// overlaps any current clip without replacing it.
		/// </summary>
		public void playSound( AudioClip au) {
			audioSource.volume = main.Environment.vol2 ;
			if ( distCamera < 20) {
				audioSource.PlayOneShot( au) ;
			}
		}
		/// <summary>
		/// Unlike playSound, this has no distance check, and it replaces the current clip and
		/// restarts it. The loop flag stays true afterward, so a later Play of this source will
		/// also loop.
		/// </summary>
		public void playSoundLoop( AudioClip au) {
			audioSource.volume = main.Environment.vol2 ;
			audioSource.loop = true;
			audioSource.clip = au;
			audioSource.Play();
		}
		public void stopSound() {
			audioSource.Stop();
		}
		/// <summary>
		/// Writes the given number after a fixed message to the Unity console and does nothing
		/// else.
		/// </summary>
		void bug( int a) {
			Debug.Log( "Bug exist " + a) ;
		}
		/// <summary>
		/// Matches the object's name exactly against foods. Index 13 is never accepted: a name
		/// equal only to foods[13] fails both tests on i and returns false. It returns true only if
		/// the same name also appears at another index.
		/// </summary>
		bool isFoods(GameObject ob) {
			for ( int i = 0; i < foods.Length; i++) {
				if ( ob.name == foods[ i] ) {
					if ( i <= 12 ||
						i >= 14) {
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Accepts three fixed, case-sensitive names, separate from the foods array.
		/// </summary>
		bool isDrink( GameObject ob) {
			if ( ob.name == "Cola") return true;
			if ( ob.name == "water_bottle") return true;
			if ( ob.name == "Milk") return true;
			return false;
		}
	}
}
