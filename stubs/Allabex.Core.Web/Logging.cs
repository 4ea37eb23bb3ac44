using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Logging
{
    public interface __ILog
    {
        void InfoFormat(string format, params object[] args);
        void Error(string message, Exception ex);
        void Warn(string message, Exception ex);
    }
    public interface ITextLogger { void Trace(string message); }
    public static class Loggers { public static __ILog Main { get { return null; } } }
}
