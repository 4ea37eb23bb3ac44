using System;
using System.Data;
using Allabex.Core.Data;

namespace Allabex.Svod.DomainPresenters.Tasks
{
    public static class PlannerTasks
    {
        /// <summary>
        /// Значения атрибутов создаваемого отчета из тайминга (LINK_ATTRIBUTE, VALUE)
        /// </summary>
        public static void FillSavedFormAttributesFromPlanner(Allabex.Core.Tasks.TaskState state, DataSource dataSource, Allabex.Svod.DomainModels.Report.SavedForm.ReportModel.NewReportDescription description, DataTable attributes, DataSet dictAttributes)
        {
            description.AttributeEditTable = attributes;
        }
    }
    public static class NavigatorTasks { public static void OpenBaseDictionaryList(DataSource dataSource, Allabex.Core.__NullOnly p2, string dictionaryName) { } }
    public static class SavedFormTasks
    {
        public static void OpenSavedFormByHyperLink(Allabex.Svod.DomainModels.Options.Reporting.PrintOptionsModel printOptions, string hrefValue, DataSource dataSource) { }
    }
    public static class EgrulTasks
    {
        public static object GetMacroAnswerFromEGRUL(Allabex.Core.Tasks.TaskState state, string serviceUrl, string searchCode, string licenseKey, string modeBP) { return null; }
    }
}
