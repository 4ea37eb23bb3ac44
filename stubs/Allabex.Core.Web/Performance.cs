using System;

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
