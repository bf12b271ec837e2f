using Boo.Lang;

public class CallableAction : ICallable
{
	private System.Action _action;

	public CallableAction (System.Action action) {
		_action = action;
	}

	public object Call (object[] args) {
		_action ();
		return null;
	}
}
