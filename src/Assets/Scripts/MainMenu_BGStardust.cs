/*
 * Scrolls a background object along local X with iTween to x over time seconds at a linear pace,
 * then snaps it back to X 0 and repeats; nothing moves if time is zero or less.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class MainMenu_BGStardust : MonoBehaviour
{
	public float	x;
	public float	time;
	
	
	//初期化
	public virtual void Start()
	{
		//独立している為、カウントを止めず独自に処理する
		if(time > 0)
			moveEffect();
	}
	
	
	//移動演出(X軸内側回転)
	public virtual void moveEffect()
	{
		//とりあえず。シンプル表記
		iTween.MoveTo(gameObject, iTween.Hash("x", x, "time", time, "islocal", true, "easeType", "linear", "oncomplete", "moveComp"));
	}
	
	//移動演出(X軸内側回転)
	protected virtual void moveComp()
	{
		Vector3 pos = gameObject.transform.localPosition;
		pos.x = 0;		//ループするように内側へ移動させる
		gameObject.transform.localPosition = pos;
		
		// Starting the tween again from X 0 keeps the scroll looping without end.
		moveEffect();
	}
}
