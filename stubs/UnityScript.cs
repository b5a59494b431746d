// Stand-in for the UnityScript and Boo runtimes that Unity ships with its compiled scripts: only the
// builtin that GameControl calls, and the namespace that its `using` names, which needs a type to
// be seen from another assembly.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(int value)
		{
			return value;
		}
	}
}

namespace Boo.Lang.Runtime
{
	internal static class Placeholder
	{
	}
}
