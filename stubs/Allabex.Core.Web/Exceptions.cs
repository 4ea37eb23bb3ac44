using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Exceptions
{
    public class AuthorizationException : Exception { public AuthorizationException(string message) : base(message) { } }
    public static class ExceptionUtils
    {
        public static void SaveAndShowError(string message, Exception ex) { }
        public static void SaveError(string message, Exception ex) { }
    }
}
