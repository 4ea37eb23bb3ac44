using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Utils
{
    public static class StringHelper
    {
        public static bool ParseBoolean(string value) { return false; }
        public static string ConvertToBase64String(string text, Encoding encoding) { return null; }
    }
    public static class Utils { public static bool ConvertToBool(object value) { return false; } }
    public static class __ObjectExtensions { public static bool IsNullOrDBNullOrEmpty(this object value) { return false; } }
    public static class PathHelper { public static string ApplicationDataPath { get { return null; } } }
    public static class UriHelper
    {
        public static Uri GetApplicationVirtualPath() { return null; }
        public static string GetRelativeToHost(string virtualPath) { return null; }
    }
}
