/*
 * Packs four textures into one generated atlas and remaps the UVs of skinned meshes so they all
 * draw with a single material. Start waits three seconds, packs the Face, Hair, Skin and Cloth
 * textures with 2 pixels of padding, assigns the atlas to AtlasMaterial, then calls
 * ApplyUVAndMaterial for each mesh group with the rect of its texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//atlasを動的生成して、UVとデクスチャを加工する
public class atlas : MonoBehaviour {

	//リソース
	public Texture2D FaceTex;
	public Texture2D HairTex;
	public Texture2D SkinTex;
	public Texture2D ClothTex;
	//生成したアトラス(参照しないと、生成ガンスルー)
	public Texture2D AtlasTex;

	//適用するマテリアル
	public Material AtlasMaterial;
	//UVを変更するメッシュの配列
	public SkinnedMeshRenderer[] FaceMeshs;
	public SkinnedMeshRenderer[] HairMeshs;
	public SkinnedMeshRenderer[] SkinMeshs;
	public SkinnedMeshRenderer[] ClothMeshs;

	//精製したアトラス元の情報が格納されてる
	public Rect[] Rects;
    public IEnumerator Start () {


		//炊いたテクスチャから生成したアトラスをクラス変数に保存(もう使わないなら、ローカル変数でも可)
		AtlasTex = new Texture2D(2048, 2048);
        
        yield return new WaitForSeconds(3);
        
		// PackTextures returns one rect per input in the same order, in 0 to 1 UV units, so
		// Rects[0] to Rects[3] match Face, Hair, Skin and Cloth.
		Rects = AtlasTex.PackTextures(new Texture2D[]{FaceTex, HairTex, SkinTex, ClothTex} , 2 );
		
		//マテリアルに生成したアトラスを適用
		AtlasMaterial.mainTexture = AtlasTex;

		//アトラスからUV情報を修正してメッシュに適用
		ApplyUVAndMaterial( FaceMeshs,Rects[0],AtlasMaterial );
		ApplyUVAndMaterial( HairMeshs,Rects[1],AtlasMaterial );
		ApplyUVAndMaterial( SkinMeshs,Rects[2],AtlasMaterial );
		ApplyUVAndMaterial( ClothMeshs,Rects[2],AtlasMaterial ); // rectは2のテクスチャ(body)が適用される
	}
	
	//atlasからUV情報を修正して、指定したメッシュにまとめて適用
	public void ApplyUVAndMaterial(SkinnedMeshRenderer[] meshs ,Rect rect , Material atlasMaterial )
	{
        foreach (SkinnedMeshRenderer mesh  in meshs) {
			List<Vector2> uv = new List<Vector2> ();

			//メッシュ破壊されるよ。
			//コピーで対処
			mesh.sharedMesh = GameObject.Instantiate (mesh.sharedMesh);
			mesh.sharedMesh.GetUVs (0, uv);

			//現在のExtShaderだと、シェイダー戻さないと下が透けてしまう。
			mesh.material = atlasMaterial;

			//UV情報を変更
			for (int i = 0; i < uv.Count; i++){
				// Each UV is scaled into its rect: with rect x 0.5, y 0, width 0.5, height 0.25,
				// the UV (1,1) becomes (1,0.25).
				uv [i] = new Vector2( uv [i].x * rect.width + rect.x, uv [i].y * rect.height + rect.y );
				mesh.sharedMesh.SetUVs (0, uv);
			}
		}
	}
}
