using System;
using System.Reflection;

namespace Allabex.Core.Reflection
{
    public static class ReflectionHelper { public static Assembly GetAssembly(string name) { return null; } }
}
