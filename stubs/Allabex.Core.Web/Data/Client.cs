using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Data.Client
{
    public abstract class __DbAccess { }
    public static class DataProvider
    {
        public static void RegisterDbAccess<T>(bool flag) where T : __DbAccess, new() { }
        public static DbConnection GetOpenConnection(Allabex.Core.Data.CommandArguments args) { return null; }
    }
}
