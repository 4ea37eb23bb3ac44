/*
 * Hosts the main workspace page of the web client and the Ajax methods its client scripts call.
 * Most Ajax methods resolve a presenter through DomainProvider and call BeginOpen, or hand off to
 * a task helper, to open a dictionary, monitor, admin or report view. Page setup runs in order:
 * Config decides PreventLoadRenderer, OnInit passes that flag to LoadSvodScripts, and OnLoad marks
 * the response as not cacheable. Other methods clear the user profile, check the planning
 * calendar, list and zip server log files, and follow report hyperlinks. A hyperlink first goes to
 * SavedFormTasks, and only if that throws does it search models already held by ModelSeeker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.Attributes;
using Allabex.Core.Web.Ajax.UnderwayMessaging;
using Allabex.Core.Web.Scripts;
using Allabex.Core.Web.Utils;
using Allabex.Core.Web.Views;
using Allabex.Core.ResourceProvider;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainControllers.Presenters.Debugging;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Storage;
using Allabex.Core.Views.Abstract.Frame;
using Allabex.Core.Views.Abstract.Frame.FrameInfo;
using Allabex.Core.Personalization;
using Allabex.Svod.Utils;
using Allabex.Svod.Utils.Html;
using Allabex.Svod.Utils.Structures.Report.SavedForm;
using Allabex.Svod.Utils.Enums;
using Allabex.Svod.Web.Options;
using Allabex.Svod.Web.Utils;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Dictionary;
using Allabex.Svod.DomainModels.Report.SavedForm;
using Allabex.Svod.DomainModels.Options;
using Allabex.Svod.DomainModels.Report;
using Allabex.Svod.DomainModels;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Options;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Dictionary.SystemDictions;
using Allabex.Svod.DomainObjects.ModelIdentifiers;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm;
using Allabex.Svod.DomainPresenters.Tasks;
using Allabex.Svod.DomainPresenters.Presenters.Options;
using Allabex.Svod.DomainPresenters.Presenters.Report.TaskList;
using Allabex.Svod.DomainPresenters.Presenters.Admin;
using Allabex.Svod.DomainPresenters.Presenters.Dictionary.Cache;
using Allabex.Svod.DomainPresenters.Presenters.ServerDiagnostics;
using Allabex.Svod.DomainPresenters.Presenters.News;
using Allabex.Svod.DomainPresenters.Presenters.Planner;
using Allabex.Svod.DomainPresenters.Presenters.Issues;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList;
using Allabex.Core.Tracker;
using Allabex.Core.Identifiers;
using Allabex.Core.Serialization.Json.JavaScriptObjects;
using Allabex.Svod.DomainModels.Options.Reporting;
using Allabex.Core.Views.Abstract.ViewContext;
using System.Runtime.CompilerServices;
using Allabex.Meta.DomainControllers.Presenters.Admin;
using Allabex.Meta.DomainControllers.Tasks;
using Allabex.Meta.DomainControllers.Presenters;
using Allabex.Core.Utils;
using Allabex.Core.Logging;
using Allabex.Svod.DomainPresenters.Presenters.Admin.Logs;
using Allabex.Core.Collections;
using System.IO;
using Allabex.Svod.Utils.Utils;
using ICSharpCode.SharpZipLib.Zip;
using Allabex.Svod.DomainPresenters.Presenters;

namespace Allabex.Svod.Web
{
    /// <summary>
    /// Workspace page that adds this client's scripts, globals and Ajax entry points to the base
    /// workspace.
    /// </summary>
    public class WorkspaceView : Workspace
    {
        public override WebViewConfig Config
        {
            // PreventLoadRenderer follows IsDebugBuild, so in a debug build the Sencha5 scripts
            // are registered one by one in LoadSvodScripts.
            get { WebViewConfig config = base.Config; config.PreventLoadRenderer = ApplicationContext.Current.IsDebugBuild; return config; }
        }

        protected override void OnGlobalObjectCreated(JavaScriptObject globalObject)
        {
            PerformanceUtils.SetSvodGlobals(globalObject);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Config is read again here, so the script set follows the same IsDebugBuild flag that
            // the Config getter sets.
            LoadSvodScripts(PlatformScriptManager.GetCurrent(Page), Config.PreventLoadRenderer);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PlatformPageHelper.DeclareNoCache(this);
        }

        protected override object OnDebugEvent(string eventId)
        {
            // Splits the event id on '#' and drops empty parts, so an id made only of separators
            // gives an empty array.
            string[] splitted = eventId.Split(new char[] {'#'}, StringSplitOptions.RemoveEmptyEntries);
            if (splitted.Length == 0)
                return null;
            return null;
        }

        [AjaxMethod(RequireSaveData = false)]
        public override string ReportIssue(BundledIssue issue)
        {
            try
            {
                // The subject is the user's text prefixed with "[WEB] ", and the description is
                // the application version and the technical details joined by a colon.
                var subject = $"[WEB] {issue.UserMessage}";
                var description = $"{ApplicationContext.Current.ApplicationVersion}:{issue.TechnicalDetails}";
                SaveDataModel.SaveException(null,
                   ApplicationContext.Current.MainDataSource, subject, description); 
                return null;
            }
            catch
            {
                // ignored
            }

            return base.ReportIssue(issue);
        }

		[AjaxMethod]
        public bool ClearProfile()
        {
            // Makes sure the options exist before the clear, so the IsExist check afterwards
            // reflects the clear and not a profile that was never loaded.
            if (!SpecificWebOptions.IsExist)
                SpecificWebOptions.Initialize();
            ProfileProvider.Current.Clear(null, null);

            // Shows an error box if the options survived the clear, otherwise a plain
            // confirmation.
            if (SpecificWebOptions.IsExist)
                ChooseBox.Show("Профиль не удален!",
                    "Ошибка удаления профиля",
                    ChooseBoxButtons.Ok,
                    ChooseIcons.Error);
            else
                ChooseBox.Show("Профиль удален");

            return SpecificWebOptions.IsExist;
        }

        [AjaxMethod]
        public void OpenDictionaryCache()
        {
            DictionaryCachePresenter presenter = DomainProvider.ResolvePresenter<DictionaryCachePresenter>();
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void OpenUsersPool()
        {
            // Opens the base dictionary list with the code ID_DICTIONARY_POOL_USERS on the current
            // outcome data source.
            NavigatorTasks.OpenBaseDictionaryList(OutcomeInfo.DataSource, null, "ID_DICTIONARY_POOL_USERS");
        }

        [AjaxMethod]
        public void EditUserDetails()
        {
            UserPresenter2.SetUserDetails();
        }

        [AjaxMethod]
        public void OpenOptions()
        {
            // Binds the options view to the current user's link in this data source.
            SvodOptionsIdentifier identifier = new SvodOptionsIdentifier
            {
                UserLink = SvodApplication.CurrentUser.GetUserLink(OutcomeInfo.DataSource)
            };
            SvodOptionsPresenter presenter = DomainProvider.ResolvePresenter<SvodOptionsPresenter>(OutcomeInfo.DataSource, identifier);
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void OpenSvodMonitor()
        {
            BaseDictionaryIdentifier identifier = new BaseDictionaryIdentifier
            {
                OpenMode = BaseDictionaryOpenMode.MultiSelect
            };
            SvodMonitorPresenter presenter = DomainProvider.ResolvePresenter<SvodMonitorPresenter>(OutcomeInfo.DataSource, identifier);
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void OpenServiceMonitor()
        {
            ServiceMonitorPresenter presenter = DomainProvider.ResolvePresenter<ServiceMonitorPresenter>();
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void OpenUserTemplate()
        {
            // The same dictionary name is used both to look up the entity and as a key when
            // resolving the presenter.
            string nameDict = "SVOD_USER_TEMPLATE_LIST";

            var identifier = new BaseDictionaryIdentifier
            {
              OpenMode = BaseDictionaryOpenMode.MultiSelect,
              Entity = SvodEntityManagerModel.GetEntity(null, OutcomeInfo.DataSource, nameDict)
            };
            UserAdmPresenter presenter = DomainProvider.ResolvePresenter<UserAdmPresenter>(OutcomeInfo.DataSource, nameDict, identifier, FrameType.Document);
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void OpenIssuesList()
        {
            IssuesListPresenter presenter = DomainProvider.ResolvePresenter<IssuesListPresenter>();
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void ClusterState()
        {
            var presenter = DomainProvider.ResolvePresenter<ClusterStatePresenter>();
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void MQ()
        {
            MQPresenter presenter = DomainProvider.ResolvePresenter<MQPresenter>(null, new MQIdentifier());
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void Slowpok()
        {
            var ds = Allabex.Svod.DomainModels.Abstract.LoadDataModel2.GetDictForms();

            int i = 0;
            DateTime start = DateTime.Now;
            // The bound of int.MaxValue is not what ends the loop; the 15-second check below ends
            // it.
            for (int j = 0; j < int.MaxValue; j++)
            {
                // Breaks once the current time is more than 15 seconds past the start.
                if (DateTime.Now.Subtract(TimeSpan.FromSeconds(15)) > start)
                    break;

                var rows = ds.Select("[CODE] like '%117%'");
                // Adds up the matched rows across every pass, so the total grows with the number
                // of passes finished in the time limit.
                i = i + rows.Length;
            }

            ChooseBox.Show("Complete " + i.ToString());
        }

        [AjaxMethod]
        public void ModelStorage()
        {
            ModelStorageMonitorPresenter presenter = DomainProvider.ResolvePresenter<ModelStorageMonitorPresenter>(null, FrameType.Document);
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void ServerDiagnostics()
        {
            var presenter = DomainProvider.ResolvePresenter<ServerDiagnosticsPresenter>();
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void OpenSocialNews()
        {
            NewsPresenter2 presenter = DomainProvider.ResolvePresenter<NewsPresenter2>();
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void UsersList()
        {
            UsersTasks.UsersList("DICTIONARY_USERS_ADM", "S", ApplicationContext.Current.MainDataSource);
        }

        [AjaxMethod]
        public void EventsLog()
        {
            EventsLogTasks.EventsLog(ApplicationContext.Current.MainDataSource);
        }

        [AjaxMethod]
        public void DocumentsForCheck()
        {
            ReportTaskListCheckPresenter presenter = DomainProvider.ResolvePresenter<ReportTaskListCheckPresenter>(null, "ID_REPORT_TASK_LIST_CHECK", new ReportTaskListCheckIdentifier());
            presenter.BeginOpen();
        }

        [AjaxMethod]
        public void RestartApplicationPool()
        {
            // Unloads the whole ASP.NET application domain, so every user's in-memory state is
            // lost and the application starts again on the next request.
            HttpRuntime.UnloadAppDomain();
        }

        [AjaxMethod]
        public bool CheckNotSubmittedReports()
        {
            // Reads REPORTS_CALENDAR_AT_END from the calculated options; if it is missing the
            // default false applies and the check ends early.
            bool addPlanForOpendedPeriods = SvodOptionsModel.GetValue(LoadDataModel2.GetCalculatedOptionsValues(
               null,
               null,
               new string[] { "REPORTS_CALENDAR_AT_END" })
               , "REPORTS_CALENDAR_AT_END", false);

            if (addPlanForOpendedPeriods == false)
            {
                return false;
            }

            DataSet dsTasks = new DataSet();
            var dataSourceMap = new SvodDataSourcesMap();
            // Fills the map with every data source so that planning tasks are gathered across all
            // databases.
            dataSourceMap.Fill(null, null, true);
            foreach (var ds in dataSourceMap.AllDataSources.Values)
            {
                DataSet planTasks = LoadDataModel2.PlannigTasks(null, ds);
                // Marks each task row with the Id of the data source it came from before merging,
                // so rows from different databases stay distinguishable in the merged table.
                planTasks.Tables[0].AddColumn("LINK_DATABASE", typeof(int), ds.Id);
                dsTasks.Merge(planTasks);
            }

            // For example, a row with ISTATUS 0 and a DATE of yesterday makes the result true; a
            // row dated tomorrow, or one whose status is not 0, does not.
            return dsTasks.Tables[0].AsEnumerable().Any(r => (int)r["ISTATUS"] == 0 && (DateTime)r["DATE"] <= DateTime.Now);
        }

        [AjaxMethod]
        public void OpenPlanningTasks()
        {
            BaseDictionaryIdentifier identifier = new BaseDictionaryIdentifier
            {
                OpenMode = BaseDictionaryOpenMode.MultiSelect
            };
            PlanningTasksPresenter presenter = DomainProvider.ResolvePresenter<PlanningTasksPresenter>(null, identifier, FrameType.Document);
            // Overrides the frame caption and icon so the tab opens with its own title and the
            // document icon.
            presenter.BeginOpen(viewContextOverride: new ViewContextOverride() { FrameInfo = new FrameInfo() { Text = "Календарь бухгалтера", Icon = ResourceProvider.LoadIconFromImage("document") } });
        }

        /// <summary>
        /// Открыть форму обратной связи с пользователем
        /// </summary>
        [AjaxMethod]
        public void OpenUserContactForm()
        {
            UserContactFormPresenter presenter = DomainProvider.ResolvePresenter<UserContactFormPresenter>(null, FrameType.Dialog);
            presenter.BeginOpen();
        }

        /// <summary>
        /// Ajax entry point for a report hyperlink; any exception from the open becomes a warning
        /// box instead of an Ajax error.
        /// </summary>
        [AjaxMethod]
        public void ProcessHyperLink(int savedFormLink)
        {
            try
            {
                // The saved form link as a decimal string is the href passed on, so the href is
                // never empty here and the SavedFormTasks path is tried first.
                var hrefValue = $"{savedFormLink}";
                OnOpenSavedForm(savedFormLink, null, hrefValue);
            }
            catch (Exception)
            {
                ChooseBox.Show("Не удалось перейти к отчету", "Ошибка перехода", ChooseBoxButtons.Ok,
                    ChooseIcons.Warning);
            }
        }

        [AjaxMethod]
        public List<SerializableDictionary<string>> GetSvodLogList()
        {
            List<SerializableDictionary<string>> res = new List<SerializableDictionary<string>>();

            // Lists log*.txt files in the Logs folder under the application data path;
            // DirectoryInfo.GetFileSystemInfos throws if that folder does not exist.
            DirectoryInfo directory = new DirectoryInfo(Path.Combine(PathHelper.ApplicationDataPath, "Logs"));

            // Sorts by name in descending order, so names that sort later come first.
            foreach (var file in directory.GetFileSystemInfos("log*.txt").OrderByDescending(x => x.Name).ToList())
            {
                var fileInfo = new FileInfo(file.FullName);

                // Each entry carries the short name, the size in bytes and the full server path.
                res.Add(new SerializableDictionary<string>
                {
                    { "FileName", file.Name },
                    {  "Size", fileInfo.Length },
                    { "FullName", file.FullName }
                });
            }

            return res;
        }

        [AjaxMethod]
        public string CreateLogZipFile(string path, string fileName)
        {
            var archivePath = Path.Combine(PathHelper.ApplicationDataPath, "ArchiveLogs");
            // The archive is named after fileName with ".txt" replaced by ".zip", for example
            // log1.txt becomes log1.zip.
            var archiveName = Path.GetFileName(fileName).Replace(".txt", ".zip");
            try
            {
                if (!Directory.Exists(archivePath))
                    Directory.CreateDirectory(archivePath);

                // ZipFile.Create starts a new archive at that path; the file is added in a single
                // update that is committed before the archive is disposed.
                using (var archive = ZipFile.Create(Path.Combine(archivePath, archiveName)))
                {
                    archive.BeginUpdate();

                    // Only the file name part of path is kept and looked up in the Logs folder,
                    // and it is stored in the zip under the name fileName.
                    archive.Add(Path.Combine(PathHelper.ApplicationDataPath, "Logs", Path.GetFileName(path)), fileName);
                    archive.CommitUpdate();
                }
                return archiveName;
            }
            catch (Exception e)
            {
                Loggers.Main.Error("Ошибка при создании архива журнала", e);
                return String.Empty;
            }
        }

        #region "Private Methods"

        /// <summary>
        /// Opens a saved form in two stages: first by the href through SavedFormTasks, then, if
        /// that throws, by finding an open report model and sending a client message.
        /// </summary>
        private void OnOpenSavedForm(int savedFormLink, ReportHyperLinkValue hyperLink, string hrefValue)
        {
            Loggers.Main.InfoFormat("OnOpenSavedForm: started");
            try
            {
                // A successful open by href returns at once; an exception is logged as a warning
                // and control falls through to the model search.
                if (!string.IsNullOrEmpty(hrefValue))
                {
                    PrintOptionsModel printOptions = Allabex.Core.DomainModels.Abstract.SimpleModelProvider.ResolveModel<PrintOptionsModel>();
                    SavedFormTasks.OpenSavedFormByHyperLink(printOptions, hrefValue, printOptions.DataSource);
                    return;
                }
            }
            catch (Exception e)
            {
                Loggers.Main.Warn("OnOpenSavedForm: task failed", e);

            }

            ReportModel report = FindReport(savedFormLink);
            // If no open report matches, the method only logs and sends nothing to the client.
            if (report == null)
            {
                Loggers.Main.InfoFormat("OnOpenSavedForm: OpenSavedForm.Fire savedFormLink={0}", savedFormLink);
                return;
            }

            // The cell is built from the hyperlink, and the report model is stored before the
            // table is looked up.
            ReportTableCell reportTableCell = report.BuildTableCell(hyperLink);
            report.Store();
            // When no cell is built the table link becomes 0, and the search looks for a table
            // with that link.
            int tableLink = reportTableCell?.TableLink ?? 0;
            ReportTableModel table = FindTable(savedFormLink, tableLink);
            if (table != null)
            {
                table.ProcessHyperLink(reportTableCell);
                table.Store();
            }

            // Tells the client to open the table cell for this saved form; the message carries the
            // saved form link and the cell.
            AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.OpenSavedFormByHyperLink, null, null, "OpenTableCell",
                savedFormLink, reportTableCell);
        }

        private static ReportModel FindReport(int savedFormLink)
        {
            // Looks only at report models keyed with a ViewContextIdentifier and takes the first
            // whose saved form link matches.
            var modelKeys = ModelSeeker.FindModelKeys<ReportModel>().Where(k => k.AdditionalKeyPart is ViewContextIdentifier).ToList();
            ModelKey key = modelKeys.FirstOrDefault(
                k => IsReportMatches(k, savedFormLink));
            if (key == null)
            {
                return null;
            }

            return ModelSeeker.FindModel<ReportModel>(key);
        }

        private static bool IsReportMatches(ModelKey key, int savedFormLink)
        {
            // A key whose model is no longer found does not match; the OutcomeID is cast to
            // ReportIdentifier to read the saved form link.
            ReportModel report = ModelSeeker.FindModel<ReportModel>(key);
            return report != null
                   && ((ReportIdentifier)key.OutcomeID).SavedFormLink == savedFormLink;
        }

        private static ReportTableModel FindTable(int savedFormLink, int tableLink)
        {
            // Same search as FindReport, but a table must match both the saved form link and the
            // table link.
            var modelKeys = ModelSeeker.FindModelKeys<ReportTableModel>()
                .Where(k => k.AdditionalKeyPart is ViewContextIdentifier).ToList();
            ModelKey key = modelKeys.FirstOrDefault(
                k => IsTableMatches(k, savedFormLink, tableLink));
            if (key == null)
            {
                return null;
            }

            return ModelSeeker.FindModel<ReportTableModel>(key);
        }

        private static bool IsTableMatches(ModelKey key, int savedFormLink, int tableLink)
        {
            ReportTableModel table = ModelSeeker.FindModel<ReportTableModel>(key);
            return table != null
                   && ((ReportTableIdentifier)key.OutcomeID).SavedFormLink == savedFormLink
                   && ((ReportTableIdentifier)key.OutcomeID).TableLink == tableLink;
        }

        #endregion
        /// <summary>
        /// Registers client scripts for the current renderer, all with priority 100.
        /// </summary>
        public static void LoadSvodScripts(PlatformScriptManager manager, bool preventLoadRenderer)
        {
            // The five Sencha5 files are registered only when the renderer is Sencha5 and
            // preventLoadRenderer is true.
            if (Allabex.Core.Web.Containers.ViewContainerMixin.Renderer.Type == Allabex.Core.Web.Containers.RendererType.Sencha5 &&
                preventLoadRenderer)
            {
                manager.RegisterScriptInclude("renderer.js", "JavaScript/sencha5/renderer.js", 100);
                manager.RegisterScriptInclude("document.js", "JavaScript/sencha5/document.js", 100);
                manager.RegisterScriptInclude("NavigatorView.js", "JavaScript/sencha5/Views/NavigatorView.js", 100);
                manager.RegisterScriptInclude("SqlQueryManagerView.js", "JavaScript/sencha5/Views/SqlQueryManagerView.js", 100);
                manager.RegisterScriptInclude("PerformanceView.js", "JavaScript/sencha5/Views/PerformanceView.js", 100);
            }

            // svod.js is registered with every renderer.
            manager.RegisterScriptInclude("svod.js", "JavaScript/svod.js", 100);

            // An ExtJS renderer also gets the compatibility script, registered under the name
            // base.js.
            if (Allabex.Core.Web.Containers.ViewContainerMixin.Renderer.Type == Allabex.Core.Web.Containers.RendererType.ExtJS)
            {
                manager.RegisterScriptInclude("base.js", "JavaScript/base_ext3_compat_lvl.js", 100);
            }
        }
    }
}
