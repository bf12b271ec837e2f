/*
 * Endlessly moves a menu background object with iTween. Start records its local start x and y,
 * then moveEffect and moveEffect2 keep calling each other through oncomplete. Each pass drifts
 * toward the start x minus one for delay seconds, runs off to x 33 over 10 seconds, then jumps to
 * x -33.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class MainMenu_BgUnitMove : MonoBehaviour
{
	public int	delay;	//待機時間
	private	float	_x;
	private	float	_y;
	
	
	//初期化
	public virtual void Start()
	{
		//初期位置
		_x	= transform.localPosition.x;
		_y	= transform.localPosition.y;
		
		//独立している為、カウントを止めず独自に処理する
		moveEffect();
	}
	
	
	//移動演出(X軸内側回転)
	public virtual void moveEffect()
	{
		//とりあえず。シンプル表記
		iTween.MoveTo(gameObject, iTween.Hash("x", _x - 1, "time", delay, "islocal", true, "easeType", "linear"));
		iTween.MoveTo(gameObject, iTween.Hash("x", 33, "y", _y, "time", 10, "delay", delay, "easeType", "easeInQuad", "islocal", true, "oncomplete", "moveEffect2"));
	}
	
	//移動演出(X軸内側回転)
	protected virtual void moveEffect2()
	{
		Vector3 pos = gameObject.transform.localPosition;
		pos.x = -33;		//ループするように内側へ移動させる
		gameObject.transform.localPosition = pos;
		
		//ランダムで出る感じが欲しいので別途
		delay = 15;
		
		// Because delay is fixed at 15, every later pass waits 15 seconds before easing in to x
		// -15 over 5 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("x", -15, "time", 5, "delay", delay, "easeType", "easeOutQuad", "islocal", true, "oncomplete", "moveEffect"));
	}
}
