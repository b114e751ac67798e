/*
 * Combines the listed meshes, or every MeshFilter under this object when none are listed, into one
 * skinned mesh on this object. A first pass sizes the arrays and picks a material. A second pass
 * copies vertices, normals, uvs and offset triangle indices, giving each source mesh its own bone
 * at its transform with weight 1. The source MeshRenderers are then hidden and a
 * SkinnedMeshRenderer with the merged mesh is added.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour {
	
	public MeshFilter[] meshFilters;
	public Material material;
	
	void Start () {
		if(meshFilters.Length == 0)
		{
			// GetComponentsInChildren also returns this object's own MeshFilter, if it has one.
			var childs = GetComponentsInChildren(typeof(MeshFilter));
			meshFilters = new MeshFilter[childs.Length];
			
			int index=0;
			
			foreach(var child in childs)
			{
				meshFilters[index++] = (MeshFilter)child;
			}
		}
		
		int vertexTotal=0;
		int normalTotal=0;
		int indexTotal=0;
		int uvTotal =0;

		
		foreach(var meshFilter in meshFilters)
		{
			vertexTotal += meshFilter.mesh.vertices.Length;
			normalTotal += meshFilter.mesh.normals.Length;
			indexTotal += meshFilter.mesh.triangles.Length;
			uvTotal +=meshFilter.mesh.uv.Length;
			
			// The first source renderer's material is used only when none is assigned.
			if(material == null)
			{
				material = meshFilter.gameObject.GetComponent<Renderer>().material;
			}
		}
		
		Vector3[] verts = new Vector3[vertexTotal];
		Vector3[] normals = new Vector3[normalTotal];
		Transform[] bones = new Transform[meshFilters.Length];
		Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
		BoneWeight[] weights = new BoneWeight[vertexTotal];
		int[] tris = new int [indexTotal];
		Vector2[] uv = new Vector2[uvTotal];

		int curVertSize=0;
		int curTri=0;
		int curNormalSize=0;
		int curUvSize=0;

		int boneIndex =0;

		foreach(var meshFilter in meshFilters)
		{
			// Triangles are copied before this mesh's vertices, so curVertSize still equals the
			// vertex count of earlier meshes; with a 4-vertex first mesh, index 2 of the second
			// becomes 6.
			foreach(int tri in meshFilter.mesh.triangles)
			{
				tris[curTri++] = tri+curVertSize;
			}

			bones[boneIndex]= meshFilter.transform;
			// With identity bind poses, each vertex, still in its source's local space, is placed
			// by its bone's transform, so the merged mesh follows each source object as it moves.
			bindPoses[boneIndex] = Matrix4x4.identity;
			
			foreach(var vert in meshFilter.mesh.vertices)
			{
				weights[curVertSize].weight0 =1;
				weights[curVertSize].boneIndex0 = boneIndex;
				verts[curVertSize++] = vert;
			}

			foreach(var normal in meshFilter.mesh.normals)
			{
				normals[curNormalSize++] = normal;
			}
			
			foreach(var uv0 in meshFilter.mesh.uv)
			{
				uv[curUvSize++] = uv0;
			}

			boneIndex++;
			
			var mr = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if(mr)
			{
				mr.enabled=false;
			}
		}
		
		var m=new Mesh();
		m.name=gameObject.name;
		
		m.vertices = verts;
		m.normals = normals;
		m.boneWeights= weights;
		m.uv = uv;
		m.triangles= tris;
		m.bindposes = bindPoses;
		
		// An object holds one renderer, so this object's own gives way to the skinned one.
		if(GetComponent<MeshRenderer>())
		{
			// DestroyImmediate is used because Destroy waits until the frame ends, and the
			// MeshRenderer would still be present when AddComponent runs.
			DestroyImmediate(GetComponent<MeshRenderer>());
		}
		
		var cur = this.gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		cur.sharedMesh = m;
		cur.bones =bones;
		
		GetComponent<Renderer>().material = material;
		cur.material = material;
	}
}
