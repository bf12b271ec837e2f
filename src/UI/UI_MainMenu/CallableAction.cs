using System;
using Boo.Lang;

internal class CallableAction : ICallable
{
	readonly Action<object[]> _action;

	public CallableAction(Action<object[]> action)
	{
		_action = action;
	}

	public object Call(object[] args)
	{
		_action(args);
		return null;
	}
}
