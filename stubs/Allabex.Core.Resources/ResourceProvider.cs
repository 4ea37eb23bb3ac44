using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.ResourceProvider
{
    public class __Icon { }
    public static class ResourceProvider
    {
        public static void AddResourceAssembly(Assembly[] assemblies) { }
        public static __Icon LoadIconFromImage(string imageName) { return null; }
    }
}
