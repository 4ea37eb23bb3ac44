using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Svod.DomainModels.Dictionary;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Dictionary.SystemDictions;
using Allabex.Svod.DomainPresenters.Presenters.Admin;

namespace Allabex.Svod.DomainPresenters.Tasks
{
    public static class PlannerTasks
    {
        public static void FillSavedFormAttributesFromPlanner(Allabex.Core.Tasks.TaskState state, DataSource dataSource, Allabex.Svod.DomainModels.Report.SavedForm.ReportModel.NewReportDescription description, DataTable attributes, DataSet dictAttributes) { }
    }
    public static class NavigatorTasks
    {
        /// <summary>
        /// Открывает список справочника-сущности
        /// </summary>
        public static void OpenBaseDictionaryList(DataSource dataSource, Allabex.Core.Tasks.TaskState state, string dictionaryName)
        {
            var identifier = new BaseDictionaryIdentifier { Entity = SvodEntityManagerModel.GetEntity(state, dataSource, dictionaryName) };
            DomainProvider.ResolvePresenter<UserAdmPresenter>(dataSource, dictionaryName, identifier).BeginOpen();
        }
    }
    public static class SavedFormTasks
    {
        public static void OpenSavedFormByHyperLink(Allabex.Svod.DomainModels.Options.Reporting.PrintOptionsModel printOptions, string hrefValue, DataSource dataSource) { }
    }
    public static class EgrulTasks
    {
        public static object GetMacroAnswerFromEGRUL(Allabex.Core.Tasks.TaskState state, string serviceUrl, string searchCode, string licenseKey, string modeBP) { return null; }
    }
}
