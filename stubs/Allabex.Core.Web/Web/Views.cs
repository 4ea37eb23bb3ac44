using System;
using System.Web.UI;

namespace Allabex.Core.Web.Views
{
    public class __WebViewBase : Page
    {
        public virtual WebViewConfig Config { get { return null; } }
        protected virtual void OnGlobalObjectCreated(Allabex.Core.Serialization.Json.JavaScriptObjects.JavaScriptObject globalObject) { }
    }
    public class WebViewConfig { public bool PreventLoadRenderer { get; set; } }
    public class __OutcomeInfo { public Allabex.Core.Data.DataSource DataSource { get { return null; } } }
    public class Workspace : __WebViewBase
    {
        public static void Logout(string message) { }
        public __OutcomeInfo OutcomeInfo { get { return null; } }
        protected virtual object OnDebugEvent(string eventId) { return null; }
        public virtual string ReportIssue(Allabex.Core.Tracker.BundledIssue issue) { return null; }
    }
    public class OutcastView : __WebViewBase { }
    public class ThrowOutView : __WebViewBase
    {
        protected virtual System.Collections.Specialized.StringDictionary ProcessSmartLink(Allabex.Core.Collections.ObjectAttributeDictionary srcDict) { return null; }
    }
}
