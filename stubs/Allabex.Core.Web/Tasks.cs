using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Tasks
{
    public class __Task { public object Execute(params object[] args) { return null; } }
    public class __TaskCollection { public __Task this[string name] { get { return null; } } }
    public static class TaskProvider { public static __TaskCollection Tasks { get { return null; } } }
    public class TaskState { public string ResultText { get { return null; } } }
}
