/*
 * Wraps a parameterless Action as an ICallable; Call ignores its arguments and returns null.
 */
using System;
using Boo.Lang;

public class ActionCallable : ICallable {
	Action _action;

	public ActionCallable (Action action) {
		_action = action;
	}

	public object Call (object[] args) {
		_action ();
		return null;
	}
}
