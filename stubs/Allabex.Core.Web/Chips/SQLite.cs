using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Chips.SQLite
{
    public static class Sqlite { public static void Register() { } }
    public class SqliteIssueTracker : Allabex.Core.Tracker.IssueTracker { }
    public class SqliteAccess : Allabex.Core.Data.Client.__DbAccess { }
}
