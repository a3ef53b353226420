/*
 * On start, merges every SkinnedMeshRenderer under this object into one new SkinnedMeshRenderer on
 * this object, with one packed texture atlas and one Diffuse material. Weights, bones, textures
 * and meshes are gathered in renderer order and each source object is destroyed. The combined
 * mesh, the atlas rects and the remapped UVs all depend on that shared order. Bind poses come from
 * the bones' current world-to-local matrices, which match the world-space vertices the combine
 * step produces.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinnedMeshCombiner : MonoBehaviour {
	
	void Start() {
		var meshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		List<Transform> bones = new List<Transform>();
		List<BoneWeight> bw = new List<BoneWeight>();
		List<CombineInstance> combine = new List<CombineInstance>();
		List<Texture2D> textures = new List<Texture2D>();
		
		int numSubMeshes = 0;
		foreach (SkinnedMeshRenderer smr in meshRenderers) {
			numSubMeshes += smr.sharedMesh.subMeshCount;
		}//end foreach
		
		int[] originalVertexCount = new int[numSubMeshes];
		
		int boneOffset = 0;
		
		for (int i=0;i<meshRenderers.Length;i++) {//--meshRenderers Start
			
			var smr = meshRenderers[i];
			var weights = smr.sharedMesh.boneWeights;
			
			foreach(BoneWeight weight in weights) {
				BoneWeight bWeight = weight;
				// Shifts indices into the concatenated bone list: if the first renderer has 5
				// bones, a second renderer's boneIndex0 of 2 becomes 7.
				bWeight.boneIndex0 += boneOffset;
				bWeight.boneIndex1 += boneOffset;
				bWeight.boneIndex2 += boneOffset;
				bWeight.boneIndex3 += boneOffset;
				
				bw.Add(bWeight);
				
			}//end foreach
			
			// Updated only after this renderer's weights are shifted, so they use the bone total
			// of the renderers before it.
			boneOffset += smr.bones.Length;
			
			foreach (var bone in smr.bones) {
				bones.Add(bone);
			}//end foreach
			
			//Do you have texture?
			if (smr.material.mainTexture != null){
				textures.Add(smr.renderer.material.mainTexture as Texture2D);
			}
			else{
				textures.Add(new Texture2D(1,1));
			}
			
			CombineInstance ci = new CombineInstance();
			ci.mesh = smr.sharedMesh;
			
			originalVertexCount[i] = ci.mesh.vertexCount;
			
			ci.transform = smr.transform.localToWorldMatrix;
			combine.Add(ci);
			
			
			Destroy(smr.gameObject);
		}//--meshRenderers End
		
		List<Matrix4x4> bindposes = new List<Matrix4x4>();
		for (int j=0;j<bones.Count;j++) {
			bindposes.Add(bones[j].worldToLocalMatrix);
		}
		
		var smair = gameObject.AddComponent<SkinnedMeshRenderer>();
		smair.sharedMesh = new Mesh();
		// Merges everything into one submesh and bakes each source's world matrix into its
		// vertices. Vertices follow the order of the combine array, which the UV loop depends on.
		smair.sharedMesh.CombineMeshes(combine.ToArray(), true, true);

		
		Texture2D newTex = new Texture2D(128,128);
		// Rects come back in the order textures were added, one per renderer; a renderer with no
		// texture gets a blank one.
		Rect[] uvs = newTex.PackTextures(textures.ToArray(),0);
		
		Vector2[] meshUVs = smair.sharedMesh.uv;
		Vector2[] atlasUVs = new Vector2[meshUVs.Length];
		int texCountTester = 0;
		int addresser = 0;
		
		for (int j=0;j<atlasUVs.Length;j++) {
			// Advance to the next rect, before mapping, once j reaches the running vertex total of
			// the renderers handled so far.
			if (j >= originalVertexCount[texCountTester] + addresser) {
				addresser = addresser + originalVertexCount[texCountTester];
				texCountTester++;
			}
			
			// Mathf.Lerp clamps its parameter to 0..1, so source UVs outside that range land on
			// the rect's edge instead of tiling.
			atlasUVs[j].x = Mathf.Lerp (uvs[texCountTester].xMin, uvs[texCountTester].xMax, meshUVs[j].x);
			atlasUVs[j].y = Mathf.Lerp (uvs[texCountTester].yMin, uvs[texCountTester].yMax, meshUVs[j].y);
		}
		
		Material m = new Material(Shader.Find("Diffuse"));
		m.mainTexture = newTex;
		
		smair.sharedMesh.uv = atlasUVs;
		smair.sharedMaterial = m;
		
		
		
		
		smair.bones = bones.ToArray();
		smair.sharedMesh.boneWeights = bw.ToArray();
		smair.sharedMesh.bindposes = bindposes.ToArray();
		smair.sharedMesh.RecalculateBounds();
		
		
		
	}//end start
}
