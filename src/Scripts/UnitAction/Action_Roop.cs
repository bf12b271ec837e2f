/*
 * Unity component that calls an assigned callable once per frame, with an empty argument array.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Action_Roop : MonoBehaviour
{
	private ICallable _func;

	public virtual void setUpdateFunc(ICallable func)
	{
		_func = func;
	}

	public virtual void Update()
	{
		// The callable must be set with setUpdateFunc before the first frame runs.
		_func.Call(new object[0]);
	}
}
