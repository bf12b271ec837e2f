using System;
using Boo.Lang;

[Serializable]
public class CallableAction : ICallable
{
	private readonly Action _action;

	public CallableAction(Action action)
	{
		_action = action;
	}

	public object Call(object[] args)
	{
		_action();
		return null;
	}
}
