using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Storage;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.UnderwayMessaging;
using Allabex.Svod.DomainModels.Report.SavedForm;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm;

namespace Allabex.Svod.DomainPresenters.Tasks
{
    public static class PlannerTasks
    {
        public static void FillSavedFormAttributesFromPlanner(Allabex.Core.Tasks.TaskState state, DataSource dataSource, Allabex.Svod.DomainModels.Report.SavedForm.ReportModel.NewReportDescription description, DataTable attributes, DataSet dictAttributes) { }
    }
    public static class NavigatorTasks { public static void OpenBaseDictionaryList(DataSource dataSource, Allabex.Core.__NullOnly p2, string dictionaryName) { } }
    public static class SavedFormTasks
    {
        /// <summary>
        /// Открывает отчет гиперссылки (LINK сохраненной формы)
        /// </summary>
        public static void OpenSavedFormByHyperLink(Allabex.Svod.DomainModels.Options.Reporting.PrintOptionsModel printOptions, string hrefValue, DataSource dataSource)
        {
            var report = SimpleModelProvider.ResolveModel<ReportModel>(dataSource, new ReportIdentifier { SavedFormLink = int.Parse(hrefValue) });
            report.Store();
            report.GetData();
            AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.OpenView, null, null, "SavedFormView", report.Data.Tables[0].Rows[0]["NAME"], report.Data);
        }
    }
    public static class EgrulTasks
    {
        public static object GetMacroAnswerFromEGRUL(Allabex.Core.Tasks.TaskState state, string serviceUrl, string searchCode, string licenseKey, string modeBP) { return null; }
    }
}
