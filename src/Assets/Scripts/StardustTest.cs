/*
 * Fills a box with coloured quads made as children of this object. It uses DestroyImmediate, so it
 * also works outside play mode. meshCombine removes every existing child. It then builds one
 * temporary Unity quad primitive to copy mesh data from and makes length objects. Each object gets
 * its own mesh copy with one random colour, a random position, a shared size and a fixed X
 * rotation. deleteObjs only does the removal step.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class StardustTest : MonoBehaviour
{
	public bool		@lock = true;			//ロック設定
	public int		length;					//プレハブの生成数
	public float	sizeMin = 1;			//オブジェクトのサイズ最小
	public float	sizeMax = 1;			//オブジェクトのサイズ最大
	public Material	material;				//プレハブのマテリアル
	public float	eulerAngles = 90;		//プレハブのラジアン角度
	public bool		deleteLock = true;		//はじめから孫を削除するか
	
	
	//メッシュ削除
	public virtual void deleteObjs()
	{
		//すべてのオブジェクトを削除
		int childCount = transform.childCount;
		// Children are gathered into an array first because DestroyImmediate removes them at once,
		// which would shift GetChild indexes and skip objects.
		GameObject[] obj = new GameObject[childCount];
		
		for(int j = 0; j < childCount; j++)
		{
			obj[j] = transform.GetChild(j).gameObject;
		}
		
		for(int i = 0; i < childCount; i++)
		{
			Object.DestroyImmediate(obj[i]);		//削除(実行中でなくても削除関係を適応する場合はDestroyImmediateを使用)
		}
	}
	
	
	//メッシュ複製
	public virtual void meshCombine()
	{
		//全部の連鎖を削除する
		//すべてのオブジェクトを削除
		int childCount = transform.childCount;
		GameObject[] obj = new GameObject[childCount];
		
		for(int j = 0; j < childCount; j++)
		{
			obj[j] = transform.GetChild(j).gameObject;
		}
		
		for(int i = 0; i < childCount; i++)
		{
			Object.DestroyImmediate(obj[i]);		//削除(実行中でなくても削除関係を適応する場合はDestroyImmediateを使用)
		}
	
	
		//矩形を創出
		GameObject	tmp = GameObject.CreatePrimitive(PrimitiveType.Quad);	//矩形生成
		tmp.transform.parent = this.transform;
		
		// Half the scale on each axis, so localScale x 10 spreads objects 5 units either side of
		// this object's x.
		float	x = transform.localScale.x * 0.5f;			//x範囲
		float	y = transform.localScale.y * 0.5f;			//y範囲
		float	z = transform.localScale.z * 0.5f;			//z範囲
		float	size;										//矩形サイズ
		// The size is picked once for the whole batch, so every quad shares it.
		if(sizeMin == sizeMax)
			size =  sizeMin;
		else
			size = Random.Range(sizeMin, sizeMax);			//ランダムサイズ
		
		//矩形複製
		for(int i = 0; i < length; i++)
		{
			//空のオブジェクト
			GameObject newobj	= new GameObject();
			newobj.AddComponent(typeof(MeshRenderer));
			
			//新しいメッシュを作成して同じものをセット
			Mesh newmesh		= new Mesh();
			// Copying vertices, uv and triangles gives each object its own mesh, so its vertex
			// colours don't touch the primitive's shared mesh.
			newmesh.vertices	= ((MeshFilter)tmp.GetComponent(typeof(MeshFilter))).sharedMesh.vertices;
			newmesh.uv			= ((MeshFilter)tmp.GetComponent(typeof(MeshFilter))).sharedMesh.uv;
			newmesh.triangles	= ((MeshFilter)tmp.GetComponent(typeof(MeshFilter))).sharedMesh.triangles;
			
			//オブジェクト毎に色を変える
			Color32 col		= new Color32((byte)Random.Range(64,255), (byte)Random.Range(64,255), (byte)Random.Range(64,255), 255);
			// The quad primitive has four vertices, and colors32 must match the vertex count.
			Color32[] color	= new Color32[4];
			color[0] = col;
			color[1] = col;
			color[2] = col;
			color[3] = col;
			newmesh.colors32 = color;
			
			//メッシュを設定する
			MeshFilter newMeshFilter = (MeshFilter)newobj.AddComponent(typeof(MeshFilter));
			newMeshFilter.sharedMesh = newmesh;
			newMeshFilter.sharedMesh.MarkDynamic();
			newMeshFilter.sharedMesh.RecalculateNormals();
			newMeshFilter.sharedMesh.RecalculateBounds();
			
			//位置をずらしながら設定する
			Vector3 pos = newobj.transform.localPosition;
			// newobj has no parent yet, so this is a world position. Setting parent later keeps
			// the world position.
			pos.x = Random.Range(-x, x) + transform.localPosition.x;
			pos.y = Random.Range(-y, y) + transform.localPosition.y;
			pos.z = Random.Range(-z, z) + transform.localPosition.z;
			newobj.transform.localPosition = pos;
			
			//大きさ設定
			newobj.transform.localScale = new Vector3(size, size, size);

			//角度
			Vector3 angles = newobj.transform.eulerAngles;
			// eulerAngles is in degrees, so 90 turns the quad a quarter turn about X.
			angles.x = eulerAngles;
			newobj.transform.eulerAngles = angles;

			//親子化する
			newobj.transform.parent = transform;
			
			//マテリアル
			if(material)
				((Renderer)newobj.GetComponent(typeof(Renderer))).material = material;
		}
		
		// The temporary quad is removed only after its mesh data is copied.
		Object.DestroyImmediate(tmp);		//元のツール削除
	}
}
