/*
 * Merges the meshes of this object's direct children into one mesh in this object's local space,
 * gives it to this object's MeshFilter and MeshRenderer with the material field, and then destroys
 * the children that were merged. A first pass counts vertices and triangle indices to size the
 * arrays. A second pass copies the data, moving each vertex from child space through world space
 * into this transform's space and offsetting triangle indices by the vertices already copied.
 * Children without a MeshFilter or mesh are skipped and kept.
 */
using UnityEngine;//コードの中で「Using」する（他のコードも使えるようにした宣言）必要があるものです。
using Boo.Lang;

[System.Serializable]//Unityの都合によりこれがなければ動きません（値が消えてしまう等の不具合が発生します）
public class MeshCombine : MonoBehaviour {
	public bool @lock = true;
	public Material material;
	public bool createAsset=false;
	public bool fileExportMode=false;
	public void meshCombine(){
		//子のメッシュの頂点数を数える
		int childCount = transform.childCount;
		int vertexLength = 0;
		int triangleLength = 0;
		for(int i = 0; i < childCount; i++){
			MeshFilter mf = ((MeshFilter)transform.GetChild(i).GetComponent(typeof(MeshFilter)));
			// The second pass uses the same test, so the counted sizes match exactly what gets
			// copied.
			if(mf && mf.sharedMesh){
				vertexLength += mf.sharedMesh.vertices.Length;
				triangleLength += mf.sharedMesh.triangles.Length;
			}
		}

		//子のメッシュを自分の座標系で1つのメッシュにまとめる
		Vector3[] vertices = new Vector3[vertexLength];
		Vector2[] uv = new Vector2[vertexLength];
		Color32[] colors = new Color32[vertexLength];
		int[] triangles = new int[triangleLength];
		// Slots for skipped children stay null, so those children are not destroyed.
		GameObject[] objs = new GameObject[childCount];
		int vertexCount = 0;
		int triangleCount = 0;
		for(int i = 0; i < childCount; i++){
			Transform child = transform.GetChild(i);
			MeshFilter mf = ((MeshFilter)child.GetComponent(typeof(MeshFilter)));
			if(!mf || !mf.sharedMesh){continue;}
			objs[i] = child.gameObject;
			Mesh mesh = mf.sharedMesh;
			Vector3[] childVertices = mesh.vertices;
			Vector2[] childUv = mesh.uv;
			Color32[] childColors = mesh.colors32;
			int[] childTriangles = mesh.triangles;
			for(int j = 0; j < childVertices.Length; j++){
				// Going through world space bakes each child's position, rotation and scale into
				// the vertices.
				vertices[vertexCount + j] = transform.InverseTransformPoint(child.TransformPoint(childVertices[j]));
				// A mesh without UVs leaves these vertices at (0,0).
				if(j < childUv.Length){uv[vertexCount + j] = childUv[j];}
				colors[vertexCount + j] = j < childColors.Length ? childColors[j] : new Color32(255, 255, 255, 255);	//色の無いメッシュは白
			}
			for(int j = 0; j < childTriangles.Length; j++){
				// For example, if the first child had 4 vertices, the second child's index 0
				// becomes 4.
				triangles[triangleCount + j] = childTriangles[j] + vertexCount;
			}
			vertexCount += childVertices.Length;
			triangleCount += childTriangles.Length;
		}

		Mesh newmesh = new Mesh();
		newmesh.vertices = vertices;
		newmesh.uv = uv;
		newmesh.colors32 = colors;
		newmesh.triangles = triangles;
		// Normals are computed from the merged triangles, not copied from the children.
		newmesh.RecalculateNormals();
		newmesh.RecalculateBounds();

		//自分のメッシュとして設定する
		MeshFilter meshFilter = ((MeshFilter)GetComponent(typeof(MeshFilter)));
		// A MeshFilter and MeshRenderer are added only if this object lacks them.
		if(!meshFilter){meshFilter = ((MeshFilter)gameObject.AddComponent(typeof(MeshFilter)));}
		meshFilter.sharedMesh = newmesh;
		MeshRenderer meshRenderer = ((MeshRenderer)GetComponent(typeof(MeshRenderer)));
		if(!meshRenderer){meshRenderer = ((MeshRenderer)gameObject.AddComponent(typeof(MeshRenderer)));}
		meshRenderer.sharedMaterial = material;

		//まとめた子を削除(実行中でなくても削除関係を適応する場合はDestroyImmediateを使用)
		for(int i = 0; i < childCount; i++){
			if(objs[i]){UnityEngine.Object.DestroyImmediate(objs[i]);}
		}
	}
}
