using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Allabex.Core.Web.Utils
{
    public static class WebPathHelper
    {
        public static string ClientCalculationsPath { get { return null; } }
        public static string ExportTempPath { get { return null; } }
        public static string ExportOutputRelativePath { get { return null; } }
        public static string ImportTempPath { get { return System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Core.Utils.PathHelper.ApplicationDataPath, "ImportTemp")).FullName; } }
        public static string ApplicationPhysicalPath { get { return null; } }
    }
    public static class PlatformPageHelper
    {
        public static Dictionary<string, object> GetUsedResourceIcons() { return null; }
        public static void DeclareNoCache(Page page) { }
    }
}
