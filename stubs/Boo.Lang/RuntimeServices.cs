// Stand-in for Boo's runtime (Boo.Lang.Runtime.RuntimeServices; the NuGet package Boo.Lang is not served): only op_Addition.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string) return string.Concat(lhs, rhs);
			throw new System.InvalidOperationException("op_Addition: unsupported operands " + lhs + ", " + rhs);
		}
	}
}
