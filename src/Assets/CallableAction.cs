/*
 * Wraps either a parameterless delegate or one taking an object array as a Boo ICallable. Call
 * runs the array form when it was set through withArgs, otherwise the parameterless one, and
 * always returns null.
 */
using System;
using Boo.Lang;

// 処理を ICallable として渡すためのラッパー (引数なしの処理、または引数を受け取る処理)
[Serializable]
public class CallableAction : ICallable
{
	private System.Action _action;
	readonly Action<object[]> _argsAction;

	public CallableAction (System.Action action) {
		_action = action;
	}

	// 引数を受け取る処理 (delegate { } はどちらの形にもなるため、公開のコンストラクタは引数なしの形だけ)
	protected CallableAction (Action<object[]> action) {
		_argsAction = action;
	}

	public static CallableAction withArgs (Action<object[]> action) {
		return new CallableAction (action);
	}

	public object Call (object[] args) {
		if (_argsAction != null) _argsAction (args);
		else _action ();
		return null;
	}
}
