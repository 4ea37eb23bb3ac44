using System;
using System.Text.RegularExpressions;

namespace Allabex.Svod.Web.Utils
{
    public static class PerformanceUtils
    {
        public static bool HasPerformanceIssues(Allabex.Core.Performance.PerformanceIssueSeverity severity) { return false; }
        public static void SetSvodGlobals(Allabex.Core.Serialization.Json.JavaScriptObjects.JavaScriptObject globalObject) { }
    }
    public static class PrintUtils
    {
        /// <summary>
        /// Текст без кавычек, обратной косой черты и переводов строк - для значения JSON
        /// </summary>
        public static string RemoveRestrictedJsonChars(string text)
        {
            return Regex.Replace(Regex.Replace(text ?? string.Empty, @"[""\\]", string.Empty), @"\s+", " ").Trim();
        }
    }
}
