/*
 * Destroys its GameObject endTime seconds after Start through an added TimerFunc_Simple, or when
 * end is called; an endTime of 0 sets no timer.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Effect : MonoBehaviour
{
	public float endTime;
	
	public void Start()
	{
		if(endTime != 0)
		{
			TimerFunc_Simple timerClass = gameObject.AddComponent(typeof(TimerFunc_Simple)) as TimerFunc_Simple;
			timerClass.setFunc(new CallableAction(() => {Destroy(this.gameObject);}), endTime);
		}
	}
	
	public void end() {Destroy(this.gameObject);}
}

