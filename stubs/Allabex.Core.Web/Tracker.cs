using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Tracker
{
    public class PeriodTracker { public PeriodTracker(TimeSpan period) { } public bool Hit() { return false; } }
    public abstract class IssueTracker { public static IssueTracker Current { get; set; } }
    public class BundledIssue { public string UserMessage { get; set; } public string TechnicalDetails { get; set; } }
}
