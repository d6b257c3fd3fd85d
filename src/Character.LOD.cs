/*
 * Switches rendering and animation detail for non-player characters by camera distance, and builds
 * their name label. LOD reads distCamera, isDead, isRendere, inPool, type and sex, then turns the
 * animator, skinned mesh, line renderer, Baloon object, hair, myMegane and armBand on or off. Some
 * branches store a tier in useLOD (1 near, 2 mid, 3 far), and the mesh and material swaps compare
 * against it so they run only when the tier changes. The branches are tested in order, and most
 * matching ones return, so a character is handled by the first category that fits.
 * UpdateStatusName picks a label from language, type and held item, and writes it to StatusText
 * and StatusTextOutline.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Each toggle first checks the current state and writes only when it differs, so repeated
		/// calls leave components alone once they are already in the wanted state.
		/// </summary>
		void LOD ()
		{
			// The player and types 45, 47, 52 and 53 are never touched here, so their components
			// keep whatever state other code gave them.
			if (CharNo == playerNo)
				return;	
			if (type == 45)
				return;
			if (type == 47)
				return;	
			if (type == 52)
				return;		
			if (type == 53)
				return;	

			// Uses two tiers only: no useLOD 3 is set here, so a far live character is still
			// animated and drawn.
			if (sex == 1 && type == 0) {
				// A dead character loses its animator and line renderer at any distance. The mesh
				// hides at 40 or more, or beyond 15 when isRendere is false: at distance 20 it is
				// hidden if isRendere is false and shown if it is true.
				if (isDead) {
					if (anim && anim.enabled) {
						anim.enabled = false;
					}
					if (lineRenderer && lineRenderer.enabled) {
						lineRenderer.enabled = false;
					}
					if (distCamera >= 40.0f || (!isRendere && distCamera > 15.0f)) {
						if (skinRender.enabled) {
							skinRender.enabled = false;
						}
						if (myMegane && myMegane.enabled) {
							myMegane.enabled = false;
						}
						if (armBand && armBand.enabled) {
							armBand.enabled = false;
						}
					} else {
						if (!skinRender.enabled) {
							skinRender.enabled = true;
						}
						if (myMegane && !myMegane.enabled) {
							myMegane.enabled = true;
						}
						if (Baloon && !Baloon.active) {
							Baloon.SetActive (true);
						}
						if (isArmBand)
							if (armBand && !armBand.enabled) {
								armBand.enabled = true;
							}
					}
					return;
				}
				// inPool forces the near tier at any distance. At distance 30 with inPool true,
				// the line renderer and Baloon stay on and useLOD becomes 1.
				if (distCamera >= 15.0f && !inPool) {
					if (Baloon && Baloon.active) {
						Baloon.SetActive (false);
					}
					if (lineRenderer && lineRenderer.enabled) {
						lineRenderer.enabled = false;
					}
					if (anim && !anim.enabled) {
						anim.enabled = true;
					}
					if (!skinRender.enabled) {
						skinRender.enabled = true;
					}
					// armBand comes back on only when isArmBand is set, but other branches turn it
					// off without that check, so a character without the flag never shows it.
					if (isArmBand)
						if (armBand && !armBand.enabled) {
							armBand.enabled = true;
						}
					if (myMegane && !myMegane.enabled) {
						myMegane.enabled = true;
					}
					useLOD = 2;
				} else {
					if (lineRenderer && !lineRenderer.enabled) {
						lineRenderer.enabled = true;
					}
					if (!anim.enabled) {
						anim.enabled = true;
					}
					if (!skinRender.enabled) {
						skinRender.enabled = true;
					}
					if (Baloon && !Baloon.active) {
						Baloon.SetActive (true);
					}
					if (isArmBand)
						if (armBand && !armBand.enabled) {
							armBand.enabled = true;
						}
					if (myMegane && !myMegane.enabled) {
						myMegane.enabled = true;
					}
					useLOD = 1;
				}
			} else if (sex == 1 && type == 51) {
				if (isDead) {
					if (anim && anim.enabled) {
						anim.enabled = false;
					}
					if (lineRenderer && lineRenderer.enabled) {
						lineRenderer.enabled = false;
					}
					if (distCamera >= 40.0f || (!isRendere && distCamera > 15.0f)) {
						if (skinRender.enabled) {
							skinRender.enabled = false;
						}
						if (myMegane && myMegane.enabled) {
							myMegane.enabled = false;
						}
						if (armBand && armBand.enabled) {
							armBand.enabled = false;
						}
					} else {
						if (!skinRender.enabled) {
							skinRender.enabled = true;
						}
						if (myMegane && !myMegane.enabled) {
							myMegane.enabled = true;
						}
						if (Baloon && !Baloon.active) {
							Baloon.SetActive (true);
						}
						if (isArmBand)
							if (armBand && !armBand.enabled) {
								armBand.enabled = true;
							}
					}
					return;
				}
				// Hides every optional part and stops the animator, so at this range the character
				// costs neither animation nor drawing.
				if (distCamera >= 50.0f) {
					if (Baloon && Baloon.active) {
						Baloon.SetActive (false);
					}
					if (lineRenderer && lineRenderer.enabled) {
						lineRenderer.enabled = false;
					}
					if (anim && anim.enabled) {
						anim.enabled = false;
					}
					if (skinRender.enabled) {
						skinRender.enabled = false;
					}
					if (myMegane && myMegane.enabled) {
						myMegane.enabled = false;
					}
					if (armBand && armBand.enabled) {
						armBand.enabled = false;
					}
					useLOD = 3;
				} else if (distCamera >= 15.0f && !inPool) {
					if (Baloon && Baloon.active) {
						Baloon.SetActive (false);
					}
					if (lineRenderer && lineRenderer.enabled) {
						lineRenderer.enabled = false;
					}
					if (anim && !anim.enabled) {
						anim.enabled = true;
					}
					if (!skinRender.enabled) {
						skinRender.enabled = true;
					}
					if (isArmBand)
						if (armBand && !armBand.enabled) {
							armBand.enabled = true;
						}
					if (myMegane && !myMegane.enabled) {
						myMegane.enabled = true;
					}
					useLOD = 2;
				} else {
					if (lineRenderer && !lineRenderer.enabled) {
						lineRenderer.enabled = true;
					}
					if (!anim.enabled) {
						anim.enabled = true;
					}

					if (!skinRender.enabled) {
						skinRender.enabled = true;
					}
					if (Baloon && !Baloon.active) {
						Baloon.SetActive (true);
					}
					if (isArmBand)
						if (armBand && !armBand.enabled) {
							armBand.enabled = true;
						}
					if (myMegane && !myMegane.enabled) {
						myMegane.enabled = true;
					}
					useLOD = 1;
				}
			} else if (isRagDoll || (type != (int)CType.isGirl3 && isDead)) {
				if (lineRenderer && lineRenderer.enabled) {
					lineRenderer.enabled = false;
				}
				if (anim && anim.enabled) {
					anim.enabled = false;
				}
				// Example: at distance 16 with isRendere false, the body, hair and myMegane hide.
				// At distance 16 with isRendere true, they stay visible until 50.
				if (distCamera >= 50.0f || (!isRendere && distCamera > 15.0f)) {
					if (skinRender.enabled) {
						skinRender.enabled = false;
					}
					if (myHair && myHair.enabled) {
						myHair.enabled = false;
					}
					if (myHair2 && myHair2.enabled) {
						myHair2.enabled = false;
					}
					if (myMegane && myMegane.enabled) {
						myMegane.enabled = false;
					}
				} else {
					if (!skinRender.enabled) {
						skinRender.enabled = true;
					}
					if (myHair && !myHair.enabled) {
						myHair.enabled = true;
					}
					if (myHair2 && !myHair2.enabled) {
						myHair2.enabled = true;
					}
					if (myMegane && !myMegane.enabled) {
						myMegane.enabled = true;
					}
					if (Baloon && !Baloon.active) {
						Baloon.SetActive (true);
					}
				}
				return;
			}
			//ゾンビ
			else if (type == (int)CType.isGirl3 && !isDead) {
				if (anim && !anim.enabled) {
					anim.enabled = true;
				}
				if (!skinRender.enabled) {
					skinRender.enabled = true;
				}
				return;	
			} else if (type == (int)CType.isGirl3 && isDead) {
				if (anim && anim.enabled) {
					anim.enabled = false;
				}
				if (distCamera >= 30.0f || (!isRendere && distCamera > 15.0f)) { 
					if (skinRender.enabled) {
						skinRender.enabled = false;
					}
				} else {
					if (!skinRender.enabled) {
						skinRender.enabled = true;
					}
				}
				return;	
			} 
				
			// These types use cutoffs of 60 and 10 and never write useLOD. Without myHair or
			// myHair2 they skip this block and fall through to the checks below.
			if (isTeacher (type) || type == 40 || type == 41) {
				if (myHair || myHair2) {
					if (!isDead) {
						if (distCamera >= 60.0f) {
							if (lineRenderer && lineRenderer.enabled) {
								lineRenderer.enabled = false;
							}
							if (anim && anim.enabled) {
								anim.enabled = false;
							}
							if (skinRender.enabled) {
								skinRender.enabled = false;
							}
							if (Baloon && Baloon.active) {
								Baloon.SetActive (false);
							}
							if (myHair && myHair.enabled) {
								myHair.enabled = false;
							}
							if (myHair2 && myHair2.enabled) {
								myHair2.enabled = false;
							}
							if (myMegane && myMegane.enabled) {
								myMegane.enabled = false;
							}
							// Beyond 10, skinning drops to one bone per vertex. Within 10 it uses
							// two bones per vertex, trading accuracy for cost by distance.
							if (skinRender) {
								if (skinRender.quality != SkinQuality.Bone1) {
									skinRender.quality = SkinQuality.Bone1;
								}
							}
						} else if (distCamera >= 10.0f) {
							if (lineRenderer && lineRenderer.enabled) {
								lineRenderer.enabled = false;
							}
							if (!anim.enabled) {
								anim.enabled = true;
							}
							if (!skinRender.enabled) {
								skinRender.enabled = true;
							}
							// In the mid band the Baloon is hidden even though the character is
							// still animated and drawn.
							if (Baloon && Baloon.active) {
								Baloon.SetActive (false);
							}
							if (myHair && !myHair.enabled) {
								myHair.enabled = true;
							}
							if (myHair2 && !myHair2.enabled) {
								myHair2.enabled = true;
							}
							if (myMegane && !myMegane.enabled) {
								myMegane.enabled = true;
							}
							if (skinRender) {
								if (skinRender.quality != SkinQuality.Bone1) {
									skinRender.quality = SkinQuality.Bone1;
								}
							}
						} else {
							
							if (lineRenderer && !isDead && !lineRenderer.enabled) {
								lineRenderer.enabled = true;
							}
							if (!anim.enabled) {
								anim.enabled = true;
							}
							if (!skinRender.enabled) {
								skinRender.enabled = true;
							}
							if (myHair && !myHair.enabled) {
								myHair.enabled = true;
							}
							if (myHair2 && !myHair2.enabled) {
								myHair2.enabled = true;
							}
							if (myMegane && !myMegane.enabled) {
								myMegane.enabled = true;
							}
							if (Baloon && !Baloon.active) {
								Baloon.SetActive (true);
							}
							if (skinRender) {
								if (skinRender.quality != SkinQuality.Bone2) {
									skinRender.quality = SkinQuality.Bone2;
								}
							}
						}
						return;	
					} 
				}
			}
			// A live sex 0 character of type 51 with hair gets three tiers: 50 or more hides
			// everything (useLOD 3), and 10 or more out of the pool is mid (useLOD 2). Anything
			// else is near.
			if (myHair || myHair2) {
				if (type == 51 && !isDead && sex == 0) {
					if (distCamera >= 50.0f) {
						if (lineRenderer && lineRenderer.enabled) {
							lineRenderer.enabled = false;
						}
						if (anim && anim.enabled) {
							anim.enabled = false;
						}
						if (skinRender.enabled) {
							skinRender.enabled = false;
						}
						if (Baloon && Baloon.active) {
							Baloon.SetActive (false);
						}
						if (myHair && myHair.enabled) {
							myHair.enabled = false;
						}
						if (myHair2 && myHair2.enabled) {
							myHair2.enabled = false;
						}
						if (myMegane && myMegane.enabled) {
							myMegane.enabled = false;
						}
						if (armBand && armBand.enabled) {
							armBand.enabled = false;
						}
						useLOD = 3;
					} else if (distCamera >= 10.0f && !inPool) {
						if (Baloon && Baloon.active) {
							Baloon.SetActive (false);
						}
						if (lineRenderer && lineRenderer.enabled) {
							lineRenderer.enabled = false;
						}
						if (myHair && !myHair.enabled) {
							myHair.enabled = true;
						}
						if (myHair2 && !myHair2.enabled) {
							myHair2.enabled = true;
						}
						if (myMegane && !myMegane.enabled) {
							myMegane.enabled = true;
						}
						if (isArmBand)
							if (armBand && !armBand.enabled) {
								armBand.enabled = true;
							}
						if (anim && !anim.enabled) {
							anim.enabled = true;
						}
						if (!skinRender.enabled) {
							skinRender.enabled = true;
						}
						// Only cosNo 1, 8 to 10, or 13 and above swap meshes. cosNo 9 gets the low
						// mesh, while cosNo 5 keeps its mesh and only has parts toggled.
						if ((cosNo >= 8 && cosNo <= 10) || cosNo >= 13 || cosNo == 1) {
							// The useLOD guard makes the swap run once, on entering the mid tier,
							// instead of on every call.
							if (useLOD != 2) {
								skinRender.sharedMesh = main.LODMESH_L;
								// The sharedMaterials getter hands back an array copy, so the
								// edited copy must be assigned back, as done below, to take
								// effect.
								Material[] materialData = skinRender.sharedMaterials;
								// The low mesh puts the face material in slot 0 and the costume in
								// slot 1, the reverse of the near-tier order below.
								materialData [0] = main.LODFaceMat;

								// At Low quality every qualifying costume shares
								// costuneMaterials[13] instead of its own entry.
								if (main.Environment.quality == QualityLevel.Low) {
									materialData [1] = main.costuneMaterials [13];
								} else {
									materialData [1] = main.costuneMaterials [cosNo];
								}
								skinRender.quality = SkinQuality.Bone1;
								skinRender.sharedMaterials = materialData;
							}
						}
						useLOD = 2;
					} else {
						if ((cosNo >= 8 && cosNo <= 10) || cosNo >= 13 || cosNo == 1) {
							if (useLOD != 1) {
								// The full mesh, costume and eye-colour face material are restored
								// only outside the pool. useLOD is still set to 1 below either
								// way.
								if (!inPool) {
									skinRender.sharedMesh = main.humanoidMeshes [1];
									Material[] materialData = skinRender.sharedMaterials;
									materialData [0] = main.costuneMaterials [cosNo];
									materialData [1] = main.faceMaterials [eyeColor];
									skinRender.quality = SkinQuality.Bone2;
									skinRender.sharedMaterials = materialData;
								}
							}
						}
						
						if (lineRenderer && !lineRenderer.enabled) {
							lineRenderer.enabled = true;
						}
						if (!anim.enabled) {
							anim.enabled = true;
						}
						if (!skinRender.enabled) {
							skinRender.enabled = true;
						}
						if (myHair && !myHair.enabled) {
							myHair.enabled = true;
						}
						if (myHair2 && !myHair2.enabled) {
							myHair2.enabled = true;
						}
						if (myMegane && !myMegane.enabled) {
							myMegane.enabled = true;
						}
						if (isArmBand)
							if (armBand && !armBand.enabled) {
								armBand.enabled = true;
							}
						if (Baloon && !Baloon.active) {
							Baloon.SetActive (true);
						}
						useLOD = 1;
					}
					return;
				}
			}
			
			//men
			if (myHair || myHair2) {
				// Handles live type 0 characters with hair that are not sex 1, because sex 1 type
				// 0 returned earlier. The tiers, cutoffs and mesh swaps match the type 51 block
				// above.
				if (type == 0 && !isDead) {
					if (distCamera >= 50.0f) {
						if (lineRenderer && lineRenderer.enabled) {
							lineRenderer.enabled = false;
						}
						if (anim && anim.enabled) {
							anim.enabled = false;
						}
						if (skinRender.enabled) {
							skinRender.enabled = false;
						}
						if (Baloon && Baloon.active) {
							Baloon.SetActive (false);
						}
						if (myHair && myHair.enabled) {
							myHair.enabled = false;
						}
						if (myHair2 && myHair2.enabled) {
							myHair2.enabled = false;
						}
						if (myMegane && myMegane.enabled) {
							myMegane.enabled = false;
						}
						if (armBand && armBand.enabled) {
							armBand.enabled = false;
						}
						useLOD = 3;
					} else if (distCamera >= 10.0f && !inPool) {
						if (Baloon && Baloon.active) {
							Baloon.SetActive (false);
						}
						if (myMegane && !myMegane.enabled) {
							myMegane.enabled = true;
						}
						if (isArmBand)
							if (armBand && !armBand.enabled) {
								armBand.enabled = true;
							}
						if (lineRenderer && lineRenderer.enabled) {
							lineRenderer.enabled = false;
						}
						if (anim && !anim.enabled) {
							anim.enabled = true;
						}
						if (!skinRender.enabled) {
							skinRender.enabled = true;
						}
						if (myHair && !myHair.enabled) {
							myHair.enabled = true;
						}
						if (myHair2 && !myHair2.enabled) {
							myHair2.enabled = true;
						}
						// Same costume test and single-swap guard as the type 51 block. The low
						// mesh and face material go in only on a change into tier 2.
						if ((cosNo >= 8 && cosNo <= 10) || cosNo >= 13 || cosNo == 1) {
							if (useLOD != 2) {
								skinRender.sharedMesh = main.LODMESH_L;
								Material[] materialData = skinRender.sharedMaterials;
								materialData [0] = main.LODFaceMat;
								if (main.Environment.quality == QualityLevel.Low) {
									materialData [1] = main.costuneMaterials [13];
								} else {
									materialData [1] = main.costuneMaterials [cosNo];
								}
								skinRender.quality = SkinQuality.Bone1;
								skinRender.sharedMaterials = materialData;
							}
						}
						useLOD = 2;
					} else {
						
						// The near tier puts back humanoidMeshes[1] with costume in slot 0 and
						// face in slot 1, and only when out of the pool.
						if ((cosNo >= 8 && cosNo <= 10) || cosNo >= 13 || cosNo == 1) {
							if (useLOD != 1) {
								if (!inPool) {
									skinRender.sharedMesh = main.humanoidMeshes [1];
									Material[] materialData = skinRender.sharedMaterials;
									materialData [0] = main.costuneMaterials [cosNo];
									materialData [1] = main.faceMaterials [eyeColor];
									skinRender.quality = SkinQuality.Bone2;
									skinRender.sharedMaterials = materialData;
								}
							}
						}
						if (lineRenderer && !lineRenderer.enabled) {
							lineRenderer.enabled = true;
						}
						if (!anim.enabled) {
							anim.enabled = true;
						}
						if (!skinRender.enabled) {
							skinRender.enabled = true;
						}
						if (myHair && !myHair.enabled) {
							myHair.enabled = true;
						}
						if (myHair2 && !myHair2.enabled) {
							myHair2.enabled = true;
						}
						if (myMegane && !myMegane.enabled) {
							myMegane.enabled = true;
						}
						if (isArmBand)
							if (armBand && !armBand.enabled) {
								armBand.enabled = true;
							}						
						if (Baloon && !Baloon.active) {
							Baloon.SetActive (true);
						}
						useLOD = 1;
					}
					return;	
				}
			}
		}

		/// <summary>
		/// Main.English picks the English or Japanese labels. Both follow the same order of checks,
		/// so the first match sets the label.
		/// </summary>
		public void UpdateStatusName ()
		{
			string status = string.Empty;
			if (Main.English) { 
				// While the player holds an item named Anbumask in holdItem2, a fixed label is
				// shown in place of the player's name, whatever their type.
				if (CharNo == playerNo && Main.Characters [CharNo].holdItem2 && Main.Characters [CharNo].holdItem2.name == "Anbumask") {
					status = "Unknown";
				} else if (type == 0) {
					// The number after # is CharNo plus 1. For CharNo 4 in class 2, the second
					// line reads (Class2 #5).
					status = getName (CharNo) + "\n(Class" + getMyClassNo (CharNo) + " #" + (CharNo + 1) + ")";
				} else if (type == 1) {
					status = getName (CharNo) + "\n(Class" + getMyClassNo (CharNo) + " teacher)";
				} else if (type == 2) {
					status = getName (CharNo) + "\n(Clerk)";
				} else if (type == 3) {
					status = getName (CharNo) + "\n(Principal)";
				} else if (type == 4) {
					status = getName (CharNo) + "\n(Nurse)";
				} else if (type == (int)CType.isGirl3) {
					status = "Zombie";
				} else if (type == 51) {
					status = getName (CharNo) + "\n(Zombie)";
				} else if (type == 52) {
					status = getName (CharNo) + "\n(Zombie)";
				} else if (type == 53) {
					status = getName (CharNo) + "\n(Zombie)";
				} else if (type == 45) {
					status = "Sakura";
				} else if (type == 47) {
					status = "Naoko";
				} else {
					status = getName (CharNo) + "\n(crowd)";
				}
			} else {
				// The Japanese labels have no line break, so name and role share one line.
				if (CharNo == playerNo && Main.Characters [CharNo].holdItem2 && Main.Characters [CharNo].holdItem2.name == "Anbumask") {
					status = "不明";
				} else if (type == 0) {
					status = getName (CharNo) + "(" + getMyClassNo (CharNo) + "組#" + (CharNo + 1) + ")";
				} else if (type == 1) {
					status = getName (CharNo) + "(" + getMyClassNo (CharNo) + "組担任)";
				} else if (type == 2) {
					status = getName (CharNo) + "(事務)";
				} else if (type == 3) {
					status = getName (CharNo) + "(校長)";
				} else if (type == 4) {
					status = getName (CharNo) + "(養護)";
				} else if (type == (int)CType.isGirl3) {
					status = "ゾンビ";
				} else if (type == 51) {
					status = getName (CharNo) + "(ゾンビ)";
				} else if (type == 52) {
					status = getName (CharNo) + "(ゾンビ)";
				} else if (type == 53) {
					status = getName (CharNo) + "(ゾンビ)";
				} else if (type == 45) {
					status = "Sakura";
				} else if (type == 47) {
					status = "Naoko";
				} else {
					status = getName (CharNo) + "(モブ)";
				}
			}
			
			// The same string goes to both text objects so the outline copy always matches the
			// main text. Nothing is written when StatusText is missing.
			if (StatusText) {
				StatusText.text = status;
				StatusTextOutline.text = status;
			}
			
		}
	}
}
