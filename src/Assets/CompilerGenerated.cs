using System;

namespace CompilerGenerated
{
	// Boo の callable: 引数なしの処理 (void())
	[Serializable]
	public sealed class Callback : CallableAction
	{
		public Callback (Action action) : base (action) {
		}
	}

	// Boo の callable: id を受け取る処理 (void(int id))、args[0] が id
	[Serializable]
	public sealed class IdCallback : CallableAction
	{
		/// <summary>
		/// Only args[0] is read; Convert.ToInt32 accepts any convertible numeric or string id.
		/// </summary>
		public IdCallback (Action<int> action) : base (args => action (Convert.ToInt32 (args[0]))) {
		}
	}
}
