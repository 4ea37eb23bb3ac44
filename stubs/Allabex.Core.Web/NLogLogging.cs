using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.NLogLogging
{
    public static class NLogDbConfigurator { public static void Configure<TConnection>() where TConnection : DbConnection, new() { } }
}
