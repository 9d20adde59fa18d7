// Stand-ins for the two script runtimes that the game's converted scripts call: Boo's string
// addition and UnityScript's array length.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, object b) => a + b;
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a) => a.Length;
	}
}
