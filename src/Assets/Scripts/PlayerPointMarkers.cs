/*
 * Holds only the Inspector flag _lineSetting, which defaults to true; its OnValidate hook does
 * nothing.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class PlayerPointMarkers : MonoBehaviour
{
	public bool _lineSetting = true;
	
	
	//インスペクタ補正かけ
	public virtual void OnValidate()
	{
	}
}
