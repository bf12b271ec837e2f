/*
 * Destroys its GameObject endTime seconds after Awake, using a TimerFunc_Simple added to the same
 * object.
 */
using System;
using UnityEngine;

// ユニット破損用爆発エフェクト
[Serializable]
public class Explosion_Unit : MonoBehaviour
{
	public float endTime = 1;
	
	// 初期化
	public void Awake()
	{
		TimerFunc_Simple timerClass = gameObject.AddComponent(typeof(TimerFunc_Simple)) as TimerFunc_Simple;
		timerClass.setFunc(new CallableAction(() => {Destroy(this.gameObject);}), endTime);
	}
}
