using System;

namespace Allabex.Svod.Web.Utils
{
    public static class PerformanceUtils
    {
        public static bool HasPerformanceIssues(Allabex.Core.Performance.PerformanceIssueSeverity severity) { return false; }
        public static void SetSvodGlobals(Allabex.Core.Serialization.Json.JavaScriptObjects.JavaScriptObject globalObject) { }
    }
    public static class PrintUtils { public static string RemoveRestrictedJsonChars(string text) { return null; } }
}
