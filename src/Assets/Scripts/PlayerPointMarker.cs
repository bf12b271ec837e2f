/*
 * Marks a player position and stores the ID of the unit it controls; the ID starts at -1 until one
 * is assigned.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class PlayerPointMarker : MonoBehaviour
{
	public int	selectUnitID;	//操作ユニットID
	
	
	//初期化
	public PlayerPointMarker()
	{
		selectUnitID	= -1;
	}
}
