using System;

namespace Allabex.Core.Native.Cross
{
	public static class Platform { public static bool IsUnix { get { return false; } } }
}
