using System;
using System.Collections.Generic;
using System.Text;
using Allabex.Core.Data;

namespace Allabex.Svod.EOD.Models.Utils
{
    public class __ImportResult { public StringBuilder Protocol { get { return null; } } }
    public static class ImportHelper
    {
        public static __ImportResult ImportAndGetProtocol(DataSource dataSource, string data, bool checkks, List<Allabex.Core.Collections.SerializableDictionary<string>> signdata, int newVersion, bool readyStatus, bool flag, string tempPath, string s) { return null; }
        public static __ImportResult ImportAndGetProtocol(DataSource dataSource, string data, string inn, string oktmo, string signature, bool checkks, int newVersion, bool readyStatus, bool calc, string tempPath, string s1, string s2, string s3, Allabex.Core.__NullOnly o) { return null; }
        public static __ImportResult ImportAndGetProtocol(DataSource dataSource, string data, string signature, string tempPath, Allabex.Core.Collections.SerializableDictionary<string> srcDescription, Allabex.Core.Collections.SerializableDictionary<string> reportActions) { return null; }
    }
    public static class EodHelper { public static bool CheckUserLink(DataSource dataSource, out string error) { error = null; return true; } }
}
