using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Serialization.Json.JavaScriptObjects
{
    public class JavaScriptObject { public void Set(string name, object value) { } }
    public class JavaScriptString { }
}
