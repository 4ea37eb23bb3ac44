using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Allabex.Core.Web.Utils
{
    public static class WebPathHelper
    {
        public static string ClientCalculationsPath { get { return null; } }
        /// <summary>
        /// Каталоги выгрузки: полный и относительно каталога данных приложения
        /// </summary>
        public static string ExportTempPath { get { return System.IO.Path.Combine(Allabex.Core.Utils.PathHelper.ApplicationDataPath, ExportOutputRelativePath); } }
        public static string ExportOutputRelativePath { get { return "Export"; } }
        public static string ImportTempPath { get { return null; } }
        public static string ApplicationPhysicalPath { get { return null; } }
    }
    public static class PlatformPageHelper
    {
        public static Dictionary<string, object> GetUsedResourceIcons() { return null; }
        public static void DeclareNoCache(Page page) { }
    }
}
