using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Data
{
    [Serializable]
    public class DataSource : ICloneable
    {
        public ConnectionSettings Connection { get; set; }
        public LicensingMode LicensingMode { get; set; }
        public int Id { get { return 0; } }
        public object Clone() { return null; }
    }
    [Serializable]
    public class ConnectionSettings
    {
        public DataSourceTypes DataSourceType { get; set; }
        public string Server { get; set; }
        public string DataBase { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ComplexMask { get { return null; } }
    }
    public enum DataSourceTypes { MySql }
    public enum LicensingMode { Dbf, NoLicense, UserAudit }
    public class CommandArguments { public CommandArguments(DataSource dataSource) { } }
}
