/*
 * Hides every numbered marker child by turning off its LineRenderer and MeshRenderer; the
 * _lineSetting flag and the empty OnValidate add no behaviour.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class MovePointMarkers : MonoBehaviour
{
	public bool _lineSetting = true;
	
	
	//インスペクタ補正かけ
	public virtual void OnValidate()
	{
	}
	
	
	//すべて消す
	public virtual void allHide()
	{
		int childCount = transform.childCount;
		for(int i = 0; i < childCount; i++)
		{
			// Children must be named "1" through childCount, so with 3 children it looks up "1",
			// "2" and "3".
			Transform obj = transform.Find("" + (i+1));
			((LineRenderer)obj.gameObject.GetComponent(typeof(LineRenderer))).enabled = false;
			((MeshRenderer)obj.gameObject.GetComponent(typeof(MeshRenderer))).enabled = false;
		}
	}
}
