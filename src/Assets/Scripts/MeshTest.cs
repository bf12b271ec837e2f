/*
 * Sets the four UVs of this object's mesh to one cell of a grid that splits the texture into
 * xLength columns and yLength rows. x and y choose the cell, with y counted down from the top.
 */
using UnityEngine;//コードの中で「Using」する（他のコードも使えるようにした宣言）必要があるものです。
using Boo.Lang;
using System;

[System.Serializable]//Unityの都合によりこれがなければ動きません（値が消えてしまう等の不具合が発生します）
public class MeshTest : MonoBehaviour {
    public bool @lock=true;
    public int x = 0;
    public int y = 0;
    public int xLength = 1;
    public int yLength = 1;
	
	public void meshCombine(){
		// For example, xLength 4 gives a cell width of 0.25, and x=2 then puts the left edge at
		// 0.5.
		float _xLength=((float)(1/Convert.ToDouble(xLength)));
		float _yLength=((float)(1/Convert.ToDouble(yLength)));
		float xPosition = _xLength * x;
		float yPosition = _yLength * y;

		Vector2[] uv = new Vector2[4];

		//左上
		uv[0].x=0+xPosition;
		// With yLength 2 and y=0, the V values run from 0.5 to 1, which is the top half.
		uv[0].y=(1-_yLength) - yPosition;
		//右上
		uv[2].x=0+_xLength + xPosition;
		uv[2].y=1-_yLength - yPosition;
		//左下
		uv[3].x=0 + xPosition;
		uv[3].y=1-0 - yPosition;
		//右下
		uv[1].x=0+_xLength + xPosition;
		uv[1].y=1-0 - yPosition;

		//オブジェクトにuv情報の書込
		MeshFilter mf = ((MeshFilter)gameObject.GetComponent(typeof(MeshFilter)));
		// Reading .mesh gives this object its own mesh copy, so other objects sharing the mesh
		// keep their UVs.
		mf.mesh.uv = uv;
	}
}
