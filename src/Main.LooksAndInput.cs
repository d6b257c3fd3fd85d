/*
 * Sets how a character in the Characters array looks and reads player input. setupHair clamps its
 * inputs and rebuilds the megane object and the hair under the character's Head transform. For sex
 * 1 characters below index 60 it swaps the body's materials and mesh instead. It then calls
 * costumeEyeChange2 to choose the body mesh and the costume and face materials. costumeEyeChange
 * and setLODmesh take an array index, while costumeEyeChange2 and setLODmesh2 take the Character
 * itself and repeat the same selection; small helpers find or destroy child objects, pick a clear
 * random offset and merge the on-screen stick with Unity's input axes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;
using UnityEngine.Advertisements;
using iRobi;

namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
		
		/// <summary>
		/// Rebuilds the look of character no. megane is clamped to 0..3 and eyeColor to 0..4 for
		/// sex 1 or 0..6 otherwise; sex 1 also clamps cosNo to 0..5 and hairColor to 0..4, and sex
		/// 0 clamps hairNo to 1..25. Earlier head attachments are destroyed before new ones load,
		/// so repeated calls do not stack objects.
		/// </summary>
		public void setupHair( int no,int hairNo,bool reverse,int hairColor,int eyeColor,int megane,int cosNo)
        {
		
		// Types 45, 47, CType.isGirl3 and 52 to 54 leave at once with nothing changed; the other
		// look methods below use the same early exits.
		if(Characters[no].type==45||Characters[no].type==47||Characters[no].type==(int)CType.isGirl3){return;}
		if(Characters[no].type>=52&&Characters[no].type<=54){return;}
		// Character 2 with sex 0 and model 2 or above is left as it is.
		if(no==2&&Characters[no].sex==0){if(Characters[no].model>=2){return;}}
			
			// Out-of-range values are clamped, not rejected, e.g. megane 5 becomes 3 and -1
			// becomes 0.
			if(megane<0){megane=0;}
			if(megane>3){megane=3;}
			
			if(Characters[no].sex==1){
          	    if(eyeColor>4){eyeColor=4;}
                if(eyeColor<0){eyeColor=0;}
			    if(cosNo>5){cosNo=5;}
			    if(cosNo<0){cosNo=0;}
				
				if(hairColor<0){hairColor=0;}
    		    if(hairColor>4){hairColor=4;}
				
		}else{
		
          	           if(eyeColor>6){eyeColor=6;}
                if(eyeColor<0){eyeColor=0;}
		
				
			    // The prefab path below is built from this number, so hairNo 1 loads hairs/Hair001
			    // and 25 loads hairs/Hair0025.
			    if(hairNo<1){hairNo=1;}
			    if(hairNo>25){hairNo=25;}
		}
			
			// For character 2 fullRestore runs first. With sex 0, hair numbers 1, 15 and 17 are
			// replaced by 18, 20 and 21 after clamping, so the result stays inside 1..25.
			if(no==2){fullRestore();
			if(Characters[no].sex==0){
			if(hairNo==1){hairNo=18;}
			if(hairNo==15){hairNo=20;}
			if(hairNo==17){hairNo=21;}
			
		}
			}
			
			// The match is by substring, so the first transform in GetComponentsInChildren order
			// whose name contains Head becomes the parent of megane and hair.
			var head = FindDeep(CharacterObjects[no],"Head");
			
			// Any earlier megane object is destroyed and the reference cleared first, so megane 0
			// just removes it.
			if(Characters[no].myMegane!=null){
				Destroy(Characters[no].myMegane.gameObject);
			}
			Characters[no].myMegane=null;
			GameObject obm;
			//メガネ
			if(megane>=1&&megane<=3){
				
				// Values 1, 2 and 3 load hairs/megane, megane2 and megane3 under Head, and then
				// local offsets place them.
				if(megane==1){
				obm= Instantiate (Resources.Load ("hairs/megane"),Vector3.zero, Quaternion.identity,head.transform) as GameObject;
			    }else if(megane==2){
				obm= Instantiate (Resources.Load ("hairs/megane2"),Vector3.zero, Quaternion.identity,head.transform) as GameObject;
			    }else{
				obm= Instantiate (Resources.Load ("hairs/megane3"),Vector3.zero, Quaternion.identity,head.transform) as GameObject;
			    }
				
				// Removing the (Clone) suffix keeps the instance name equal to the resource name.
				obm.name = obm.name.Replace ("(Clone)", string.Empty);
				Characters[no].myMegane=obm.GetComponent<MeshRenderer>();
				// Sex 1 and sex 0 use slightly different local scale and position for the same
				// object.
				if(Characters[no].sex==1){
				obm.transform.localScale=new Vector3(0.36f,0.35f,.39f);
				obm.transform.localPosition = new Vector3(0, -1.1852F, 0.0322F);
		        obm.transform.localRotation = Quaternion.Euler(0, 0, 0);
				
				}else{
				obm.transform.localScale=new Vector3(0.34f,0.35f,.39f);
				obm.transform.localPosition = new Vector3(0, -1.19F, 0.0254F);
		        obm.transform.localRotation = Quaternion.Euler(0, 0, 0);
				}
				}
			
		
			
			//髪型
			Vector3 pos;
			Quaternion rot;
			
			// Sex 1 characters below index 60 have no separate hair object. Hair and costume live
			// in the skin renderer's two material slots, and the method returns here before the
			// hair code and before costumeEyeChange2.
			if(Characters[no].sex==1&&no<60){
				if(no==2){
					// Character 2 without a skinRender stops here, after its megane has been set.
					if(!Characters[no].skinRender){
						return;
					}
				}
				
				// The array is edited and then assigned back to sharedMaterials, which is how the
				// renderer receives the change.
				var mat=Characters[no].skinRender.sharedMaterials;
				// Costumes 0 and 5 put maleHairFace in slot 0 and the costume in slot 1; other
				// costumes swap them, e.g. cosNo 3 gives maleCos[3] in slot 0. costumeEyeChange
				// and costumeEyeChange2 use the same order.
				if(cosNo==0||cosNo==5){
			mat[0]=maleHairFace[hairColor];
				mat[1]=maleCos[cosNo];
				}else{
				mat[0]=maleCos[cosNo];
				mat[1]=maleHairFace[hairColor];
				
				}
				Characters[no].skinRender.sharedMaterials=mat;
				
				// Type 4 also has its skin quality set to two bones per vertex.
				if(Characters[no].type==4){
				Characters[no].skinRender.quality=SkinQuality.Bone2;
				}
				
				Characters[no].skinRender.sharedMesh=maleMesh[cosNo];
				return;
			}
			
				//髪メッシュ削除
			if(Characters[no].myHair){
				Destroy(Characters[no].myHair.gameObject);
			}
			//複合型は削除
			if(Characters[no].myHairObj){
				AllDestroy(Characters[no].myHairObj);
			}
			
			// This is the default pose. Styles 2-6 and 14 move to (0,-1.19,-0.22) with -90 about
			// Y, and 7-13 sit at (0,-1.44,0.02). Styles 15 and 16 turn -90 about X, and 17 and
			// above have their own offsets; hairNo 18 has no branch and keeps this default.
			var hairname="hairs/Hair00"+hairNo;
			  pos = new Vector3(0, -1.44f, 0.0189f);
			   rot = Quaternion.Euler(0, 0, 0);
			if(hairNo==2){
				pos = new Vector3(0, -1.19f, -0.22f);
			   rot = Quaternion.Euler(0, -90, 0);
			}
			if(hairNo==3){
				pos = new Vector3(0, -1.19f, -0.22f);
			   rot = Quaternion.Euler(0, -90, 0);
			}
			if(hairNo==4){
				pos = new Vector3(0, -1.19f, -0.22f);
			   rot = Quaternion.Euler(0, -90, 0);
			}
			if(hairNo==5){
				pos = new Vector3(0, -1.19f, -0.22f);
			   rot = Quaternion.Euler(0, -90, 0);
			}
			if(hairNo==6){
				pos = new Vector3(0, -1.19f, -0.22f);
			   rot = Quaternion.Euler(0, -90, 0);
			}
			if(hairNo==7){
				pos = new Vector3(0, -1.44f, 0.02f);
			   rot = Quaternion.Euler(0, 0, 0);
			}
			if(hairNo==8){
				pos = new Vector3(0, -1.44f, 0.02f);
			   rot = Quaternion.Euler(0, 0, 0);
			}
			if(hairNo==9){
				pos = new Vector3(0, -1.44f, 0.02f);
			   rot = Quaternion.Euler(0, 0, 0);
			}
			if(hairNo==10){
				pos = new Vector3(0, -1.44f, 0.02f);
			   rot = Quaternion.Euler(0, 0, 0);
			}
			if(hairNo==11){
				pos = new Vector3(0, -1.44f, 0.02f);
			   rot = Quaternion.Euler(0, 0, 0);
			}
			if(hairNo==12){
				pos = new Vector3(0, -1.44f, 0.02f);
			   rot = Quaternion.Euler(0, 0, 0);
			}
			if(hairNo==13){
				pos = new Vector3(0, -1.44f, 0.02f);
			   rot = Quaternion.Euler(0, 0, 0);
			}
			if(hairNo==14){
				pos = new Vector3(0, -1.19f, -0.22f);
			   rot = Quaternion.Euler(0, -90, 0);
			}
			if(hairNo==15){
			       pos = new Vector3(0, -0.4684f, 0.035f);
				rot=Quaternion.Euler(-90,0,0);
				
			}
			if(hairNo==16){
				pos = new Vector3(0,-0.47f , 0.0285f);
				rot=Quaternion.Euler(-90,0,0);
			}
			if(hairNo==17){
				pos = new Vector3(0,-1.42f , 0.023f);
				rot=Quaternion.Euler(0,0,0);
			}
			if(hairNo==19){
				pos = new Vector3(0,-0.416f , 0.0302f);
				rot=Quaternion.Euler(0,0,0);
			}
			if(hairNo==20){
				pos = new Vector3(0,-0.4666f , 0.032f);
				rot=Quaternion.Euler(0,0,0);
			}
			if(hairNo==21){
				pos = new Vector3(0,-1.42f , 0.023f);
				rot=Quaternion.Euler(0,0,0);
			}
			if(hairNo==22){
				pos = new Vector3(0,-1.356f , 0.0467f);
				rot=Quaternion.Euler(0,0,0);
			}
			if(hairNo==23){
				pos = new Vector3(0,-1.356f , 0.0467f);
				rot=Quaternion.Euler(0,0,0);
			}
			if(hairNo==24){
				pos = new Vector3(0,-1.356f , 0.0467f);
				rot=Quaternion.Euler(0,0,0);
			}
			if(hairNo==25){
				pos = new Vector3(0,-1.356f , 0.0467f);
				rot=Quaternion.Euler(0,0,0);
			}
			
			
			
			// The resource is created at the origin under Head and then given the local pose
			// chosen above.
			var ob= Instantiate (Resources.Load (hairname),Vector3.zero, Quaternion.identity,head.transform) as GameObject;
			ob.transform.localPosition=pos;
			ob.transform.localRotation=rot;
		
			ob.name = ob.name.Replace ("(Clone)", string.Empty);
			// Styles 18 to 25 are prefabs with a child named exactly Hair that carries a
			// SkinnedMeshRenderer. myHairObj keeps the root for AllDestroy on the next call,
			// myHair2 keeps the skinned renderer, and ob moves to the child. Of these, only 18
			// (hairMaterials) and 20 (hair02) are recolored here.
			if(hairNo==18){
				Characters[no].myHairObj=ob;
				Characters[no].myHair=null;
				ob=FindDeep2(ob,"Hair");
				Characters[no].myHair2=ob.GetComponent<SkinnedMeshRenderer>();
				
				//色
				var render_h=Characters[no].myHair2;
				var materials_h=render_h.sharedMaterials;
				materials_h[0]=hairMaterials[hairColor];
				render_h.sharedMaterials=materials_h;
			}else if(hairNo==19||(hairNo>=21)){
				Characters[no].myHairObj=ob;
				Characters[no].myHair=null;
				ob=FindDeep2(ob,"Hair");
				Characters[no].myHair2=ob.GetComponent<SkinnedMeshRenderer>();
			}else if(hairNo==20){
				Characters[no].myHairObj=ob;
				Characters[no].myHair=null;
				ob=FindDeep2(ob,"Hair");
				Characters[no].myHair2=ob.GetComponent<SkinnedMeshRenderer>();
				//色
				var render_h=Characters[no].myHair2;
				var materials_h=render_h.sharedMaterials;
				materials_h[0]=hair02[hairColor];
				render_h.sharedMaterials=materials_h;
				
			}else{
				// Styles 1 to 17 are plain MeshRenderer hairs held in myHair. The other two
				// references are cleared, so the next call destroys only this object.
				Characters[no].myHair=ob.GetComponent<MeshRenderer>();
				Characters[no].myHair2=null; 
				Characters[no].myHairObj=null;
			}
			
			// Styles 15 and 16 recolor their first slot from hair02 and hair01 by hairColor.
			if(hairNo==15){
				var render_h=ob.GetComponent<MeshRenderer>();
				var materials_h=render_h.sharedMaterials;
				materials_h[0]=hair02[hairColor];
				render_h.sharedMaterials=materials_h;
			}
			
			if(hairNo==16){
				var render_h=ob.GetComponent<MeshRenderer>();
				var materials_h=render_h.sharedMaterials;
				
				materials_h[0]=hair01[hairColor];
				render_h.sharedMaterials=materials_h;
			}
			
			//色
			if(hairNo>=1&&hairNo<=14){
				var render_h=ob.GetComponent<MeshRenderer>();
				var materials_h=render_h.sharedMaterials;
				if(no==playerNo){
			if(hairNo<=6||hairNo==14){
				materials_h[0]=hairMaterials[hairColor];
			}else{
			
				materials_h[0]=NakahairMaterials[hairColor];
				materials_h[1]=hairMaterials[hairColor];
			}
			}else{
				if(hairNo<=6||hairNo==14){
					materials_h[0]=hairMaterials[hairColor];
					
				}else{
				
					materials_h[0]=NakahairMaterials[hairColor];
					materials_h[1]=hairMaterials[hairColor];
				}
				}
				render_h.sharedMaterials=materials_h;
			}
			
			
			//リバース
			if(reverse){
				if(hairNo>=2&&hairNo<=6||hairNo==14){
					if(ob){
						if(ob.transform.localScale.z>0){
							ob.transform.localScale=new Vector3(ob.transform.localScale.x,ob.transform.localScale.y,-ob.transform.localScale.z);
						}
					}
				}else{
					if(ob){
						if(ob.transform.localScale.x>0){
						ob.transform.localScale=new Vector3(-ob.transform.localScale.x,ob.transform.localScale.y,ob.transform.localScale.z);
						}
					}
				}
			}
			
			// This is called with LOD 0, so the full body mesh is chosen along with the costume
			// and face materials.
			costumeEyeChange2(Characters[no],cosNo,eyeColor,0);
		}
		
		/// <summary>
		/// Chooses the body mesh and the costume and face materials for character no, using its
		/// stored hairColor. Costumes 2-7, 11 and 12 force LOD 0, so only the others can reach
		/// humanoidMeshesLOD or humanoidMeshesLOD2. For example, a non-model-1 character with cosNo
		/// 9 and LOD 1 gets humanoidMeshesLOD[1], while cosNo 25 always gets entry 10.
		/// </summary>
		public void costumeEyeChange(int no,int cosNo,int eyeColor,int LOD){
		if(Characters[no].type==45||Characters[no].type==47||Characters[no].type==(int)CType.isGirl3){return;}
		if(Characters[no].type>=52&&Characters[no].type<=54){return;}
		if(no==2&&Characters[no].model>=2){return;}
		
		var hairColor=Characters[no].hairColor;
		
		if(Characters[no].sex==1){
          	    if(eyeColor>4){eyeColor=4;}
                if(eyeColor<0){eyeColor=0;}
			    if(cosNo>5){cosNo=5;}
			    if(cosNo<0){cosNo=0;}
			    if(hairColor<0){hairColor=0;}
    		    if(hairColor>4){hairColor=4;}
				
		}else{
		
          	           if(eyeColor>6){eyeColor=6;}
                if(eyeColor<0){eyeColor=0;}
		}
		
	// Sex 1 below index 60 takes the same two-slot path as setupHair and returns.
	if(Characters[no].sex==1&&no<60){
	var mat=Characters[no].skinRender.sharedMaterials;
				if(cosNo==0||cosNo==5){
			mat[0]=maleHairFace[hairColor];
				mat[1]=maleCos[cosNo];
				}else{
				mat[0]=maleCos[cosNo];
				mat[1]=maleHairFace[hairColor];
				
				}
				Characters[no].skinRender.sharedMaterials=mat;
				Characters[no].skinRender.sharedMesh=maleMesh[cosNo];
				return;
	}
	
	// Model 1 with cosNo 8 keeps its current mesh and materials.
	if(Characters[no].model==1){if(cosNo==8){return;}}
	
	if(cosNo>=2&&cosNo<=7){LOD=0;}
	if(cosNo>=11&&cosNo<=12){LOD=0;}
			
		if(Characters[no]==null){return;}
		if(Characters[no].skinRender==null){return;}
		
		// Model 1 uses humanoidMeshes2 and ignores LOD. Costume 25 maps to entry 10, 11 to 8, 7
		// and 12 to 7, and 8-10 or 13 and above to 1; the rest index by cosNo directly.
		if(Characters[no].model==1){
		   						if(cosNo==25){
				Characters[no].skinRender.sharedMesh=humanoidMeshes2[10];
				}else if(cosNo==11){
				Characters[no].skinRender.sharedMesh=humanoidMeshes2[8];
				}else if(cosNo==12||cosNo==7){
				Characters[no].skinRender.sharedMesh=humanoidMeshes2[7];
				}else if((cosNo>=8&&cosNo<=10)||(cosNo>=13)){
				Characters[no].skinRender.sharedMesh=humanoidMeshes2[1];
				}else{
		Characters[no].skinRender.sharedMesh=humanoidMeshes2[cosNo];
				}
		}else{
		//メイン
		   						if(cosNo==25){
				Characters[no].skinRender.sharedMesh=humanoidMeshes[10];
				}else if(cosNo==11){
				Characters[no].skinRender.sharedMesh=humanoidMeshes[8];
				}else if(cosNo==12||cosNo==7){
				Characters[no].skinRender.sharedMesh=humanoidMeshes[7];
				}else if((cosNo>=8&&cosNo<=10)||(cosNo>=13)){
				// An LOD outside 0..2 leaves the mesh unchanged.
				if(LOD==0){
				Characters[no].skinRender.sharedMesh=humanoidMeshes[1];
				}
				if(LOD==1){
				Characters[no].skinRender.sharedMesh=humanoidMeshesLOD[1];
				}
				if(LOD==2){
				Characters[no].skinRender.sharedMesh=humanoidMeshesLOD2[1];
				}
				}else{
				if(LOD==0){
		Characters[no].skinRender.sharedMesh=humanoidMeshes[cosNo];
				}
				if(LOD==1){
				Characters[no].skinRender.sharedMesh=humanoidMeshesLOD[cosNo];
				}
				if(LOD==2){
				Characters[no].skinRender.sharedMesh=humanoidMeshesLOD2[cosNo];
				} 
				}
		}
			//カラーチェンジ
			if(Characters[no].model==1){
			var materials=Characters[no].skinRender.sharedMaterials;
			if(cosNo==11){
				
				materials[0]=faceMaterials[eyeColor];
				materials[1]=costuneMaterials[1];
				}else if(cosNo==2||cosNo==8){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[27];
				}else if(cosNo==6||cosNo==12){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[28];
				}else if(cosNo==7){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[29];
				}else if(cosNo==4||cosNo==5||cosNo==0){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[cosNo];
				}else{
				materials[1]=costuneMaterials[cosNo];
				materials[0]=faceMaterials[eyeColor];
				}
				Characters[no].skinRender.sharedMaterials=materials;

				}else{
				
				var materials=Characters[no].skinRender.sharedMaterials;
				// For other models, costumes 7 and 12 put the face in slot 0; every other costume
				// puts it in slot 1.
				if(cosNo==7||cosNo==12){
				materials[0]=faceMaterials[eyeColor];
				materials[1]=costuneMaterials[cosNo];
				}else{
				materials[0]=costuneMaterials[cosNo];
				materials[1]=faceMaterials[eyeColor];
				}
				Characters[no].skinRender.sharedMaterials=materials;
				
				
				
			}
			
			
		}
		/// <summary>
		/// Swaps only the body mesh for a level of detail and leaves the materials alone. Costumes
		/// other than 1 and 3 are forced to LOD 0 unless LOD is 3 or more; cosNo is then folded (25
		/// to 10, 12 to 7, 8-10 and 13+ to 1). For example, cosNo 9 with LOD 2 is forced to LOD 0
		/// before folding to 1, so it gets humanoidMeshes[1].
		/// </summary>
		public void setLODmesh(int no,int cosNo,int LOD){
		
		if(Characters[no].type==45||Characters[no].type==47||Characters[no].type==(int)CType.isGirl3){return;}
		if(Characters[no].type>=52&&Characters[no].type<=54){return;}
		if(no==2&&Characters[no].model>=2){return;}
		
		// Sex 1 below index 60 only gets maleMesh, with cosNo clamped to 0..5.
		if(Characters[no].sex==1&&no<60){
				if(cosNo>5)
				{
					cosNo=5;
				}
				if(cosNo<0){
					cosNo=0;
				}
				Characters[no].skinRender.sharedMesh=maleMesh[cosNo];
				return;
	}
			
			
			//ボディLOD
			if(cosNo!=1&&cosNo!=3&&LOD<=2){
				LOD=0;
			}
			
		
		if(Characters[no]==null){return;}
		if(Characters[no].skinRender==null){return;}
		if(Characters[no].model==1){if(cosNo==8){return;}}
		if(cosNo==25){cosNo=10;}else if(cosNo==12){cosNo=7;}else if((cosNo>=8&&cosNo<=10)||(cosNo>=13)){cosNo=1;}
			if(Characters[no].model==1){
		   						if(cosNo==11){
				Characters[no].skinRender.sharedMesh=humanoidMeshes2[8];
				}else{
				Characters[no].skinRender.sharedMesh=humanoidMeshes2[cosNo];
				}
		}else{
		//メイン
		   						if(cosNo==11){
				Characters[no].skinRender.sharedMesh=humanoidMeshes[8];
				}else{
				
				// LOD 3 hides the skin renderer and LOD 0-2 shows it again, so the enabled state
				// carries over between calls until one of them runs.
				if(LOD>=0&&LOD<=2){
				Characters[no].skinRender.enabled=true;
				}
				
				
				if(LOD==0){
		Characters[no].skinRender.sharedMesh=humanoidMeshes[cosNo];
				}
				if(LOD==1){
				Characters[no].skinRender.sharedMesh=humanoidMeshesLOD[cosNo];
				}
				if(LOD==2){
				Characters[no].skinRender.sharedMesh=humanoidMeshesLOD2[cosNo];
				}
				
				if(LOD==3){
				Characters[no].skinRender.enabled=false;
				}
				
				}
		}
			
			
		}
		

		/// <summary>
		/// Makes the same mesh and material choice as costumeEyeChange, but on a Character passed
		/// directly and identified by CharNo. The character-2 exit here also requires sex 0, and
		/// setupHair calls this with LOD 0.
		/// </summary>
		public void costumeEyeChange2(Character ob,int cosNo,int eyeColor,int LOD){
		if(ob.type==45||ob.type==47||ob.type==(int)CType.isGirl3){return;}
		if(ob.type>=52&&ob.type<=54){return;}
		if(ob.CharNo==2&&ob.sex==0){if(ob.model>=2){return;}}
		
		var hairColor=ob.hairColor;
		
		if(ob==null){return;}
		if(ob.skinRender==null){return;}
		
		
		if(ob.sex==1){
          	    if(eyeColor>4){eyeColor=4;}
                if(eyeColor<0){eyeColor=0;}
			    if(cosNo>5){cosNo=5;}
			    if(cosNo<0){cosNo=0;}
			    if(hairColor<0){hairColor=0;}
    		    if(hairColor>4){hairColor=4;}
				
		}else{
		
          	           if(eyeColor>6){eyeColor=6;}
                if(eyeColor<0){eyeColor=0;}
		}

		if(ob.sex==1&&ob.CharNo<60){
	var mat=ob.skinRender.sharedMaterials;
				if(cosNo==0||cosNo==5){
			mat[0]=maleHairFace[hairColor];
				mat[1]=maleCos[cosNo];
				}else{
				mat[0]=maleCos[cosNo];
				mat[1]=maleHairFace[hairColor];
				
				}
				ob.skinRender.sharedMaterials=mat;
				ob.skinRender.sharedMesh=maleMesh[cosNo];
				return;
	}
	
	if(ob.model==1){if(cosNo==8){return;}}
	
	if(cosNo>=2&&cosNo<=7){LOD=0;}
	if(cosNo>=11&&cosNo<=12){LOD=0;}
			
		
		
		
		if(ob.model==1){
		   						if(cosNo==25){
				ob.skinRender.sharedMesh=humanoidMeshes2[10];
				}else if(cosNo==11){
				ob.skinRender.sharedMesh=humanoidMeshes2[8];
				}else if(cosNo==12||cosNo==7){
				ob.skinRender.sharedMesh=humanoidMeshes2[7];
				}else if((cosNo>=8&&cosNo<=10)||(cosNo>=13)){
				ob.skinRender.sharedMesh=humanoidMeshes2[1];
				}else{
		ob.skinRender.sharedMesh=humanoidMeshes2[cosNo];
				}
		}else{
		
		//メイン
		   						if(cosNo==25){
				ob.skinRender.sharedMesh=humanoidMeshes[10];
				}else if(cosNo==11){
				ob.skinRender.sharedMesh=humanoidMeshes[8];
				}else if(cosNo==12||cosNo==7){
				ob.skinRender.sharedMesh=humanoidMeshes[7];
				}else if((cosNo>=8&&cosNo<=10)||(cosNo>=13)){
				if(LOD==0){
				ob.skinRender.sharedMesh=humanoidMeshes[1];
				}
				if(LOD==1){
				ob.skinRender.sharedMesh=humanoidMeshesLOD[1];
				}
				if(LOD==2){
				ob.skinRender.sharedMesh=humanoidMeshesLOD2[1];
				}
				}else{
				if(LOD==0){
		ob.skinRender.sharedMesh=humanoidMeshes[cosNo];
				}
				if(LOD==1){
				ob.skinRender.sharedMesh=humanoidMeshesLOD[cosNo];
				}
				if(LOD==2){
				ob.skinRender.sharedMesh=humanoidMeshesLOD2[cosNo];
				} 
				}
		}

			//カラーチェンジ
			if(ob.model==1){
			var materials=ob.skinRender.sharedMaterials;
			if(cosNo==11){
			
				materials[0]=faceMaterials[eyeColor];
				materials[1]=costuneMaterials[1];
				}else if(cosNo==2||cosNo==8){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[27];
				}else if(cosNo==6||cosNo==12){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[28];
				}else if(cosNo==7){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[29];
				}else if(cosNo==4||cosNo==5||cosNo==0){
				materials[1]=faceMaterials[eyeColor];
				materials[0]=costuneMaterials[cosNo];
				}else{
				materials[1]=costuneMaterials[cosNo];
				materials[0]=faceMaterials[eyeColor];
				
				}
				ob.skinRender.sharedMaterials=materials;
				
				
				
				}else{
				
				var materials=ob.skinRender.sharedMaterials;
				if((cosNo==7||cosNo==12)){
				materials[0]=faceMaterials[eyeColor];
				materials[1]=costuneMaterials[cosNo];
				
				
				}else{
				materials[0]=costuneMaterials[cosNo];
				materials[1]=faceMaterials[eyeColor];
				}
				ob.skinRender.sharedMaterials=materials;
				
				
				
			}
			
			
		}
		/// <summary>
		/// Character-based form of setLODmesh, with the same LOD forcing, cosNo folding and
		/// visibility toggling.
		/// </summary>
		public void setLODmesh2(Character ob,int cosNo,int LOD){
		
		if(ob.type==45||ob.type==47||ob.type==(int)CType.isGirl3){return;}
		if(ob.type>=52&&ob.type<=54){return;}
		if(ob.CharNo==2&&ob.sex==0){if(ob.model>=2){return;}}
		
		if(ob.sex==1&&ob.CharNo<60){
			if(cosNo>5)
				{
					cosNo=5;
				}
				if(cosNo<0){
					cosNo=0;
				}
				ob.skinRender.sharedMesh=maleMesh[cosNo];
				return;
				}
		
			
			//ボディLOD
			if(cosNo!=1&&cosNo!=3&&LOD<=2){
				LOD=0;
			}
			
		
		if(ob==null){return;}
		if(ob.skinRender==null){return;}
		
		if(cosNo==25){cosNo=10;}else if(cosNo==12){cosNo=7;}else if((cosNo>=8&&cosNo<=10)||(cosNo>=13)){cosNo=1;}
			if(ob.model==1){
		   						if(cosNo==11){
				ob.skinRender.sharedMesh=humanoidMeshes2[8];
				}else{
				ob.skinRender.sharedMesh=humanoidMeshes2[cosNo];
				}
		}else{
		//メイン
		   						if(cosNo==11){
				ob.skinRender.sharedMesh=humanoidMeshes[8];
				}else{
				
				if(LOD>=0&&LOD<=2){
				ob.skinRender.enabled=true;
				}
				
				
				if(LOD==0){
		ob.skinRender.sharedMesh=humanoidMeshes[cosNo];
				}
				if(LOD==1){
				ob.skinRender.sharedMesh=humanoidMeshesLOD[cosNo];
				}
				if(LOD==2){
				ob.skinRender.sharedMesh=humanoidMeshesLOD2[cosNo];
				}
				
				if(LOD==3){
				ob.skinRender.enabled=false;
				}
				
				
				
				}
		}
			
			
		}
  
		/// <summary>
		/// Tries up to 20 random offsets within ±dis on world x and z, with y unchanged. It returns
		/// the first offset whose segment from ob's position hits no collider, e.g. a free point at
		/// ps+(1.5,0,-0.8) returns (1.5,0,-0.8). If all 20 are blocked it returns Vector3.zero.
		/// </summary>
		public Vector3 getStartPos(GameObject ob,float dis){ 
		Vector3 ps=ob.transform.position;
	
		for(int i=0;i<20;i++){
			Vector3 ps2=ps;
			ps2+=Vector3.forward*UnityEngine.Random.Range(-dis,dis);
			ps2+=Vector3.right*UnityEngine.Random.Range(-dis,dis);
			
			if(Physics.Linecast(ps,ps2)==false){
				return ps2-ps;
			}
		}
		return Vector3.zero;

		}
	
    /// <summary>
    /// Checks only direct children and sets the first exact name match; if none matches, it logs a
    /// warning and changes nothing.
    /// </summary>
    private void SetActive(GameObject parent,string name ,bool active) {
  foreach (Transform tr in parent.transform) {
    if (tr.name == name) {
      tr.gameObject.SetActive(active);
      return;
    }
  }
   Debug.LogWarning("setActive:Notfound name="+name);
  }  

   /// <summary>
   /// Destroys each direct child and then the object itself. Unity's Destroy takes effect after the
   /// current update, so enumerating children is not disturbed.
   /// </summary>
   private void AllDestroy(GameObject o) {
  foreach (Transform tr in o.transform) {
  Destroy(tr.gameObject);
  }
 
      Destroy(o);
  }  

 /// <summary>
 /// Searches self and its active descendants and returns the first whose name contains the text. If
 /// none is found it returns null after a warning, so callers using the result must have the name
 /// present.
 /// </summary>
 private GameObject FindDeep(GameObject self, string name) {

    Transform[] trans = self.GetComponentsInChildren<Transform>();

    foreach (Transform t in trans) {

      if (t.name.IndexOf(name)>=0) {

        return t.gameObject;

      }

    }

    Debug.LogWarning("finddeep:Notfound name="+name);

    return null;

  }
   /// <summary>
   /// Same search, but the name must match exactly; setupHair uses it to find the Hair child of
   /// multi-part hairs.
   /// </summary>
   private GameObject FindDeep2(GameObject self, string name) {

    Transform[] trans = self.GetComponentsInChildren<Transform>();

    foreach (Transform t in trans) {

      if (t.name==name) {

        return t.gameObject;

      }

    }

    Debug.LogWarning("finddeep:Notfound name="+name);

    return null;

  }
 
 
		  private string imagePath
    {
        get
        {
            // Full path of image.png in the app's persistent data folder.
            return Application.persistentDataPath + "/image.png";
        }
    }
	
	 public void _share()
	 {
	 }
	 
	 /// <summary>
	 /// The on-screen stick is used whenever it exists and is off-centre on this axis. At exactly
	 /// 0, the Horizontal input axis is read instead, so keyboard or gamepad still work while the
	 /// stick is idle.
	 /// </summary>
	 public float joystickLx()
	 {
		 if(_joystickL){
			 if(_joystickL.Position.x!=0){
				 return _joystickL.Position.x;
			 }
		 }
		return Input.GetAxis("Horizontal");
	 }
	 /// <summary>
	 /// Same fallback for the vertical axis, reading Vertical.
	 /// </summary>
	 public float joystickLy()
	 {
		 if(_joystickL){
			 if(_joystickL.Position.y!=0){
				 return _joystickL.Position.y;
			 }
		 }
			return Input.GetAxis("Vertical");
	 }
	 /// <summary>
	 /// The right-stick and third axes come only from the input manager, with no on-screen stick.
	 /// </summary>
	 public float joystickRx()
	 {
			return Input.GetAxis("Horizontal2");
	 }
	 public float joystickRy()
	 {
			return Input.GetAxis("Vertical2");
	 }
	 public float joystickAxis3()
	 {
			return Input.GetAxis("Horizontal3");
	 }
	 
	 /// <summary>
	 /// True when the on-screen A pad reports a click, or in the frame joystick button 0 is
	 /// released, so a hardware press counts on release.
	 /// </summary>
	 public bool buttonA(){
	 
	 	return (_joypadA.onClicked||Input.GetKeyUp("joystick button 0"));
	 }
	 
	 
    }
}
