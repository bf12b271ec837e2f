/*
 * Runs callbacks after a delay with coroutines, using a ring of slots whose index is the id.
 * setFunc takes the next slot in turn, cancels whatever it held and returns its id. onFunc stores
 * the callback, the duration and the real start time in that slot. pauseAllFunc uses them to work
 * out what time is left, and startAllFunc restarts with that remainder. setLength stops all
 * pending callbacks, so call it before handing out ids.
 */
using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class TimerFunc : MonoBehaviour
{
	/// <summary>
	/// All five arrays are parallel and indexed by id. With the default length of 1, each setFunc
	/// cancels the one before it.
	/// </summary>
	private	Coroutine[]				_coroutines = new Coroutine[1];	//削除の為のコルーチン保存
	private	float[]					_startTimes = new float[1];		//現在の時間参照の為
	private	int						_countID = 0;					//関数呼び出しの為の番号
	private	Boo.Lang.ICallable[]	_savefunc = new Boo.Lang.ICallable[1];//引数付きの場合に必要
	private	float[]					_saveTime = new float[1];		//引数付きの場合に必要
	private	float[]					_savePauseTime = new float[1];	//ポーズされた時間の保存


	//番号変更(優先だが登録重複時は非推奨)
	public virtual void setLength(int length)
	{
		stopAllFunc();
		
		_coroutines = new Coroutine[length];
		_startTimes = new float[length];
		_savefunc = new Boo.Lang.ICallable[length];
		_saveTime = new float[length];
		_savePauseTime = new float[length];
		_countID = 0;	//一時停止の再生時のみ既存データが無くてはならないので、別途、関数内で着火の事
	}
	
	
	//遅延関数((1秒なので重複可能なので例外で最大-1が帰るので注意))(void)
	public virtual int setFunc(Boo.Lang.ICallable func, float time)
	{
		// With length 3, the fourth call reuses id 0 and cancels its callback if it is still
		// pending. A time of zero or less runs the callback at once but still uses up an id.
		stopFunc(_countID);		//過去データを先に消す
		
		//時間が正かどうか
		if(time > 0)
			_coroutines[_countID] = StartCoroutine(onFunc(_countID, time, func));	//遅延関数を呼ぶ
		else
			func.Call(new object[0]);	//その場関数
		
		//ID保存
		int id	= _countID;
		_countID++;
		
		//再利用
		if(_countID >= _coroutines.Length)
			_countID = 0;
		
		return id;
	}
	
	//遅延関数のキャンセル
	public virtual void stopFunc(int id)
	{
		//停止
		if(_coroutines[id] != null)
			StopCoroutine(_coroutines[id]);
		
		//空にする
		_coroutines[id] = null;
		_savefunc[id] = null;
		_saveTime[id] = 0;
		_startTimes[id] = 0;
	}
	
	//遅延関数のキャンセル(上記は重複が有ればすでに止まっているので、下記を利用願います)
	public virtual void stopAllFunc()
	{
		int	length	= _coroutines.Length;
		
		for(int i = 0; i < length; i++)
			stopFunc(i);
	}
	
	
	//一時停止
	public virtual void pauseAllFunc()
	{
		float	nowTime	= Time.realtimeSinceStartup;
		int	length	= _coroutines.Length;
		for(int i = 0; i < length; i++)
		{
			// -1 marks slots that have nothing to resume.
			_savePauseTime[i] = -1;			//nullを入れれないので
			
			if(_coroutines[i] != null)	//インデックスが作られていれば
			{
				StopCoroutine(_coroutines[i]);	//停止する
				// Remaining time is the stored duration minus real time elapsed. A 10 s timer
				// started at 100 s and paused at 103 s keeps 7.
				_savePauseTime[i] = _saveTime[i] - (nowTime - _startTimes[i]);	//ポーズ位置を保存
				
				//現在時間が逆の現象を修正(0.001で処理しているのにもかかわらず、微かに過去になっている)
				if(_savePauseTime[i] <= -0.0001f)
					_savePauseTime[i] = 0;
			}
		}
	}
	
	//一時停止の再生(全体)
	//※１０秒の場合は、一時停止時に残り７秒なら、３秒になって再生されて、消えずに残ったままです
	public virtual void startAllFunc()
	{
		int	length	= _coroutines.Length;
		// This relies on pauseAllFunc having filled _savePauseTime.
		for(int i = 0; i < length; i++)
			if(_coroutines[i] != null && _savePauseTime[i] != -1)
				if(_savePauseTime[i] > 0)
					_coroutines[i] = StartCoroutine(onFunc(i, _savePauseTime[i], _savefunc[i]));	//元の番号で再開
				else
				{
					// The slot is cleared before the callback runs, so the callback can schedule
					// new timers.
					_coroutines[i] = null;
					_saveTime[i]   = 0;
					_startTimes[i] = 0;
					_savefunc[i].Call(new object[0]);
				}
	}
	
	
	//経過時間を得る
	public virtual float getTimeElapsed(int id)
	{
		// A start time of 0 means no timer is running in this slot.
		if(_startTimes[id] == 0)							//startされずにそのまま呼ばれている事を想定
			return 0;
		else
			return Time.realtimeSinceStartup - _startTimes[id];
	}

	
	//コルーチン処理
	private IEnumerator onFunc(int id, float time, Boo.Lang.ICallable func)	//id, 時間, 関数
	{
		_savefunc[id]	= func;
		// On resume this holds the remainder, so a second pause subtracts from that remainder and
		// not from the first duration.
		_saveTime[id]	= time;
		_startTimes[id]	= Time.realtimeSinceStartup;
		
		//待機
		yield return new WaitForSeconds(time);
		
		//停止
		stopFunc(id);
		
		// stopFunc has already freed the slot, so a callback set to null just ends the coroutine.
		if(func != null)
		{
			//速さが違う為、一々独自に記述
			func.Call(new object[0]);
		}
	}

	//Error防止
	public virtual void OnDestroy()
	{
		stopAllFunc();
	}
}
