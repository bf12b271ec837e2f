/*
 * Holds an on/off state for one unit action and forwards changes to registered callbacks. action()
 * toggles the state when select mode allows it. on() and off() set the flag before running their
 * callback. switchMode only forwards its flag, and setActionActive changes the state without
 * running any callback.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Action_Base : MonoBehaviour
{
	private bool _selectMode;

	private bool _actionActive;

	private ICallable _onFunc;

	private ICallable _offFunc;

	private ICallable _switchFunc;

	public Action_Base()
	{
		// Select mode starts enabled, so action() works unless setSelectMode(false) is called.
		_selectMode = true;
	}

	public virtual void setOnFunc(ICallable func)
	{
		_onFunc = func;
	}

	public virtual void setOffFunc(ICallable func)
	{
		_offFunc = func;
	}

	public virtual void setSwitchFunc(ICallable func)
	{
		_switchFunc = func;
	}

	public virtual bool getActionActive()
	{
		return _actionActive;
	}

	public virtual void setActionActive(bool flag)
	{
		_actionActive = flag;
	}

	public virtual void setSelectMode(bool flag)
	{
		_selectMode = flag;
	}

	public virtual void on()
	{
		_actionActive = true;
		if (_onFunc != null)
		{
			_onFunc.Call(new object[0]);
		}
	}

	public virtual void off()
	{
		_actionActive = false;
		if (_offFunc != null)
		{
			_offFunc.Call(new object[0]);
		}
	}

	public virtual void action()
	{
		bool checkTrue = true;
		// With select mode off, action() does nothing. on() and off() can still be called
		// directly.
		if (_selectMode != checkTrue)
		{
			return;
		}
		if (!_actionActive)
		{
			on();
		}
		else
		{
			off();
		}
	}

	public virtual void switchMode(bool flag)
	{
		if (_switchFunc != null)
		{
			_switchFunc.Call(new object[] { flag });
		}
	}
}
