// Stand-in for Unity's Boo runtime library (Boo.Lang): the callable interface, the Hash table
// and the runtime services that UnityScript-converted code calls.
using System;
using System.Collections;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}

	[Serializable]
	public class Hash : Hashtable
	{
		public Hash() { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's truth: null, false, 0 and the empty string are false; a destroyed Unity object too
		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool b) return b;
			if (o is string s) return s.Length != 0;
			if (o is UnityEngine.Object uo) return uo;
			if (o is IConvertible c && o.GetType().IsPrimitive) return c.ToDouble(null) != 0;
			return true;
		}

		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object ua) return ua == (b as UnityEngine.Object) && (b == null || b is UnityEngine.Object);
			if (b is UnityEngine.Object ub) return ub == (a as UnityEngine.Object) && a == null;
			if (a == null || b == null) return a == b;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		static bool IsNumber(object o) { return o.GetType().IsPrimitive && !(o is bool) && !(o is char); }

		public static string op_Addition(string a, string b) { return a + b; }

		public static string op_Addition(string a, object b) { return a + b; }

		public static string op_Addition(object a, string b) { return a + b; }
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a) { return a.Length; }
	}

	public static class UnityBuiltins
	{
		// UnityScript's parseInt of a number: its whole part
		public static int parseInt(float value) { return (int)value; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o) { return ((IEnumerable)o).GetEnumerator(); }

		// UnityScript writes a changed loop variable back to the collection; over keys and children nothing is written
		public static void Update(IEnumerator e, object newValue) { }
	}
}
