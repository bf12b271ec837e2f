/*
 * Delays a callback with a coroutine and keeps a handle only to the newest one. Each setFunc
 * raises _count and tags its coroutine with it. Older coroutines still fire, but only the newest
 * clears the handle, so stopFunc cancels just the newest one.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class TimerFunc_Simple : MonoBehaviour
{
	private Coroutine	_coroutine;	//コルーチン
	private int			_count;			//最後に登録した遅延関数の番号
	
	
	//遅延関数((1秒なので重複可能)(void)
	public virtual void setFunc(Boo.Lang.ICallable func, float time)
	{
		_coroutine = StartCoroutine(onFunc(time, func, ++_count));	//遅延関数を呼ぶ
	}
	
	//遅延関数のキャンセル
	public virtual void stopFunc()
	{
		//停止
		if(_coroutine != null)
		{
			StopCoroutine(_coroutine);
			_coroutine = null;
		}
	}
	
	
	//コルーチン処理
	private IEnumerator onFunc(float time, Boo.Lang.ICallable func, int id)	//時間, 関数, 番号
	{
		//待機
		yield return new WaitForSeconds(time);
		
		//停止
		if(id == _count)	//後から登録された遅延関数は止めない
			stopFunc();
		
		if(func != null)
		{
			//速さが違う為、一々独自に記述
			func.Call(new object[0]);
		}
	}

	//Error防止
	public virtual void OnDestroy()
	{
		stopFunc();
	}
}
