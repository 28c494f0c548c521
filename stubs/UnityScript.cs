// Stand-in for the UnityScript runtime (Boo.Lang and UnityScript.Lang): the two helpers the
// converted scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's + on two strings: joins them.</summary>
		public static string op_Addition(string left, string right)
		{
			return left + right;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>A whole number as a float.</summary>
		public static float parseFloat(int value)
		{
			return value;
		}
	}
}
