using System;
using System.Reflection;

namespace Allabex.Core.ResourceProvider
{
    public class __Icon { }
    public static class ResourceProvider
    {
        public static void AddResourceAssembly(Assembly[] assemblies) { }
        public static __Icon LoadIconFromImage(string imageName) { return null; }
    }
}
