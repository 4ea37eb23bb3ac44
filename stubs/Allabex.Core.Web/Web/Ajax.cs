using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Web.Ajax
{
    public class AjaxMethodResult
    {
        public static AjaxMethodResult Current { get { return null; } }
        public void AddServerMessage(Allabex.Core.Web.Ajax.UnderwayMessaging.AjaxServerMessageType type, Allabex.Core.__NullOnly a, Allabex.Core.__NullOnly b, string name, params object[] args) { }
    }
}
