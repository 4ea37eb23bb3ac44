using System;

namespace Allabex.Svod.DomainModels.Report.ReportCalculations
{
    public class __AutoFillResult { public int ErrorID { get { return 0; } } public string OutputMessage { get { return null; } } }
    public static class ReportCalculationsModel
    {
        public static __AutoFillResult AutoFill(Allabex.Core.Tasks.TaskState state, Allabex.Svod.DomainObjects.ModelIdentifiers.Report.ReportCalculations.SavedFormAutoFillContext context) { return null; }
    }
}
