// Заглушка платформы Allabex.Core.Reflection.
using System.Reflection;

namespace Allabex.Core.Reflection
{
	public static class ReflectionHelper
	{
		public static Assembly GetAssembly(string name)
		{
			return Assembly.Load(name);
		}
	}
}
