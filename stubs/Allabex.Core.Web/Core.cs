using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core
{
    public class __NullOnly { }
    public class ApplicationContext
    {
        public static ApplicationContext Current { get; set; }
        public Allabex.Core.Collections.ICollectionStore UserSession { get { return null; } }
        public bool NonAuthorizedApplication { get { return false; } }
        public bool IsAnonymousUser { get { return false; } }
        public Allabex.Core.Data.ConnectionSettings ConnectionSettings { get; set; }
        public Allabex.Core.Data.DataSource MainDataSource { get { return null; } }
        public bool IsMonoFramework() { return false; }
        public bool IsDebugBuild { get { return false; } }
        public string ApplicationVersion { get { return null; } }
        public string UserName { get; set; }
    }
    public class WebApplication
    {
        public static WebApplication Current { get { return null; } }
        public static int LoggedUsersCount { get { return 0; } }
        public static __UsersActivityCollection UsersActivity { get { return null; } }
        public bool EsiaAuthentificationEnabled { get; set; }
        public Allabex.Core.Web.WebAuthorizationPolicy WebAuthorizationPolicy { get { return 0; } }
        public string UserSessionID { get; set; }
    }
    public class __UserActivityEntry { public string Key1 { get { return null; } } }
    public class __UsersActivityCollection : IEnumerable<__UserActivityEntry>
    {
        public int Count { get { return 0; } }
        public IEnumerator<__UserActivityEntry> GetEnumerator() { return null; }
        IEnumerator IEnumerable.GetEnumerator() { return null; }
    }
}
