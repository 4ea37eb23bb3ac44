using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Web.Scripts
{
    public class PlatformScriptManager : Control
    {
        public static PlatformScriptManager GetCurrent(Page page) { return null; }
        public void RegisterScriptInclude(string key, string url, int priority) { }
    }
}
