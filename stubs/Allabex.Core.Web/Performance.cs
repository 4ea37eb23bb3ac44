using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Performance
{
    public enum PerformanceIssueSeverity { Critical }
    public static class PerformanceData
    {
        public static void Initialize() { }
        public static bool Enabled { get { return false; } }
        public static void Log(string counter, int value, string category) { }
    }
}
