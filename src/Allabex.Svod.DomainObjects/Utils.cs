using System;
using System.Collections.Generic;
using Allabex.Core.Data;

namespace Allabex.Svod.Utils
{
    public class __LicenseInfo { public int GetIntValue(string key) { return 0; } }
    public class __SvodUserInfo
    {
        public int UserLink { get { return 0; } }
        public int GetUserLink(DataSource dataSource = null) { return 0; }
        public bool ShowSystemNewsOnStartup { get; set; }
        public int ScheduleWarningCounter { get; set; }
        public int ForcedLogoutWarningCounter { get; set; }
        public bool IsAdministrator { get { return false; } }
        public Allabex.Svod.Utils.Enums.DatabaseType DatabaseType { get { return 0; } }
        public string ExportTempPath { get; set; }
        public string ExportOutputRelativePath { get; set; }
        public bool AutoCheckNewDocuments { get { return false; } }
    }
    public static class SvodApplication
    {
        public static __SvodUserInfo CurrentUser { get; set; }
        public static bool HasNeighbors { get; set; }
        public static List<string> ClassifiedIconNames { get; set; }
        public static string ClientCalculationsPath { get; set; }
        public static int ForcedLogoutCheckInterval { get { return 0; } }
        public static int ForcedLogoutMaxWarnings { get { return 0; } }
        public static int ScheduleCheckInterval { get { return 0; } }
        public static int DocumentsCheckInterval { get { return 0; } }
        public static __LicenseInfo LicenseInfo { get { return null; } }
        public static bool IsTestMode { get { return false; } }
        public static Allabex.Core.Collections.SerializableDictionary<string> AdditionalStatistics { get; set; }
    }
}
