using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Identifiers;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static class LoadDataModel2
    {
        public static DataSet GetCalculatedOptionsValues(Allabex.Core.__NullOnly ctx, DataSource dataSource, params string[] optionNames) { return null; }
        public static string UserScheduleCheck() { return null; }
        public static string ForcedLogoutCheck(Allabex.Core.__NullOnly ctx, DataSource dataSource, string login) { return null; }
        public static DataSet CheckReportsOnStart(Allabex.Core.__NullOnly ctx, DataSource dataSource) { return null; }
        public static DataSet GetDictAttributes(Allabex.Core.__NullOnly ctx, DataSource dataSource) { return null; }
        public static DataSet GetDictSavedFormStatuses(Allabex.Core.__NullOnly ctx, DataSource dataSource) { return null; }
        public static DataSet PlannigTasks(Allabex.Core.__NullOnly ctx, DataSource dataSource) { return null; }
        public static int GetPlanningStatus(Allabex.Core.__NullOnly ctx, DataSource dataSource) { return 0; }
        public static string GetStringOption(Allabex.Core.__NullOnly ctx, DataSource dataSource, string optionName) { return null; }
        public static int GetDocumentsForCheckCount() { return 0; }
        public static DataTable GetDictForms() { return null; }
        public static string Get243NState(Allabex.Core.__NullOnly ctx, DataSource dataSource, string data) { return null; }
        public static int GetUserLink(Allabex.Core.__NullOnly ctx, DataSource dataSource) { return 0; }
        public static DataTable GetLsfForExport(Allabex.Core.__NullOnly ctx, DataSource dataSource, string xml) { return null; }
    }
    public static class SaveDataModel
    {
        public static void SaveReportNote(Allabex.Core.__NullOnly ctx, DataSource dataSource, int savedFormLink, int noteType, string note) { }
        public static void SaveException(Allabex.Core.__NullOnly ctx, DataSource dataSource, string subject, string description) { }
        public static Allabex.Svod.Utils.Structures.__ProcedureResult SaveExcelClientData(Allabex.Core.__NullOnly ctx, DataSource dataSource, string[] rows) { return null; }
    }
}
