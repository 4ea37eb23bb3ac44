using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Web.Services
{
    public class Handler : System.Web.Services.WebService
    {
        protected void InitConnectionSettings(string user, string password) { }
        public virtual Allabex.Core.Serialization.Json.JavaScriptConverter[] ReturnValueSerializers { get { return null; } }
        protected virtual string ContentType { get { return null; } }
        protected virtual void RetreiveParameters(object[] args, ParameterInfo[] pi) { }
        protected string RequestedJSON { get { return null; } }
        public virtual string SessionID { get { return null; } }
    }
}
