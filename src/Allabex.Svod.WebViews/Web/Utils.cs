using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Identifiers;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.Web.Utils
{
    public static class PerformanceUtils
    {
        public static bool HasPerformanceIssues(Allabex.Core.Performance.PerformanceIssueSeverity severity) { return false; }
        public static void SetSvodGlobals(Allabex.Core.Serialization.Json.JavaScriptObjects.JavaScriptObject globalObject) { }
    }
    public static class PrintUtils { public static string RemoveRestrictedJsonChars(string text) { return null; } }
}
