// Заглушка платформы Allabex.Core.Native.Cross: сведения о платформе.
using System;

namespace Allabex.Core.Native.Cross
{
	public static class Platform
	{
		public static bool IsUnix
		{
			get { return Environment.OSVersion.Platform == PlatformID.Unix; }
		}
	}
}
