/*
 * Adapts a delegate to ICallable, so it can be passed to Action_Roop.setUpdateFunc.
 */
using Boo.Lang;
using System;

public class CallableFunc : ICallable
{
	private readonly Func<object[], object> _func;

	public CallableFunc(Func<object[], object> func)
	{
		_func = func;
	}

	public object Call(object[] args)
	{
		// Passes the argument array through unchanged and returns the delegate's result.
		return _func(args);
	}
}
